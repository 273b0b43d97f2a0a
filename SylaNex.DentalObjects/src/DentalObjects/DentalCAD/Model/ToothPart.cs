/*
 * Groups teeth under one part type, keeps them in a locked list without duplicates, and works out
 * the part's jaw from each tooth's IsLower flag; IsUpper and IsLower are both read from that jaw
 * result. A second class pairs a part type with display text looked up by the enum's name in the
 * configuration translation table, and converts whole lists in both directions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DentalConfig;
using log4net;

namespace SylaNex.DentalObjects.DentalCAD.Model
{
    public class ToothPart
    {
        private ToothPartType m_PartType;

        private bool? _IsUnregistered;

        public ToothPartType PartType
        {
            get { return m_PartType; }
            set
            {
                if (m_PartType == value)
                    return;

                m_PartType = value;
            }
        }

        public bool? IsUnregistered
        {
            get
            {
                if (_IsUnregistered == null)
                    return _IsUnregistered;

                return _IsUnregistered;
            }
            set
            {
                if (_IsUnregistered == value)
                    return;

                _IsUnregistered = value;
            }
        }

        private List<Tooth> m_Teeth = new List<Tooth>();

        /// <summary>
        /// Returns a copy made under the lock, so callers can enumerate or change it without
        /// touching the internal list; new teeth must go through AddTooth.
        /// </summary>
        public List<Tooth> Teeth
        {
            get
            {
                lock (m_Teeth)
                {
                    return new List<Tooth>(m_Teeth);
                }
            }
        }
        public void Dispose()
        {
        }

        private string m_Filename;

        public string FileName
        {
            get { return m_Filename; }
        }

        public ToothPart(ToothPartType partType, string filename)
        {
            m_PartType = partType;
            m_Filename = filename;
        }

        /// <summary>
        /// Leaves FileName null.
        /// </summary>
        public ToothPart(ToothPartType partType)
        {
            m_PartType = partType;
        }

        public JawType JawType
        {
            get
            {
                // Each read of Teeth builds a fresh copy, so the count check and the loop below
                // may see different snapshots if another thread adds a tooth in between.
                if (Teeth.Count == 0)
                    return JawType.None;

                bool hasLower = false;
                bool hasUpper = false;
                foreach (Tooth tooth in Teeth)
                {
                    // A tooth whose IsLower is null counts for neither jaw. For example, one lower
                    // and one upper tooth give Both, while only null-flagged teeth give None.
                    if (tooth.IsLower == true)
                        hasLower = true;
                    else if (tooth.IsLower == false)
                        hasUpper = true;
                }
                if (hasLower)
                {
                    if (hasUpper)
                        return JawType.Both;
                    return JawType.Lower;
                }
                if (hasUpper)
                    return JawType.Upper;
                return JawType.None;
            }
        }

        public bool? IsUpper
        {
            get 
            {
                // True only when every tooth with a known jaw is upper; Both and None fall through
                // to null.
                switch (JawType)
                {
                    case JawType.Upper:
                        return true;
                    case JawType.Lower:
                        return false;
                }
                return null;
            }
        }

        public bool? IsLower
        {
            get
            {
                switch (JawType)
                {
                    case JawType.Upper:
                        return false;
                    case JawType.Lower:
                        return true;
                }
                return null;
            }
        }
        protected internal void AddTooth(Tooth tooth)
        {
            lock (m_Teeth)
            {
                // Contains uses Tooth's equality, so adding the same tooth twice keeps one entry.
                if (!m_Teeth.Contains(tooth))
                    m_Teeth.Add(tooth);
            }
        }
    }

    public class ToothPartTypeTranslated
    {
        public ToothPartType ToothPartType { get; set; }

        public string Translated
        {
            // The lookup runs on every read, keyed by the enum value's name.
            get { return ConfigBase.Translation[this.ToothPartType.ToString()]; }
        }

        public ToothPartTypeTranslated(ToothPartType tpt)
        {
            this.ToothPartType = tpt;
        }

        /// <summary>
        /// Builds one wrapper per input item, in the same order; ToList below reverses this.
        /// </summary>
        public static List<ToothPartTypeTranslated> FromList(List<ToothPartType> lst)
        {
            List<ToothPartTypeTranslated> returnList = new List<ToothPartTypeTranslated>();
            foreach (ToothPartType tpt in lst)
            {
                returnList.Add(new ToothPartTypeTranslated(tpt));
            }
            return returnList;
        }
        public static List<ToothPartType> ToList(List<ToothPartTypeTranslated> lst)
        {
            List<ToothPartType> returnList = new List<ToothPartType>();
            foreach (ToothPartTypeTranslated tptt in lst)
            {
                returnList.Add(tptt.ToothPartType);
            }
            return returnList;
        }
        public override string ToString()
        {
            // Returning the translated text makes lists and combo boxes show it instead of the
            // enum name.
            return Translated;
        }
    }
}
