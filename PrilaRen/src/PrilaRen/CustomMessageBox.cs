using System.Windows;

namespace PrilaRen
{
    public enum CustomMessageBoxButton
    {
        OK,
        YesNo
    }

    public static class CustomMessageBox
    {
        /// <summary>
        /// Returns true when the user answers OK or Yes.
        /// </summary>
        public static bool Show(string message, string title, CustomMessageBoxButton buttons, Window owner)
        {
            // Any value other than YesNo, including an undefined enum value, shows a single OK
            // button.
            MessageBoxButton button = buttons == CustomMessageBoxButton.YesNo ? MessageBoxButton.YesNo : MessageBoxButton.OK;
            // A null owner uses the unowned overload.
            MessageBoxResult result = owner != null ? MessageBox.Show(owner, message, title, button) : MessageBox.Show(message, title, button);
            return result == MessageBoxResult.OK || result == MessageBoxResult.Yes;
        }
    }
}
