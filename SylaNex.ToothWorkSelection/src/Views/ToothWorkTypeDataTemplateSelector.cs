using System.Windows;
using System.Windows.Controls;
using DentalConfig;

namespace SylaNex.ToothWorkSelection.Views
{
	/// <summary>
	/// DataTemplate Selector for the WorkType TreeView
	/// </summary>
	public class ToothWorkTypeDataTemplateSelector : DataTemplateSelector
	{
		/// <summary>
		/// Color DataTemplate
		/// </summary>
		public DataTemplate ColorfulDataTemplate { get; set; }

		/// <summary>
		/// Minimalistic DataTemplate
		/// </summary>
		public DataTemplate MinimalisticDataTemplate { get; set; }

		/// <summary>
		/// Controls if the setting property OptionsAndParametersDesign needs to be checked.
		/// When left at default value "true" it can override the default datatemplate here.
		/// Otherwise on "false" it does not check for an overriden datatemplate.
		/// </summary>
		public bool CheckAffectsOptionsAndParametersSetting { get; set; }

		/// <summary>
		/// Default Constructor
		/// </summary>
		public ToothWorkTypeDataTemplateSelector()
		{
			// Defaults to true, so both the override and the fallback to the colourful template
			// take effect unless XAML sets this to false.
			CheckAffectsOptionsAndParametersSetting = true;
		}

		/// <inheritdoc />
		public override DataTemplate SelectTemplate(object item, DependencyObject container)
		{
			// Check if a special setting is being used
			if (CheckAffectsOptionsAndParametersSetting && Config.ApplicationSettings.OptionsAndParametersDesign.HasValue)
				switch (Config.ApplicationSettings.OptionsAndParametersDesign.Value)
				{
					// Only Colorful and Minimalistic stop here; any other value of
					// OptionsAndParametersDesign falls through to the general WorkTypeDesign
					// below.
					case WorkTypeDesign.Colorful:
						return ColorfulDataTemplate;
					case WorkTypeDesign.Minimalistic:
						return MinimalisticDataTemplate;
				}

			// Use default work type design
			switch (Config.ApplicationSettings.WorkTypeDesign)
			{
				case WorkTypeDesign.Colorful:
					return ColorfulDataTemplate;
				case WorkTypeDesign.Minimalistic:
					// Check if the Minimalistic is supposed to override otherwise use the colorful design for bigger controls
					if (CheckAffectsOptionsAndParametersSetting && !Config.ApplicationSettings.WorkTypeDesignAffectsOptionsAndParameters)
						return ColorfulDataTemplate;
					// Reached when the override check is off, or when the setting says the
					// minimalistic design also applies to options and parameters.
					return MinimalisticDataTemplate;
			}

			// Returning null lets WPF fall back to its default item presentation, which happens
			// when WorkTypeDesign is neither Colorful nor Minimalistic.
			return null;
		}
	}
}
