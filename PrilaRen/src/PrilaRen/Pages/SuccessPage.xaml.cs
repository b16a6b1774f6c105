/*
 * Shows the final step after installing or uninstalling, with wording chosen by the exit code and
 * by whether this was an install or an uninstall. A reboot-required code turns the Next button
 * into a Restart button. Close exits the application with the code received from the progress
 * step, and the log link opens the log file.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;

using PrilaRen.Localization;
using PrilaRen;


namespace PrilaRen.Pages
{
    /// <summary>
    /// Interaction logic for SuccessPage.xaml
    /// </summary>
    public partial class SuccessPage : UserControl
    {
        public WizardPageBase WizardShell { get; } = null;
        /// <summary>
        /// Kept so that Close can return it as the process exit code.
        /// </summary>
        private int exitCode = 0; 

        public SuccessPage(int exitCode, string productVersionInstalled, bool upgradeAvailable)
        {
            this.exitCode = exitCode;

            InitializeComponent();
            
            var uiConfig = UIConfig.Load();

            WizardShell = new WizardPageBase();
            WizardShell.SetSideImage(uiConfig);
            WizardShell.NextButtonVisibility = Visibility.Collapsed;
            WizardShell.CancelButtonVisibility = Visibility.Collapsed;
            WizardShell.CloseButtonVisibility = Visibility.Visible;

            WizardShell.SetText("CloseButton", LocalizationManager.Get("Close") ?? "");

            // Same test as the progress page: a null version or an available upgrade means install
            // wording, otherwise uninstall wording, each with a reboot variant.
            if (productVersionInstalled == null || upgradeAvailable) 
                SuccessTitle.Text = LocalizationManager.Get(exitCode == App.INSTALLER_SUCCESS_REBOOT ? "SuccessTitleReboot" : "SuccessTitle") ?? "";
            else
                SuccessTitle.Text = LocalizationManager.Get(exitCode == App.INSTALLER_SUCCESS_REBOOT ? "SuccessTitleRebootUninstall" : "SuccessTitleUninstall") ?? "";

            SuccessLogText.Text = LocalizationManager.Get("SuccessLogText") ?? "";
            // Clear any previous inlines
            SuccessLogLinkText.Inlines.Clear();
            SuccessLogLinkText.Inlines.Add(LocalizationManager.Get("SuccessLogLinkText"));

            // The restart handler is attached only for the reboot code, so Next is neither shown
            // nor wired otherwise.
            if (exitCode == App.INSTALLER_SUCCESS_REBOOT)
            {
                WizardShell.NextButtonVisibility = Visibility.Visible;
                WizardShell.SetText("NextButton", LocalizationManager.Get("Restart") ?? "");
                SuccessRestartText.Text = LocalizationManager.Get("SuccessRestartText") ?? "";
                
                // Add event handler for restart button
                WizardShell.NextButton.Click += RestartButton_Click;
            }
            else
            {
                // Clear restart text if not needed
                SuccessRestartText.Text = string.Empty;
            }

            WizardShell.PageContent = this.Content as UIElement;
            WizardShell.CloseButton.Click += CloseButton_Click;
        }

        private void RestartButton_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Starts an immediate Windows restart with no delay; if it cannot be started, a
                // localized error and the exception message are shown.
                Process.Start("shutdown", "/r /t 0");
            }
            catch (Exception ex)
            {
                CustomMessageBox.Show(LocalizationManager.Get("RestartError") + ex.Message, LocalizationManager.Get("Error"), CustomMessageBoxButton.OK, PrilaRen.MainWindow.Instance);
            }
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // The code received in the constructor is the application's exit code, so a
            // reboot-required result is also passed to the caller.
            Application.Current.Shutdown(exitCode);
        }

        private void SuccessLogLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Any failure to open the log shows the localized LogError message instead of
                // throwing.
                Process.Start(App.LogPathHtml); // Opens the HTML/TXT log
            }
            catch
            {
                CustomMessageBox.Show(
                    LocalizationManager.Get("LogError"), 
                    LocalizationManager.Get("Error"), 
                    CustomMessageBoxButton.OK, 
                    PrilaRen.MainWindow.Instance);
            }
        }

    }
}
