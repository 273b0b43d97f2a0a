/*
 * Generic base that ties a work-type parameter to a NumericParameter definition. ShortName and
 * Description forward to Parameter, so Parameter must be set before either is read.
 */
using System;
using log4net;
using System.Xml.Serialization;

namespace SylaNex.Base.WorkParameters.Model.Treatment.Parameters {
	[Serializable]
    public abstract class NumericWorkTypeParameterBase<ParamType, ParamValueType, ParamValueTypeNullable> :
        AWorkTypeParameter<ParamType, ParamValueType, ParamValueTypeNullable>
        where ParamType : NumericParameter  {
        public override ParamType Parameter { get; set; }
                
        public override string ShortName
        {
            get { return Parameter.ShortName; }
        }

        public override string Description
        {
            get { return Parameter.Description; }
        }
    }
}
