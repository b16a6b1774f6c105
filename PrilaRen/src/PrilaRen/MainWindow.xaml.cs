/*
 * Hosts the setup wizard: the constructor picks a list of page shells and shows one at a time in
 * PageHost. A failed temp-access test yields an install page leading only to a failure page.
 * Otherwise the installed state read through Product selects an uninstall flow, an install flow
 * with an optional options page, or an install that ends in a failure page for same-version or
 * downgrade cases. Pages raise events that call the Show methods here. The progress page's
 * completion swaps in a success or failure page and stores the exit code that the Closing handler
 * passes to Shutdown.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using PrilaRen.Localization;
using PrilaRen.Pages;

namespace PrilaRen
{
    /// <summary>
    /// Carries an installed product's id and version.
    /// </summary>
    public class InstalledVersionJson
    {
        public string productId { get; set; }
        public string version { get; set; }
    }

    public partial class MainWindow : Window
    {
        public static string LogFilePath { get; private set; } = @".\installer.log"; // default

        /// <summary>
        /// Index into _pages of the shell shown in PageHost; the Back and Next handlers step from
        /// it. Pages placed by OnProgressCompleted bypass the list, so the index then still names
        /// the progress page.
        /// </summary>
        private int _currentPageIndex = 0;
        /// <summary>
        /// Its order is the navigation order used by Back, Next and the index-based Show methods.
        /// </summary>
        private List<UserControl> _pages;

        private InstallPage _installPage;
        private OptionsPage _optionsPage;
        private FailurePage _failurePage;
        private UninstallPage _uninstallPage;
        private ProgressPage _progressPage;
        /// <summary>
        /// Holds the temp-access test result first and later the code reported by the progress
        /// page; the Closing handler shuts down with it once progress has completed.
        /// </summary>
        private int exitCode = 0;
        /// <summary>
        /// Set by OnProgressCompleted: from then on closing the window ends with exitCode.
        /// </summary>
        private bool progressCompleted;

        public static MainWindow Instance { get; private set; }

        /// <summary>
        /// Instance is set before any page is built because the install and failure pages use
        /// MainWindow.Instance as owner of their message boxes.
        /// </summary>
        public MainWindow(string[] args)
        {
            InitializeComponent();
            Instance = this;
            this.Closing += MainWindow_Closing;
            if (Debugger.IsAttached) Debugger.Break();

            bool hasUninstallParam = App.GetParamFlag(args, "uninstall");

            var uiConfig = UIConfig.Load();
            if (uiConfig != null)
            {
                // Only a positive width overrides the size from XAML; zero or negative leaves it.
                if (uiConfig.windowWidth > 0)
                {
                    this.Width = uiConfig.windowWidth;
                }
                if (!string.IsNullOrEmpty(uiConfig.appIcon))
                {
                    Uri iconUri = new Uri("pack://application:,,,/" + uiConfig.appIcon, UriKind.Absolute);
                    Icon = System.Windows.Media.Imaging.BitmapFrame.Create(iconUri);
                }
            }

            App.Logger.WriteLine($"InstallerMetadata:\n'{App.InstallerMetadataFromEmbedded}'");

            string appTitle = LocalizationManager.Get("Title");
            // An embedded installer title wins over the localized Title string; either one is
            // followed by the localized Setup word.
            if (App.InstallerMetadataFromEmbedded != null && !string.IsNullOrEmpty(App.InstallerMetadataFromEmbedded.InstallerTitle))
                appTitle = App.InstallerMetadataFromEmbedded.InstallerTitle;
            Title = $"{appTitle} {LocalizationManager.Get("Setup")}";

            // Write access checks
            exitCode = App.TestInstallerTempAccess();
            // On a failed access test the window gets only the install page and a failure page
            // carrying that code. It returns before the registry checks, so Product is not
            // queried.
            if (exitCode != App.INSTALLER_SUCCESS)
            {
                _failurePage = new FailurePage(exitCode, null);
                _installPage = new InstallPage();
                _installPage.NextRequested += (s, e) => ShowFailurePage();

                _pages = new List<UserControl>
                {
                    _installPage.WizardShell,
                    _failurePage.WizardShell
                };
                App.WriteLogLinks(exitCode, null);
                ShowPage(0);
                CenterWindowOnScreen();
                return;
            }
            // Registry checks
            Product.GetInstallState(App.InstallerMetadataFromEmbedded?.UpgradeCodeBundle, App.InstallerMetadataFromEmbedded?.Version, false);
            string productVersionInstalled = Product.InstalledBundleVersion;
            bool upgradeAvailable = Product.UpgradeAvailable;
            _pages = new List<UserControl>();
            ConfigurePages(productVersionInstalled, upgradeAvailable, hasUninstallParam);
            ShowPage(0);
            CenterWindowOnScreen();
        }

        private void ConfigurePages(string productVersionInstalled, bool upgradeAvailable, bool uninstallParam)
        {
            // Uninstall is chosen when the uninstall flag is set, or when a version is installed
            // and no upgrade is available. Example: nothing installed and no flag takes the
            // install branch, where Product's same-version or downgrade flag turns it into
            // install-then-failure.
            if ((productVersionInstalled == null || upgradeAvailable) && !uninstallParam)
            {
                if (Product.SameMajMinRevVersion)
                {
                    SetupInstallWithFailure(productVersionInstalled, App.INSTALLER_FAILURE_SAMEVERSION);
                    return;
                }
                if (Product.DowngradeMajMinRevVersion)
                {
                    SetupInstallWithFailure(productVersionInstalled, App.INSTALLER_FAILURE_DOWNGRADE);
                    return;
                }
                SetupInstallWithProgress(productVersionInstalled, upgradeAvailable);
                return;
            }
            SetupUninstallWithProgress(productVersionInstalled, upgradeAvailable);
        }

        /// <summary>
        /// The exitCode parameter shadows the field, so the field keeps the passing access-test
        /// result; the failure code reaches only the failure page and the log links.
        /// </summary>
        private void SetupInstallWithFailure(string productVersionInstalled, int exitCode)
        {
            _failurePage = new FailurePage(exitCode, productVersionInstalled);
            _installPage = new InstallPage();
            _installPage.NextRequested += (s, e) => ShowFailurePage();
            _pages.Clear();
            _pages.Add(_installPage.WizardShell);
            _pages.Add(_failurePage.WizardShell);
            App.WriteLogLinks(exitCode, null);
            return;
        }

        private void SetupInstallWithProgress(string productVersionInstalled, bool upgradeAvailable)
        {
            _installPage = new InstallPage();
            // Same test InstallPage uses to show its Options button, so that button appears
            // exactly when the options page is in the list.
            if (App.InstallerMetadataFromEmbedded?.Options != null && App.InstallerMetadataFromEmbedded.Options.Length > 0)
            {
                _optionsPage = new OptionsPage(App.InstallerMetadataFromEmbedded);
                _progressPage = CreateProgressPage(productVersionInstalled, upgradeAvailable, _optionsPage);
                _installPage.NextRequested += (s, e) => ShowProgressPage();
                _installPage.OptionsRequested += (s, e) => ShowOptionsPage();
                _optionsPage.NextRequested += (s, e) => ShowProgressPage();

                _pages.Clear();
                _pages.Add(_installPage.WizardShell);
                _pages.Add(_optionsPage.WizardShell);
                _pages.Add(_progressPage.WizardShell);
            }
            else
            {
                _progressPage = CreateProgressPage(productVersionInstalled, upgradeAvailable, null);
                _installPage.NextRequested += (s, e) => ShowProgressPage();
                _pages.Clear();
                _pages.Add(_installPage.WizardShell);
                _pages.Add(_progressPage.WizardShell);
            }
        }

        private void SetupUninstallWithProgress(string productVersionInstalled, bool upgradeAvailable)
        {
            // Serves both uninstall requests and an installed product with no upgrade; the
            // install-state values are handed to the progress page.
            _progressPage = CreateProgressPage(productVersionInstalled, upgradeAvailable, null);
            _uninstallPage = new UninstallPage();
            _uninstallPage.NextRequested += (s, e) => ShowProgressPage();
            _pages.Clear();
            _pages.Add(_uninstallPage.WizardShell);
            _pages.Add(_progressPage.WizardShell);
        }

        private ProgressPage CreateProgressPage(string productVersionInstalled, bool upgradeAvailable, OptionsPage optionsPage)
        {
            var progressPage = new ProgressPage(productVersionInstalled, upgradeAvailable, App.InstallerMetadataFromEmbedded, optionsPage);
            progressPage.ProgressCompleted += OnProgressCompleted;
            return progressPage;
        }

        /// <summary>
        /// Once the progress has completed, closing shuts down with its exit code without asking.
        /// Before that, silent mode closes without asking. Answering No cancels the close; Yes
        /// shuts down with INSTALLER_USER_CANCEL.
        /// </summary>
        private void MainWindow_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // In silent mode before completion neither branch runs, so the window closes without a
            // prompt and without an explicit Shutdown code.
            if (progressCompleted)
            {
                App.Current.Shutdown(exitCode);
            }
            else if (!App.Silent)
            {
                // The message box returns true for Yes, so cancel means the user confirmed
                // leaving.
                bool cancel = CustomMessageBox.Show(
                    LocalizationManager.Get("CancelConfirmMessage"),
                    LocalizationManager.Get("CancelConfirmTitle"),
                    CustomMessageBoxButton.YesNo,
                    this);

                if (!cancel)
                {
                    e.Cancel = true;
                }
                else
                {
                    App.Current.Shutdown(App.INSTALLER_USER_CANCEL);
                }
            }
        }

        /// <summary>
        /// The fields are set before the dispatch, so a close arriving meanwhile already uses the
        /// new code. Dispatcher.Invoke runs the page swap on the window's UI thread and blocks the
        /// caller until it finishes. Both success codes, plain and reboot, get a SuccessPage, and
        /// every other code gets a FailurePage. The new page goes straight into PageHost, outside
        /// _pages.
        /// </summary>
        private void OnProgressCompleted(int exitCode, string productVersionInstalled, bool upgradeAvailable)
        {
            this.exitCode = exitCode;
            progressCompleted = true;
            Dispatcher.Invoke(() =>
            {
                if (Debugger.IsAttached) Debugger.Break();
                if (exitCode == App.INSTALLER_SUCCESS)
                {
                    var successPage = new SuccessPage(exitCode, productVersionInstalled, upgradeAvailable);
                    PageHost.Content = successPage.WizardShell;
                }
                else if (exitCode == App.INSTALLER_SUCCESS_REBOOT)
                {
                    var successPage = new SuccessPage(exitCode, productVersionInstalled, upgradeAvailable);
                    PageHost.Content = successPage.WizardShell;
                }
                else
                {
                    var failurePage = new FailurePage(exitCode, productVersionInstalled);
                    PageHost.Content = failurePage.WizardShell;
                }
            });
        }

        /// <summary>
        /// Every shell is a WizardPageBase, so its type name alone can't tell pages apart. Known
        /// shells are therefore matched by reference, and any other shell, such as a failure shell,
        /// logs its own type name.
        /// </summary>
        private string GetDerivedPageType(UserControl shell)
        {
            if (shell == _installPage?.WizardShell) return nameof(InstallPage);
            if (shell == _optionsPage?.WizardShell) return nameof(OptionsPage);
            if (shell == _uninstallPage?.WizardShell) return nameof(UninstallPage);
            if (shell == _progressPage?.WizardShell) return nameof(ProgressPage);
            return shell.GetType().Name;
        }

        /// <summary>
        /// Out-of-range indices are logged and ignored, so Back and Next can't leave the list.
        /// </summary>
        private void ShowPage(int index)
        {
            if (index < 0 || index >= _pages.Count)
            {
                App.Logger?.WriteLine($"Invalid page index: {index}");
                return;
            }

            _currentPageIndex = index;
            PageHost.Content = _pages[index];

            string pageType = GetDerivedPageType(_pages[index]);
            App.Logger?.WriteLine($"Showing page: {pageType} (index {index})");
        }
        /// <summary>
        /// IndexOf gives -1 when no options page exists, which makes the call a no-op; unlike
        /// ShowPage, it writes no log line.
        /// </summary>
        public void ShowOptionsPage()
        {
            var index = _pages.IndexOf(_optionsPage?.WizardShell);
            if (index >= 0)
            {
                _currentPageIndex = index;
                PageHost.Content = _pages[_currentPageIndex];
            }
        }

        /// <summary>
        /// Switching to the progress page also starts the work, so each call that finds the page
        /// calls StartProgress.
        /// </summary>
        public void ShowProgressPage()
        {
            var index = _pages.IndexOf(_progressPage?.WizardShell);
            if (index >= 0)
            {
                _currentPageIndex = index;
                PageHost.Content = _pages[_currentPageIndex];
                _progressPage.StartProgress();
            }
        }

        public void ShowFailurePage()
        {
            // Index 1 holds the failure shell in both layouts that wire this method.
            _currentPageIndex = 1;
            PageHost.Content = _pages[_currentPageIndex];
        }

        private void BackButton_Click(object sender, RoutedEventArgs e)
        {
            // Both buttons step by one within the list's bounds; at either end a click does
            // nothing.
            if (_currentPageIndex > 0)
                ShowPage(_currentPageIndex - 1);
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            if (_currentPageIndex < _pages.Count - 1)
            {
                ShowPage(_currentPageIndex + 1);
            }
        }

        private void CenterWindowOnScreen()
        {
            // UpdateLayout runs first so ActualWidth and ActualHeight reflect the width set from
            // config. Example: a 1920-wide work area at left 0 and a 600-wide window give Left =
            // (1920 - 600) / 2 = 660.
            this.UpdateLayout();
            var workArea = SystemParameters.WorkArea;
            this.Left = workArea.Left + (workArea.Width - this.ActualWidth) / 2;
            this.Top = workArea.Top + (workArea.Height - this.ActualHeight) / 2;
        }
    }
}
