/*
 * Holds a text-valued material parameter as two string keys and resolves the live objects from
 * them on demand. ParameterId names the material and its property, and ValueString names the
 * chosen value; these are what gets stored. Parameter and the value object are looked up through
 * the DAOFactory set by UpdateWorkParams. Until that factory is set, or when a lookup fails, the
 * derived members fall back to placeholders, empty lists or null, and IsLegacy reports the
 * parameter as unresolved.
 */
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;
using SylaNex.Base.WorkParameters.Model.Materials;

namespace SylaNex.DataAccess.Model.Treatment.MaterialParameters
{
    using DAOFactory = SylaNex.Base.WorkParameters.DAO.DAOFactory;

    public class ValuedTextualMaterialParameter : ValuedAbstractMaterialParameter
    {
        MaterialParameter _param;
        MaterialParameterId _paramId;
        TextualMaterialParameterValue _paramValue;
        string _valueString;

        /// <summary>
        /// Parameter with its metadata
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public MaterialParameter Parameter
        {
            get
            {
                // Resolves lazily: it needs both an id and a factory, caches only a parameter that
                // was found, and retries on the next read when the material or property is
                // missing.
                if (_param == null && ParameterId != null && _daoFactory != null)
                {
                    Material material = _daoFactory.MaterialDAO.GetItem(ParameterId.MaterialString);
                    if (material != null)
                    {
                        // Picks the first parameter of the material whose property short name
                        // equals the stored property string; the comparison is case-sensitive.
                        _param = material.MaterialParameters.FirstOrDefault(p => p.MaterialProperty.ShortName.Equals(ParameterId.MaterialPropertyString));
                    }

                }

                return _param;
            }
            set
            {
                _param = value;

                // Setting null clears the cached parameter but keeps the previous ParameterId.
                if (value != null)
                {
                    _paramId = new MaterialParameterId() { MaterialString = value.Material.ShortName, MaterialPropertyString = value.MaterialProperty.ShortName };
                }
            }
        }

        /// <summary>
        /// Complete, unique ID of the parameter, including the material
        /// </summary>
        public MaterialParameterId ParameterId
        {
            get { return _paramId; }
            set { _paramId = value; }
        }

        /// <summary>
        /// MaterialProperty
        /// </summary>
        [System.Xml.Serialization.XmlIgnore]
        public MaterialProperty MaterialProperty
        {
            get { return Parameter == null ? null : Parameter.MaterialProperty; }
        }

        /// <summary>
        /// Dynamically fetches parameter from loaded list
        /// </summary>
        internal TextualMaterialParameterValue ParamValue
        {
            // Resolved on every read from ValueString, so the stored string, not the assigned
            // object, decides the value; the result is null when the parameter is unresolved or no
            // value matches.
            get { return Parameter == null ? null : Parameter.Values.FirstOrDefault(v => v.ShortName.Equals(ValueString)); }
            set
            {
                _paramValue = value;
                // A null value leaves ValueString unchanged.
                if (value != null)
                    _valueString = value.ShortName;
            }
        }

        /// <summary>
        /// BDD value for this project
        /// </summary>
        [XmlElement("ValueString")]
        public string ValueString
        {
            get { return _valueString; }
            set { _valueString = value; }
        }

        public override string ShortName
        {
            get
            {
                if (ParameterId == null)
                {
                    // Placeholder used when no id is set; Description falls back to it as well.
                    return "Error";
                }

                return ParameterId.MaterialPropertyString;
            }

        }

        public override string Description
        {
            get
            {
                if (Parameter == null)
                {
                    // Falls back to the short name, which is the property string from the id or
                    // a placeholder when no id is set.
                    return ShortName;
                }

                return Parameter.Description;
            }
        }

        public IList<TextualMaterialParameterValue> ParameterValueList
        {
            get
            {
                if (Parameter == null)
                {
                    IList<TextualMaterialParameterValue> emptyList = new List<TextualMaterialParameterValue>();
                    return emptyList;
                }

                return Parameter.Values;
            }
        }

        [XmlIgnore]
        public override object Value
        {
            get { return ParamValue; }
            set
            {
                // The cast throws InvalidCastException for any object that is not a
                // TextualMaterialParameterValue; null passes through.
                ParamValue = (TextualMaterialParameterValue)value;
            }
        }

        [XmlIgnore]
        public virtual TextualMaterialParameterValue DefaultValue
        {
            get { return GetDefaultValue(); }
        }

        TextualMaterialParameterValue GetDefaultValue()
        {
            // The first listed value counts as the default; with no resolved parameter the list is
            // empty and this gives null.
            return ParameterValueList.Count <= 0 ? null
                : ParameterValueList[0];
        }

        public ValuedTextualMaterialParameter()
        {

        }

        public ValuedTextualMaterialParameter(MaterialParameter param)
        {
            Parameter = param;
        }

        public override bool IsLegacy
        {
            get
            {
                // True when either the parameter or the stored value string cannot be resolved,
                // for example when no factory has been set or the string matches no value.
                return this.Value == null || this.Parameter == null;
            }
        }

        public override string ToString()
        {
            return string.Format("ShortName : {0}, \n Description {1}", this.ShortName, Description);
        }

        public override ValuedAbstractMaterialParameter CreateCopy()
        {
            // The constructor sets Parameter and with it a fresh ParameterId; the initializer then
            // runs and replaces that with this instance's ParameterId object, which is shared, not
            // cloned. ValueString is assigned last, so it wins over the string set through
            // ParamValue.
            return new ValuedTextualMaterialParameter(this.Parameter)
            {
                ParameterId = ParameterId,
                ParamValue = ParamValue,
                ToothWork = this.ToothWork,
                ValueString = ValueString
            };
        }
    }
}
