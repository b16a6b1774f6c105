/*
 * Builds the first wizard page: a shell with Install and Cancel, plus an Options button when the
 * embedded metadata lists options. Clicks on Install and Options are passed on as NextRequested
 * and OptionsRequested for MainWindow to handle. Both buttons stay disabled until the EULA
 * checkbox is checked. The EULA text is loaded as RTF from a pack resource named after
 * LocalizationManager.CultureName, falling back to the English file, and in LangDebug mode a
 * culture marker is prepended.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using PrilaRen.Localization;




namespace PrilaRen.Pages
{
    public partial class InstallPage : UserControl
    {
        public WizardPageBase WizardShell { get; }

        /// <summary>
        /// Raised from the shell's button clicks; MainWindow subscribes to these to navigate.
        /// </summary>
        public event EventHandler NextRequested;
        public event EventHandler OptionsRequested;

        public InstallPage()
        {
            InitializeComponent();

            var uiConfig = UIConfig.Load();
            WizardShell = new WizardPageBase();
            WizardShell.SetSideImage(uiConfig);
            CheckboxEULA.Content = LocalizationManager.Get("EULACheckBox");
            // Matches MainWindow's test for adding an options page, so the Options button appears
            // only when that page exists.
            bool optionsParamExists = App.InstallerMetadataFromEmbedded?.Options != null && App.InstallerMetadataFromEmbedded.Options.Length > 0;
            if (optionsParamExists)
            {
                WizardShell.NextButtonVisibility = Visibility.Visible;
                WizardShell.OptionsButtonVisibility = Visibility.Visible;
                WizardShell.CancelButtonVisibility = Visibility.Visible;
                WizardShell.CloseButtonVisibility = Visibility.Collapsed;
                WizardShell.SetText("NextButton", LocalizationManager.Get("Install") ?? "");
                WizardShell.SetText("OptionsButton", LocalizationManager.Get("Options") ?? "");
                WizardShell.SetText("CancelButton", LocalizationManager.Get("Cancel") ?? "");
                WizardShell.NextButton.Click += (s, e) =>
                {
                    NextRequested?.Invoke(this, EventArgs.Empty);
                };
                WizardShell.OptionsButton.Click += (s, e) =>
                {
                    OptionsRequested?.Invoke(this, EventArgs.Empty);
                };
                // Starts disabled like Install; the checkbox handler enables both together.
                WizardShell.OptionsButton.IsEnabled = false;
            }
            else
            {
                WizardShell.NextButtonVisibility = Visibility.Visible;
                WizardShell.OptionsButtonVisibility = Visibility.Collapsed;
                WizardShell.CancelButtonVisibility = Visibility.Visible;
                WizardShell.CloseButtonVisibility = Visibility.Collapsed;
                WizardShell.SetText("NextButton", LocalizationManager.Get("Install") ?? "");
                WizardShell.SetText("CancelButton", LocalizationManager.Get("Cancel") ?? "");
                WizardShell.NextButton.Click += (s, e) =>
                {
                    NextRequested?.Invoke(this, EventArgs.Empty);
                };
            }

            WizardShell.PageContent = this.Content as UIElement;
            WizardShell.CancelButton.Click += CancelButton_Click;

            // Set after the shell is configured, so the EULA must be accepted before Install can
            // be clicked in either layout.
            WizardShell.NextButton.IsEnabled = false;
            CheckboxEULA.Checked += CheckboxEULA_CheckedChanged;
            CheckboxEULA.Unchecked += CheckboxEULA_CheckedChanged;

            // Load localized EULA in RTF format
            string culture = PrilaRen.Localization.LocalizationManager.CultureName;
            // Built from the culture Load resolved, e.g. "de-AT" gives Content/eula-de-AT.rtf, so
            // a specific culture needs its own EULA file or falls back to English.
            string eulaRtfLocaleFileName = $"Content/eula-{culture}.rtf";

            Uri resourceUri = new Uri($"pack://application:,,,/{eulaRtfLocaleFileName}", UriKind.Absolute);

            System.Windows.Resources.StreamResourceInfo resourceInfo = null;
            try
            {
                // A lookup that throws is logged and treated like a missing resource, which sends
                // control to the English fallback.
                resourceInfo = Application.GetResourceStream(resourceUri);
            }
            catch (Exception ex)
            {
                App.Logger?.WriteLine($"Exception getting resource stream for {resourceUri}: {ex.Message}");
                resourceInfo = null;
            }


            if (resourceInfo != null)
            {
                // Clear current content
                RichTextBox.Document.Blocks.Clear();

                // Create a TextRange to fill the RichTextBox document
                TextRange range = new TextRange(RichTextBox.Document.ContentStart, RichTextBox.Document.ContentEnd);
                // Loading RTF into the full-document range replaces its blocks; the using disposes
                // the resource stream once it is loaded.
                using (resourceInfo.Stream)
                    range.Load(resourceInfo.Stream, DataFormats.Rtf);
            }
            else
            {
                // possibly the assumed culture is not supported, so default to English
                resourceUri = new Uri($"pack://application:,,,/Content/eula-en.rtf", UriKind.Absolute);
                // If this lookup also yields nothing, the box keeps its XAML content and only a
                // log line records it.
                resourceInfo = Application.GetResourceStream(resourceUri);
                if (resourceInfo != null)
                {
                    // Clear current content
                    RichTextBox.Document.Blocks.Clear();

                    // Create a TextRange to fill the RichTextBox document
                    TextRange range = new TextRange(RichTextBox.Document.ContentStart, RichTextBox.Document.ContentEnd);
                    using (resourceInfo.Stream)
                        range.Load(resourceInfo.Stream, DataFormats.Rtf);
                }
                else
                    App.Logger.WriteLine("EULA file not found: " + eulaRtfLocaleFileName + " or " + "Content/eula-en.rtf");
            }

            // The marker goes above the first block, so the culture shows at the top of whichever
            // EULA loaded.
            if (LocalizationManager.LangDebug)
            {
                // add culture name to EULA RTF
                var marker = new Paragraph(new Run($"[{culture}]"))
                {
                    FontWeight = FontWeights.Bold,
                    Foreground = Brushes.DarkGray
                };

                RichTextBox.Document.Blocks.InsertBefore(
                    RichTextBox.Document.Blocks.FirstBlock,
                    marker);
            }

        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            if (Window.GetWindow(this) is MainWindow mainWindow)
            {
                mainWindow.ShowProgressPage();
            }
        }


        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            // Yes ends the application with the user-cancel code; No leaves the page as it was.
            bool cancel = CustomMessageBox.Show(
                       LocalizationManager.Get("CancelConfirmMessage"),
                       LocalizationManager.Get("CancelConfirmTitle"), 
                       CustomMessageBoxButton.YesNo, 
                       MainWindow.Instance);
            if (cancel) App.Current.Shutdown(App.INSTALLER_USER_CANCEL);
        }


        /// <summary>
        /// Checked and Unchecked both land here, so Install and Options always mirror the box; an
        /// indeterminate state counts as unchecked.
        /// </summary>
        private void CheckboxEULA_CheckedChanged(object sender, RoutedEventArgs e)
        {
            // casting a null IsChecked to bool would throw, so use GetValueOrDefault
            WizardShell.NextButton.IsEnabled = CheckboxEULA.IsChecked.GetValueOrDefault();
            if (WizardShell.OptionsButton != null) WizardShell.OptionsButton.IsEnabled = CheckboxEULA.IsChecked.GetValueOrDefault();
        }

    }
}
