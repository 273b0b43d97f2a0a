namespace SylaNex.DentalObjects.Model.Treatment.Parameters {
    /// <summary>
    /// Selects which editor control presents a parameter.
    /// </summary>
    public enum ParameterDisplayMode {
        Default,
        Boolean,
        ChunkyDropdown,
        SimpleDropdown,
        ColorTiles,

        /// <summary>
        /// Show a droplist with colors in the combobox
        /// </summary>
        ColorTileDropdown,
        ColorDropdown,
        MaterialDropdown
    }    
}
