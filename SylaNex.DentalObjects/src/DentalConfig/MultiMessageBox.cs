using System.Windows;
using System.Windows.Controls;

namespace DentalConfig
{
    /// <summary> A message box with one button per option. </summary>
    public static partial class MultiMessageBox
    {
        /// <summary> Returns the index of the option clicked, or -1 when the box was closed without a choice. </summary>
        public static int Show(string message, params string[] options)
        {
            return Show(null, message, null, options);
        }

        /// <summary> The same with a title, shown over the owner window. </summary>
        public static int Show(string title, string message, Window owner, IEnumerable<string> options)
        {
            int selected = -1;
            var window = new Window
            {
                Title = title ?? "",
                Owner = owner,
                SizeToContent = SizeToContent.WidthAndHeight,
                ResizeMode = ResizeMode.NoResize,
                WindowStartupLocation = WindowStartupLocation.CenterScreen
            };
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, MaxWidth = 480, Margin = new Thickness(0, 0, 0, 8) });
            int i = 0;
            foreach (var option in options)
            {
                int index = i++;
                var button = new Button { Content = option, Margin = new Thickness(0, 4, 0, 0) };
                button.Click += (s, e) => { selected = index; window.Close(); };
                panel.Children.Add(button);
            }
            window.Content = panel;
            window.ShowDialog();
            return selected;
        }
    }
}
