/*
 * Pairs a material parameter with a chosen textual value, keeping both as strings: the material
 * and property short names in a MaterialParameterId, and the value's short name. Parameter
 * resolves the real object on first access through the DAO factory held by the base class, and
 * Value then finds the option by matching ValueString against that parameter's values. When
 * nothing can be resolved, the names fall back to the stored strings and IsLegacy reports true.
 */
using SylaNex.Base.WorkParameters.DAO;
using SylaNex.Base.WorkParameters.Model.Materials;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SylaNex.DataAccess.Model.Treatment.MaterialParameters
{
    /// <summary>
    /// a material with a textual Value assigned 
    /// Material :  "Porcera Ceramics"
    /// Value    : "A1"     
    /// </summary>
    public class ValuedTextualMaterialParameter : ValuedAbstractMaterialParameter
    {
        /// <summary>
        /// Cache of the resolved parameter, filled by the setter or on the first successful lookup
        /// in the getter.
        /// </summary>
        private MaterialParameter _param;
        private MaterialParameterId _paramId;
        private TextualMaterialParameterValue _paramValue;
        /// <summary>
        /// Short name of the chosen value; this string, not an object reference, is what Value
        /// resolves against.
        /// </summary>
        private string _valueString;
        
        public MaterialParameter Parameter
        {
            get
            {
                // The lookup runs only when an id and a DAO factory are both present; if the
                // material or property is not found, _param stays null and the next read tries
                // again.
                if (_param == null && ParameterId != null && this._daoFactory != null)
                {
                    Material mat = _daoFactory.MaterialDAO.GetItem(ParameterId.MaterialString);
                    if (mat != null)
                    {
                        _param = mat.MaterialParameters.FirstOrDefault(p => p.MaterialProperty.ShortName.Equals(ParameterId.MaterialPropertyString));
                    }
                }
                return _param;
            }
            set
            {
                _param = value;
                // A non-null parameter rewrites the id from its material and property short names,
                // while null clears only the cache and keeps the previous id, so a later read can
                // resolve it again.
                if (value != null)
                {
                    _paramId = new MaterialParameterId() { MaterialString = value.Material.ShortName, MaterialPropertyString = value.MaterialProperty.ShortName };
                }
            }
        }

        public MaterialParameterId ParameterId
        {
            get
            {
                return _paramId;
            }
            set
            {
                _paramId = value;
            }
        }

        public MaterialProperty MaterialProperty
        {
            get
            {
                if (Parameter == null)
                    return null;

                return Parameter.MaterialProperty;
            }
        }

        internal TextualMaterialParameterValue ParamValue
        {
            get
            {
                if (Parameter == null)
                    return null;
                // Resolved on every read: the first value whose short name equals _valueString, or
                // null when none matches or no value string is set.
                return this.Parameter.Values.FirstOrDefault(v => v.ShortName.Equals(_valueString));
            }
            set
            {
                _paramValue = value;
                // Setting null leaves _valueString unchanged, so Value keeps returning the
                // previously chosen option.
                if (value != null)
                {
                    _valueString = value.ShortName;
                }
            }
        }

        public string ValueString
        {
            get
            {
                return _valueString;
            }
            set
            {
                _valueString = value;
            }
        }


        public override string ShortName
        {
            get
            {
                // Without an id the literal "Error" is returned, and Description falls back to the
                // same text.
                if (ParameterId == null)
                    return "Error";
                return ParameterId.MaterialPropertyString;
            }
        }

        public override string Description
        {
            get
            {
                // Falls back to the short name, which uses the property string from the id or a
                // placeholder when no id is set.
                if (Parameter == null)
                    return ShortName;
                return Parameter.Description;
            }
        }

        public IList<TextualMaterialParameterValue> ParameterValueList
        {
            get
            {
                // A fresh empty list is returned on each call while no parameter resolves.
                if (Parameter == null)
                {
                    IList<TextualMaterialParameterValue> p = new List<TextualMaterialParameterValue>();
                    return p;
                }
                return Parameter.Values;
            }
        }

        public override object Value
        {
            get
            {
                return this.ParamValue;
            }
            set
            {
                // Any object that is not a TextualMaterialParameterValue fails this cast with
                // InvalidCastException; null passes through.
                this.ParamValue = (TextualMaterialParameterValue)value;
            }
        }

        public virtual TextualMaterialParameterValue DefaultValue
        {
            get
            {
                return GetDefaultValue();
            }
        }

        /// <summary>
        /// The first listed value serves as the default, or null when the list is empty.
        /// </summary>
        private TextualMaterialParameterValue GetDefaultValue()
        {
            if (ParameterValueList.Count > 0)
            {
                return ParameterValueList[0];
            }
            return null;
        }

        public ValuedTextualMaterialParameter() { }

        public ValuedTextualMaterialParameter(MaterialParameter param)
        {
            this.Parameter = param;
        }

        /// <summary>
        /// True when either the parameter or the chosen value cannot be resolved.
        /// </summary>
        public override bool IsLegacy
        {
            get { return this.Value == null || Parameter == null; }
        }

        public override string ToString()
        {
            return String.Format("ShortName : {0}, \n Description {1}", ShortName, Description);
        }

        public override ValuedAbstractMaterialParameter CreateCopy()
        {
            // The copy receives the resolved parameter, id, value string and tooth work but not
            // the DAO factory, so it cannot run a later lazy lookup; ValueString is assigned last
            // and wins over what ParamValue set.
            ValuedTextualMaterialParameter textParam = new ValuedTextualMaterialParameter(Parameter) { ParameterId = this.ParameterId, ParamValue = this.ParamValue, ToothWork = this.ToothWork, ValueString = ValueString };
            return textParam;
        }
    }
}
