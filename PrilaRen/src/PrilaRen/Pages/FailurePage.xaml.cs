/*
 * Builds a close-only wizard shell around the failure content. It chooses the reason text from the
 * exit code it is given and wires Close to end the application with that same code.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using PrilaRen.Localization;


namespace PrilaRen.Pages
{
    public partial class FailurePage : UserControl
    {
        public WizardPageBase WizardShell { get; }

        /// <summary>
        /// Kept for CloseButton_Click, which passes it to Shutdown.
        /// </summary>
        private int exitCode = 0;

        public FailurePage(int exitCode, string productVersionInstalled)
        {
            this.exitCode = exitCode;
            InitializeComponent();
            var uiConfig = UIConfig.Load();
            WizardShell = new WizardPageBase();
            WizardShell.SetSideImage(uiConfig);
            // Next and Cancel are hidden, so Close is the only way out from this page.
            WizardShell.NextButtonVisibility = Visibility.Collapsed;
            WizardShell.CancelButtonVisibility = Visibility.Collapsed;
            WizardShell.CloseButtonVisibility = Visibility.Visible;

            WizardShell.SetText("CloseButton", LocalizationManager.Get("Close") ?? "");

            FailureTitle.Text = LocalizationManager.Get("FailureTitle") ?? "";
            WizardShell.SetText("FailureMessage", LocalizationManager.Get("FailureMessage") ?? "");
            // Each known code picks its own reason string, and every branch appends the log-info
            // string and hides the restart line. Any other code, including ones reported by the
            // progress page, gets the generic setup-failure text.
            if (exitCode == App.INSTALLER_FAILURE_DOWNGRADE)
            {
                FailureReasonText.Text = LocalizationManager.Get("FailureDowngradeText") + " " + LocalizationManager.Get("FailureLogInfoText");
                FailureRestartText.Text = null;
                FailureRestartText.Visibility = Visibility.Collapsed;
            }
            else if (exitCode == App.INSTALLER_FAILURE_SAMEVERSION)
            {
                FailureReasonText.Text = LocalizationManager.Get("FailureSameVersionInstalledText") + " " + LocalizationManager.Get("FailureLogInfoText");
                FailureRestartText.Text = null;
                FailureRestartText.Visibility = Visibility.Collapsed;
            }
            else if (exitCode == App.INSTALLER_FAILURE_EXTRACT)
            {
                FailureReasonText.Text = LocalizationManager.Get("FailureExtractText") + " " + LocalizationManager.Get("FailureLogInfoText");
                FailureRestartText.Text = null;
                FailureRestartText.Visibility = Visibility.Collapsed;
            }
            else if (exitCode == App.INSTALLER_FAILURE_ACCESSDENIED)
            {
                FailureReasonText.Text = LocalizationManager.Get("FailureAccessDeniedText") + " " + LocalizationManager.Get("FailureLogInfoText");
                // The access-denied text may contain the {InstallerTempDir} placeholder, which is
                // replaced with App.InstallerTempDir.
                FailureReasonText.Text = FailureReasonText.Text.Replace("{InstallerTempDir}", App.InstallerTempDir);
                FailureRestartText.Text = null;
                FailureRestartText.Visibility = Visibility.Collapsed;
            }
            else
            {
                FailureReasonText.Text = LocalizationManager.Get("FailureSetupFailText") + " " + LocalizationManager.Get("FailureLogInfoText");
                FailureRestartText.Text = null;
                FailureRestartText.Visibility = Visibility.Collapsed;
            }
            FailureLogLinkText.Inlines.Clear();
            FailureLogLinkText.Inlines.Add(LocalizationManager.Get("FailureLogLinkText"));

            // Moves this control's XAML-defined content into the shell, which is what MainWindow
            // displays.
            WizardShell.PageContent = this.Content as UIElement;
            WizardShell.CloseButton.Click += CloseButton_Click;
        }

        private void CloseButton_Click(object sender, RoutedEventArgs e)
        {
            // Application.Shutdown(int) sets this as the application's exit code, so the failure
            // code becomes the result of the run.
            App.Current.Shutdown(exitCode);
        }

        private void FailureLogLink_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // Opens the HTML log through the shell's default handler; any failure to start it
                // shows a localized error box owned by the main window instead of throwing.
                System.Diagnostics.Process.Start(App.LogPathHtml);
            }
            catch
            {
                CustomMessageBox.Show(LocalizationManager.Get("LogError"), LocalizationManager.Get("Error"), CustomMessageBoxButton.OK, MainWindow.Instance);
            }
        }
    }
}
