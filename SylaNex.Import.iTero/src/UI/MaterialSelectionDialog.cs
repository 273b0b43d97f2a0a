/*
 * Builds, in code, a panel with one labelled combo box per construction group, each listing the
 * distinct material short names that group allows. Pressing OK marks the selection as done and
 * closes the hosting window. Callers check SelectionDone and then read GetMaterialForGroups.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using SylaNex.Import.iTero.Model.Utils;

namespace SylaNex.Import.iTero.UI
{
    /// <summary>
    /// Lets the user pick a material for each group of constructions that share an iTero material.
    /// </summary>
    public class MaterialSelectionDialog : UserControl
    {
        /// <summary>
        /// One combo box per group; the dictionary keeps the pairing so the choices can be read
        /// back.
        /// </summary>
        private readonly Dictionary<ConstructionGroup, ComboBox> _choices = new Dictionary<ConstructionGroup, ComboBox>();

        public MaterialSelectionDialog(ConstructionContainer container)
        {
            var panel = new StackPanel { Margin = new Thickness(10) };
            foreach (ConstructionGroup group in container.ConstructionsGroupedByiTeroMaterial)
            {
                var materials = (group.AvailableMaterials ?? new List<Base.WorkParameters.Model.Materials.WorkDefinition>())
                    .Select(wd => wd.Material.ShortName).Distinct().ToList();
                // The first material is preselected; a group with no materials gets an empty combo
                // box with nothing selected.
                var combo = new ComboBox { ItemsSource = materials, SelectedIndex = materials.Any() ? 0 : -1, Margin = new Thickness(0, 2, 0, 8) };
                _choices[group] = combo;
                panel.Children.Add(new TextBlock { Text = group.ConstructionName });
                panel.Children.Add(combo);
            }
            var ok = new Button { Content = "OK", IsDefault = true, HorizontalAlignment = HorizontalAlignment.Right, MinWidth = 80 };
            ok.Click += (s, e) =>
            {
                SelectionDone = true;
                // Closing the window any other way leaves SelectionDone false.
                Window.GetWindow(this)?.Close();
            };
            panel.Children.Add(ok);
            Content = panel;
        }

        public bool SelectionDone { get; private set; }

        public IDictionary<ConstructionGroup, string> GetMaterialForGroups()
        {
            // The result holds every group; the value is null where nothing is selected.
            return _choices.ToDictionary(c => c.Key, c => c.Value.SelectedItem as string);
        }
    }
}
