namespace SylaNex.DentalObjects.Model.Treatment.Parameters
{
    /// <summary>
    /// The Color modes are limited to color parameters only by their comments. Nothing in this type
    /// checks that, so the check rests with whoever assigns a mode.
    /// </summary>
    public enum ParameterDisplayMode
    {
        /// <summary>
        /// Default is 0, so an unassigned field or default(ParameterDisplayMode) reads as Default.
        /// A member added after MaterialTiles would take 9 or above.
        /// </summary>
        Default = 0,

        /// <summary>
        /// Dynamically assigns the possible values to (editable, readonly or disabled) check boxes.
        /// Therefore requires 2 (disabled-disabled, disabled-readonly or ..) up to 4 (disabled-disabled, disabled-readonly, readonly-disabled, or readonly-readonly) possible values.
        /// The first possible value equals to checkbox-#1 enabled and checkbox-#2
        /// </summary>
        Boolean = 1,

        /// <summary>
        /// Displays the default possible values within a chunky Dropdown. The current value will be highlighted if visible in the dropdown. Otherwise it will be highlighted at the start of the dropdown's text.
        /// </summary>
        ChunkyDropdown = 2,

        /// <summary>
        /// Displays the default possible values within a classic nondescript dropdown. The current value will be highlighted if visible in the dropdown. Otherwise it will be highlighted at the start of the dropdown's text.
        /// </summary>
        SimpleDropdown = 3,

        /// <summary>
        /// Only useable with color parameters
        /// Displays the default possible values within multiple buttons. The current value will be highlighted accordingly.
        /// </summary>
        ColorTiles = 4,

        /// <summary>
        /// Only useable with color parameters
        /// Displays the default possible values within multiple buttons. When a button is clicked a eualizer is opened where the indivual color can be modified if available.
        /// </summary>
        ColorTileDropdown = 5,

        /// <summary>
        /// Only useable with color parameters
        /// Displays the default possible values within the dropdown. When a Dropdown item is already selected it is possible to open the equalizer and adjust the individual colour if available.
        /// </summary>
        ColorDropdown = 6,

        /// <summary>
        /// Displays the default possible values within a material dropdown. The dropdown contains a graphical representation of the materials displayed. The current value will be highlighted if visible in the dropdown. 
        /// Otherwise it will be highlighted in the description of the dropdown."
        /// </summary>
        MaterialDropdown = 7,

        /// <summary>
        /// Displays the default possible values as tile for each material. When selecting a image button the marterial will be set as current value.
        /// </summary>
        MaterialTiles = 8,

        /// <summary>
        /// Names under which the work-type parameter views refer to the modes above.
        /// </summary>
        BooleanParam = Boolean,
        ChunkyDropDown = ChunkyDropdown,
        SimpleDropDown = SimpleDropdown,

        /// <summary>
        /// Modes of the work-type parameter views: a material parameter shown in a dropdown, all
        /// values as blocks, as a list or grid, the colour pickers of dependent parameters, and
        /// values shown as materials.
        /// </summary>
        Dropdown = 9,
        ShowAllBlocks = 10,
        ListView = 11,
        GridView = 12,
        DependentParamColorPicker = 13,
        DependentParamColorDropdown = 14,
        DependentParamColorPickerDropdown = 15,
        MaterialValueDropdown = 16,
    }
}
