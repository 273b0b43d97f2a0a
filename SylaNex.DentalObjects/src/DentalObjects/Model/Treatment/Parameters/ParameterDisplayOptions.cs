namespace SylaNex.DentalObjects.Model.Treatment.Parameters
{
    /// Represents the display information that a viewmodel needs
    /// in order to inject the configuration to the view.
    public class ParameterDisplayOptions : ParameterViewConfigurationItem
    {
        /// <summary>
        /// The name must not be null or empty, because the base constructor throws otherwise.
        /// </summary>
        public ParameterDisplayOptions(string parameterName)
            : base(parameterName)
        {
        }

        public ParameterDisplayMode DisplayMode { get; set; }

        public bool NoWrapper { get; set; }

        public double TrueValue { get; set; }

        public double FalseValue { get; set; }
    }
}
