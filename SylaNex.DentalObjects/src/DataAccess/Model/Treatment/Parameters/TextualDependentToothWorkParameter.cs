/*
 * A dependent parameter below a tooth work parameter, identified by a dot-separated path string
 * and a value string. Its short name, parent reference and depth all come from that path: the last
 * segment, the segment before it (or the owning parameter's short name at the top level), and the
 * number of dots. The kind is stored as an int and exposed as the enum, and the description is a
 * translation with the short name as fallback.
 */
using DentalConfig.ConfigBase;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;
using System;
using System.Linq;

namespace SylaNex.DataAccess.Model.Treatment.Parameters
{
    public class TextualDependentToothWorkParameter
    {
        private AToothWorkParameter _parentParam = null;
        private string _dependentParameterString = null;
        private string _dependentParamValueString = null;

        private int Id { get; set; }

        private int DependentParameterKindInternal { get; set; }

        public AToothWorkParameter ParentParameter
        {
            get
            {
                return _parentParam;
            }
            set
            {
                _parentParam = value;
            }
        }

        public string ShortName
        {
            get
            {
                // LastIndexOf gives -1 when there is no dot, so the +1 yields 0 and the whole
                // path; "a.b.c" gives "c". A null path throws here.
                int index = _dependentParameterString.LastIndexOf('.') + 1;
                return _dependentParameterString.Substring(index);
            }
        }

        public string ParentParamReference
        {
            get
            {
                // A path without dots is a top-level dependent whose parent is the owning
                // parameter, so ParentParameter must be set. Otherwise "a.b.c" gives "b".
                if (this.ShortName == this.DependentParameterString)
                    return _parentParam.ShortName;

                string[] strings = this.DependentParameterString.Split('.');

                return strings[strings.Length - 2];
            }
        }
        public int Depth
        {
            get
            {
                // Example: "a.b.c" has depth 2; tree building relies on this to pair children with
                // parents one level up.
                return DependentParameterString.Count(c => c == '.');
            }
        }

        public string Description
        {
            get
            {
                string keyToTranslate = DependentTextualParameter.TranslateKey(this.DependentParameterString);
                // The short name is the fallback; it is passed by ref so TryTranslate can replace
                // it with a translation.
                string translation = ShortName;
                DentalConfig.ConfigBase.Config.Instance.Translation.TryTranslate(keyToTranslate, ref translation);
                return translation;
            }
        }

        public string DependentParameterString
        {
            get
            {
                return _dependentParameterString;
            }
            set
            {
                _dependentParameterString = value;
            }
        }

        public string DependentParamValueString
        {
            get
            {
                return _dependentParamValueString;
            }
            set
            {
                _dependentParamValueString = value;
            }
        }

        public DependentParameterKind DependentParameterKind
        {
            get
            {
                // The enum is stored as its int value.
                return (DependentParameterKind)DependentParameterKindInternal;
            }
            set
            {
                DependentParameterKindInternal = (int)value;
            }
        }

        /// <summary>
        /// The copy is bound to the given parent so top-level parent references resolve against the
        /// new owner.
        /// </summary>
        public TextualDependentToothWorkParameter CreateCopy(AToothWorkParameter parent)
        {
            TextualDependentToothWorkParameter param = new TextualDependentToothWorkParameter()
            {
                ParentParameter = parent,
                DependentParameterString = this.DependentParameterString,
                DependentParamValueString = this.DependentParamValueString,
                DependentParameterKind = this.DependentParameterKind
            };
            return param;
        }

        public TextualDependentToothWorkParameter() { }

        public TextualDependentToothWorkParameter(AToothWorkParameter parent, string depParamId, string valueId, DependentParameterKind kind)
        {
            this.ParentParameter = parent;
            this.DependentParameterString = depParamId;
            this.DependentParamValueString = valueId;
            this.DependentParameterKind = kind;
        }

        public override string ToString()
        {
            return String.Format("{0}, value: {1}", this.ShortName, DependentParamValueString);
        }
    }
}
