/*
 * Base for named view configuration entries: the constructor rejects a null or empty name, which
 * cannot change afterwards, while Ordinal stays freely settable.
 */
using System;


namespace SylaNex.DentalObjects.Model.Treatment.Parameters
{
    /// An abstract UI configuration item for parameters.
    public class ParameterViewConfigurationItem
    {
        public ParameterViewConfigurationItem(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentException("Name can't be empty");
            }

            this.Name = name;
        }

        public string Name { get; private set; }

        public int Ordinal { get; set; }
    }
}
