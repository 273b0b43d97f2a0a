/*
 * Partial base for numeric work parameters that stores the parameter object and takes ShortName
 * and Description from it, leaving Value to subclasses.
 */
namespace SylaNex.Base.WorkParameters.Model.Treatment.Parameters
{
    using System;

    [Serializable]
    public abstract class NumericWorkTypeParameterBase<ParamType, ParamValueType> : AWorkTypeParameter<ParamType, ParamValueType>
        where ParamType : NumericParameter
    {
        public override ParamType Parameter { get; set; }

        public override string ShortName
        {
            // Parameter must be assigned before ShortName or Description is read, or the access
            // throws NullReferenceException.
            get { return this.Parameter.ShortName; }
        }

        public override string Description
        {
            get { return this.Parameter.Description; }
        }
    }
}
