/*
 * Abstract pairing of a parameter object, constrained to AParameter, with a value of the second
 * type argument, plus a short name and description; ToString prints the name and value together.
 */
namespace SylaNex.Base.WorkParameters.Model.Treatment.Parameters
{
    using System;

    [Serializable]
    public abstract class AWorkTypeParameter<T, ValueType> where T : AParameter
    {
        public abstract T Parameter { get; set; }

        public abstract string ShortName { get; }

        public abstract string Description { get; }

        public abstract ValueType Value { get; set; }

        public override string ToString()
        {
            return string.Format("name: {0}, value: {1}", this.ShortName, this.Value);
        }
    }
}
