using System;
using System.Windows;
using System.Windows.Controls;
using PrilaRen.Localization;

namespace PrilaRen.Pages
{
    /// <summary>
    /// First page of a removal: Uninstall goes on to the progress page.
    /// </summary>
    public partial class UninstallPage : UserControl
    {
        public WizardPageBase WizardShell { get; }

        public event EventHandler NextRequested;

        public UninstallPage()
        {
            InitializeComponent();

            WizardShell = new WizardPageBase();
            WizardShell.SetSideImage(UIConfig.Load());
            WizardShell.NextButtonVisibility = Visibility.Visible;
            WizardShell.OptionsButtonVisibility = Visibility.Collapsed;
            WizardShell.CancelButtonVisibility = Visibility.Visible;
            WizardShell.CloseButtonVisibility = Visibility.Collapsed;
            WizardShell.SetText("NextButton", LocalizationManager.Get("Uninstall"));
            WizardShell.SetText("CancelButton", LocalizationManager.Get("Cancel"));
            UninstallTitle.Text = LocalizationManager.Get("UninstallTitle");
            UninstallText.Text = LocalizationManager.Get("UninstallText");

            WizardShell.PageContent = this.Content as UIElement;
            // Next only raises NextRequested. The subscriber decides what page follows.
            WizardShell.NextButton.Click += (s, e) => NextRequested?.Invoke(this, EventArgs.Empty);
            WizardShell.CancelButton.Click += CancelButton_Click;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Only a Yes answer shuts down, with INSTALLER_USER_CANCEL. This page tracks no
            // process, so unlike the progress page nothing is killed.
            if (CustomMessageBox.Show(LocalizationManager.Get("CancelConfirmMessage"), LocalizationManager.Get("CancelConfirmTitle"), CustomMessageBoxButton.YesNo, MainWindow.Instance))
                Application.Current.Shutdown(App.INSTALLER_USER_CANCEL);
        }
    }
}
