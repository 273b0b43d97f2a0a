/*
 * Holds the teeth of a work and answers queries over them by jaw side, by part type and about
 * antagonist scans. AddTooth adds each tooth and links it back to this jaw. Teeth are read through
 * copies taken under a lock on the tooth list, which GetForJaw filters and AllPartsOfTypes walks
 * part by part. Separately, two dictionaries record, per part type, which teeth lack a mesh on the
 * upper or the lower side. AddMissingMesh fills them, and callers only get shallow copies of them.
 */
namespace SylaNex.DentalObjects.DentalCAD.Model
{
    using System;
    using System.Collections.Generic;
    using System.Linq;


    public class Jaw
    {
        /// <summary>
        /// Locked on itself while it is copied or appended to.
        /// </summary>
        private List<Tooth> m_Teeth = new List<Tooth>();

        private Dictionary<ToothPartType, List<Tooth>> _missingFromUpperjaw = new Dictionary<ToothPartType, List<Tooth>>();
        private Dictionary<ToothPartType, List<Tooth>> _missingFromLowerjaw = new Dictionary<ToothPartType, List<Tooth>>();

        /// <summary>
        /// Finds a tooth by ToothNumber with a linear scan and returns null when none matches.
        /// Index 0 passes the check even though VALID_TOOTH_NUMBER may reject it.
        /// </summary>
        public Tooth this[int index]
        {
            get
            {
                if (!solverenScanManager.ToothServices.VALID_TOOTH_NUMBER(index) && index != 0)
                    throw new Exception("Invalid Tooth Number used in Jaw.GetByNumber");

                foreach (Tooth tooth in m_Teeth)
                {
                    if (tooth.ToothNumber == index)
                        return tooth;
                }
                return null;
            }
        }

        /// <summary>
        /// Tests for the existance of an antagonist in the work
        /// </summary>
        /// <param name="alsoCheckForScandataOfJaw">implements the extensive check which 
        /// requires that both jaws have scandata of jaw </param>
        public bool HasAntagonistScan(bool alsoCheckForScandataOfJaw)
        {
            // checks for explicit antagonist
            if (AllPartsOfTypes(new ToothPartTypeCollection(ToothPartType.Antagonist)).Any())
                return true;

            // checks for scandata of jaw
            // for the existance of an antagonist it is enough
            // that one tooth has a scanned jaw on one side and an other 
            // tooth has a scanned jaw on the other side
            if (alsoCheckForScandataOfJaw)
            {
                List<ToothPart> scanDataOfJawParts = AllPartsOfTypes(ToothPartTypeCollection.ScanDataOfJaw);

                bool existsScanUpper = scanDataOfJawParts.Any(tp => tp.IsUpper.HasValue && tp.IsUpper.Value);
                bool existsScanLower = scanDataOfJawParts.Any(tp => tp.IsUpper.HasValue && !tp.IsUpper.Value);

                // Both sides are needed. Parts whose IsUpper is null count for neither, so jaw
                // scans with no side set report no antagonist.
                return existsScanUpper && existsScanLower;
            }
            return false;
        }

        /// <summary>
        /// Returns each matching part once, in tooth order and then part order. A null or empty
        /// type collection yields an empty list without reading the teeth.
        /// </summary>
        public List<ToothPart> AllPartsOfTypes(ToothPartTypeCollection types, JawType jawType = JawType.Both)
        {
            List<ToothPart> list = new List<ToothPart>();

            if (types == null || types.Count == 0)
            {
                return list;
            }

            foreach (Tooth tooth in GetForJaw(jawType))
            {
                foreach (ToothPart part in tooth.Parts)  //for efficency, keep this out of ToothCollection code
                {
                    if (types.Contains(part.PartType) && !list.Contains(part))
                    {
                        list.Add(part);
                    }
                }
            }
            return list;
        }


        //currently there is only status information on whether parts are missing from the jaw 
        //hence we save references to teeth
        public void AddMissingMesh(ToothPartType tpt, Tooth t)
        {
            // A tooth whose IsUpper is null or false is filed under the lower jaw.
            Dictionary<ToothPartType, List<Tooth>> missingMeshDictionary = t.IsUpper.GetValueOrDefault()
                    ? _missingFromUpperjaw
                    : _missingFromLowerjaw;

            if (!missingMeshDictionary.ContainsKey(tpt))
            {
                missingMeshDictionary[tpt] = new List<Tooth>();
            }
            // Adding the same tooth twice for one type changes nothing.
            if (missingMeshDictionary[tpt].Contains(t))
            {
                return;
            }

            missingMeshDictionary[tpt].Add(t);
        }

        public void ClearMissingMeshListForType(ToothPartType tpt, bool isUpper)
        {
            // Drops the whole entry for that type on one side. An unknown type does nothing.
            Dictionary<ToothPartType, List<Tooth>> missingMeshDictionary = isUpper
                     ? _missingFromUpperjaw
                    : _missingFromLowerjaw;
            if (!missingMeshDictionary.ContainsKey(tpt))
            {
                return;
            }
            missingMeshDictionary.Remove(tpt);
        }

        public void ClearMissingMeshList()
        {
            _missingFromUpperjaw = new Dictionary<ToothPartType, List<Tooth>>();
            _missingFromLowerjaw = new Dictionary<ToothPartType, List<Tooth>>();
        }



        public Dictionary<ToothPartType, List<Tooth>> MissingMeshsUpperjaw
        {
            // A new dictionary is built on each call, so callers cannot add or remove keys here.
            // The Tooth lists inside are the stored list objects themselves.
            get => new Dictionary<ToothPartType, List<Tooth>>(_missingFromUpperjaw);
        }


        public Dictionary<ToothPartType, List<Tooth>> MissingMeshsLowerjaw
        {
            get => new Dictionary<ToothPartType, List<Tooth>>(_missingFromLowerjaw);
        }



        public List<Tooth> Teeth
        {
            get
            {
                lock (m_Teeth)
                {
                    // The copy taken under the lock lets callers enumerate it while other threads
                    // add teeth.
                    return new List<Tooth>(m_Teeth);
                }
            }
        }

        public List<Tooth> GetForJaw(JawType jawType)
        {
            switch (jawType)
            {
                case JawType.None:
                    return new List<Tooth>();
                case JawType.Upper:
                    // Upper and Lower test different properties, IsUpper and IsLower. A tooth with
                    // both unset therefore falls into neither list, but it is still in Both.
                    return Teeth.Where(t => t.IsUpper.HasValue && t.IsUpper.Value).ToList();
                case JawType.Lower:
                    return Teeth.Where(t => t.IsLower.HasValue && t.IsLower.Value).ToList();
                case JawType.Both:
                    // Both returns the full copy from Teeth without filtering.
                    return Teeth;
                default:
                    throw new Exception("Invalid jaw type specified in Jaw.GetForJaw");
            }
        }

        public void AddTooth(Tooth t)
        {
            lock (m_Teeth)
            {
                // Contains uses Tooth's equality, so a tooth equal to one already present is
                // rejected.
                if (m_Teeth.Contains(t))
                {
                    throw new Exception("Jaw.AddTooth was called on existing tooth!");
                }
                m_Teeth.Add(t);
            }
            // The back-reference is set after the lock is released.
            t.Jaw = this;
        }
    }

}
