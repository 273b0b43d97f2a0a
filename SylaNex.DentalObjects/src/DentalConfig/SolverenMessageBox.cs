/*
 * Thin wrappers over WPF's MessageBox.Show: each overload passes its arguments on unchanged and
 * returns the button the user chose.
 */
using System.Windows;

namespace DentalConfig
{
    /// <summary> The program's message box. </summary>
    public static class SolverenMessageBox
    {
        public static MessageBoxResult Show(string text)
        {
            return MessageBox.Show(text);
        }

        public static MessageBoxResult Show(Window owner, string text, string caption = "")
        {
            // A null owner falls back to the ownerless overload, so the box still shows, with no
            // parent window.
            return owner == null ? MessageBox.Show(text, caption) : MessageBox.Show(owner, text, caption);
        }

        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage icon)
        {
            return MessageBox.Show(text, caption, button, icon);
        }

        public static MessageBoxResult Show(string text, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            return MessageBox.Show(text, caption, button, icon, defaultResult);
        }
    }
}
