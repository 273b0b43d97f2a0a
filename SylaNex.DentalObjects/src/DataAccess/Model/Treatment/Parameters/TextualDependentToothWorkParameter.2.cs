/*
 * Records one dependent value hanging off a tooth work parameter, identified by a dot-separated
 * path string and a value string. The path yields the short name, the referenced parent and the
 * nesting depth. The short name also serves as the fallback description when no translation
 * exists. The kind enum is stored as an int so that it serializes under its own XML element.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using SylaNex.DentalObjects.Model.Treatment.Parameters.Dependent;

namespace SylaNex.DataAccess.Model.Treatment.Parameters
{
    public class TextualDependentToothWorkParameter
    {
        AToothWorkParameter _parentParam;
        string _dependentParameterString;
        string _dependentParamValueString;

        private int Id { get; set; }

        [XmlElement("DependentParamKind")]
        private int DependentParameterKindInternal { get; set; }

        [XmlIgnore]
        public AToothWorkParameter ParentParameter
        {
            get { return _parentParam; }
            set { _parentParam = value; }
        }

        public string ShortName
        {
            get
            {
                // Takes the text after the last dot, so A.B.C gives C; with no dot LastIndexOf
                // gives -1 and the whole string is returned. DependentParameterString must be set,
                // since a null string throws here.
                int locOfDot = _dependentParameterString.LastIndexOf(".") + 1;
                return _dependentParameterString.Substring(locOfDot);
            }
        }

        public string ParentParamReference
        {
            get
            {
                // No dot means the path names only this parameter, so the reference is the owning
                // parameter's ShortName, and ParentParameter must be set.
                if (ShortName == DependentParameterString)
                {
                    return _parentParam.ShortName;
                }

                var paramRefs = DependentParameterString.Split('.');
                // Otherwise the reference is the segment before the last one, so A.B.C gives B.
                return paramRefs[paramRefs.Length - 2];
            }
        }

        public int Depth
        {
            get
            {
                // Counts the dots, so A gives 0 and A.B.C gives 2.
                return DependentParameterString.Count(c => c == '.');
            }
        }

        public string Description
        {
            get
            {
                string translationKey = DependentTextualParameter.TranslateKey(this.DependentParameterString);
                string description = ShortName; //Default value

                // description is passed by ref starting as ShortName, so it stays the short name
                // unless TryTranslate replaces it.
                DentalConfig.ConfigBase.Translation.TryTranslate(translationKey, ref description);
                return description;
            }
        }

        [XmlElement("DependentParamId")]
        public string DependentParameterString
        {
            get { return _dependentParameterString; }
            set { _dependentParameterString = value; }
        }

        [XmlElement("DependentParamVal")]
        public string DependentParamValueString
        {
            get { return _dependentParamValueString; }
            set { _dependentParamValueString = value; }
        }

        [XmlIgnore]
        public DependentParameterKind DependentParameterKind
        {
            get { return (DependentParameterKind)DependentParameterKindInternal; }
            set { DependentParameterKindInternal = (int)value; }
        }

        public TextualDependentToothWorkParameter CreateCopy(AToothWorkParameter parent)
        {
            // The parent is set to the one passed in, not copied from this instance, so a copied
            // dependent belongs to the copied parameter.
            var copyParameter = new TextualDependentToothWorkParameter
            {
                ParentParameter = parent,
                DependentParameterString = this.DependentParameterString,
                DependentParamValueString = this.DependentParamValueString,
                DependentParameterKind = this.DependentParameterKind
            };

            return copyParameter;
        }

        public TextualDependentToothWorkParameter()
        {

        }

        public TextualDependentToothWorkParameter(AToothWorkParameter parent, string depParamId, string valueId, DependentParameterKind kind)
        {
            ParentParameter = parent;
            DependentParameterString = depParamId;
            DependentParamValueString = valueId;
            DependentParameterKind = kind;
        }

        public override string ToString()
        {
            return string.Format("{0}, value: {1}", ShortName, DependentParamValueString);
        }
    }
}
