using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace DentalConfig
{
    /// <summary> One choice of a MultiMessageBox: a title, an optional description and an optional icon. </summary>
    public class MultiMessageBoxItemData
    {
        public MultiMessageBoxItemData(string title, string description, ImageSource icon)
        {
            Title = title;
            Description = description;
            Icon = icon;
        }

        public string Title { get; }

        public string Description { get; }

        public ImageSource Icon { get; }
    }

    /// <summary> A dialog with one button per choice; Result is the index of the choice clicked, -1 without a choice. </summary>
    public class MultiMessageBoxWindow : Window
    {
        public int Result { get; private set; } = -1;

        public MultiMessageBoxWindow(string title, string message, IEnumerable<MultiMessageBoxItemData> items, MessageBoxImage image)
        {
            Title = title ?? "";
            SizeToContent = SizeToContent.WidthAndHeight;
            ResizeMode = ResizeMode.NoResize;
            WindowStartupLocation = WindowStartupLocation.CenterScreen;
            var panel = new StackPanel { Margin = new Thickness(12) };
            panel.Children.Add(new TextBlock { Text = message, TextWrapping = TextWrapping.Wrap, MaxWidth = 480, Margin = new Thickness(0, 0, 0, 8) });
            int i = 0;
            foreach (var item in items)
            {
                int index = i++;
                var content = new StackPanel { Orientation = Orientation.Horizontal };
                if (item.Icon != null)
                {
                    content.Children.Add(new Image { Source = item.Icon, Width = 32, Height = 32, Margin = new Thickness(0, 0, 8, 0) });
                }
                var texts = new StackPanel();
                texts.Children.Add(new TextBlock { Text = item.Title, FontWeight = FontWeights.Bold });
                if (!string.IsNullOrEmpty(item.Description))
                {
                    texts.Children.Add(new TextBlock { Text = item.Description, TextWrapping = TextWrapping.Wrap, MaxWidth = 420 });
                }
                content.Children.Add(texts);
                var button = new Button { Content = content, HorizontalContentAlignment = HorizontalAlignment.Left, Margin = new Thickness(0, 4, 0, 0) };
                button.Click += (s, e) => { Result = index; Close(); };
                panel.Children.Add(button);
            }
            Content = panel;
        }
    }

    public static partial class MultiMessageBox
    {
        /// <summary> The choices as items with title, description and icon. </summary>
        public static int Show(string description, List<MultiMessageBoxItemData> items)
        {
            return Show(null, description, null, items);
        }

        /// <summary> Title and text are translation keys. </summary>
        public static int Show(string titleKey, string key, Window owner, IEnumerable<MultiMessageBoxItemData> items)
        {
            var window = new MultiMessageBoxWindow(titleKey == null ? null : ConfigBase.Translation[titleKey], ConfigBase.Translation[key], items, MessageBoxImage.Question) { Owner = owner };
            window.ShowDialog();
            return window.Result;
        }

        /// <summary> Text and options are translation keys. </summary>
        public static int Show(string key, Window owner, IEnumerable<string> optionKeys)
        {
            return Show(null, key, owner, optionKeys.Select(o => new MultiMessageBoxItemData(ConfigBase.Translation[o], null, null)));
        }
    }
}
