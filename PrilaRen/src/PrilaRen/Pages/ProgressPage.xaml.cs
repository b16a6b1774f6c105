/*
 * Runs the install or uninstall work behind a progress bar and reports the result. StartProgress
 * records the start time and then starts the progress run. That step animates the bar slowly
 * toward 90%, extracts the embedded payload on a background thread, and then calls PerformInstall.
 * PerformInstall may remove the existing version, then runs pre-action options, the core phase and
 * post-action options in that order, stopping at the first non-success code. Once the work ends,
 * the bar is animated to 100%, log links are written, and ProgressCompleted carries the exit code
 * out. The process id field, set through callbacks while actions run, lets Cancel kill whatever
 * process is currently running.
 */
using System;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;
using System.Diagnostics;

using PrilaRen.Localization;
using PrilaRen;

namespace PrilaRen.Pages
{
    public partial class ProgressPage : UserControl
    {
        public WizardPageBase WizardShell { get; } = null;

        /// <summary>
        /// Arguments are the final exit code, the installed version passed in, and the upgrade
        /// flag, so the next page can choose its wording.
        /// </summary>
        public event Action<int, string, bool>? ProgressCompleted;

        /// <summary>
        /// Holds the id of the process most recently started by an action; 0 means none has been
        /// reported yet, so Cancel has nothing to kill.
        /// </summary>
        private int exeProcessId = 0;

        // Smoothing progress bar
        private const int _progressBarMax = 1000;
        /// <summary>
        /// Shared by both animations. Each one stops the previous timer before creating its own, so
        /// only one timer drives the bar at a time.
        /// </summary>
        private DispatcherTimer? _progressTimer = null;
        private int _progressValue = 0;

        private string productVersionInstalled = null;
        private bool upgradeAvailable = false;

        private InstallerMetadataConfig installerMetadata = null;

        // Options page
        private OptionsPage optionsPage = null;

        /// <summary>
        /// Set only by the Cancel path. Normal completion reports its code through
        /// ProgressCompleted instead.
        /// </summary>
        public int ExitCode { get; private set; } = 0; 

        public ProgressPage(string productVersionInstalled, bool upgradeAvailable, InstallerMetadataConfig installerMetadata, OptionsPage optionsPage = null)
        {
            this.productVersionInstalled = productVersionInstalled;
            this.upgradeAvailable = upgradeAvailable;
            this.installerMetadata = installerMetadata;
            this.optionsPage = optionsPage;

            InitializeComponent();
            
            if (System.Diagnostics.Debugger.IsAttached)
                System.Diagnostics.Debugger.Break();

            var uiConfig = UIConfig.Load();

            WizardShell = new WizardPageBase();
            WizardShell.SetSideImage(uiConfig);
            WizardShell.NextButtonVisibility = Visibility.Collapsed;
            WizardShell.CancelButtonVisibility = Visibility.Visible;
            WizardShell.CloseButtonVisibility = Visibility.Collapsed;

            WizardShell.SetText("CancelButton", LocalizationManager.Get("Cancel") ?? "");

            // If nothing is installed (null version) or an upgrade is available, the page shows
            // install wording; otherwise it shows uninstall wording. Non-empty texts from the
            // embedded metadata take priority over the localized defaults.
            if (productVersionInstalled == null || upgradeAvailable)
            {
                ProgressTitle.Text = LocalizationManager.Get("ProgressTitle") ?? "";
                if (App.InstallerMetadataFromEmbedded != null && !string.IsNullOrEmpty(App.InstallerMetadataFromEmbedded.ProgressTextInstall))
                    ProgressText.Text = App.InstallerMetadataFromEmbedded.ProgressTextInstall;
                else
                    ProgressText.Text = LocalizationManager.Get("ProgressText") ?? "";
            }
            else
            {
                ProgressTitle.Text = LocalizationManager.Get("ProgressTitleUninstall") ?? "";
                if (App.InstallerMetadataFromEmbedded != null && !string.IsNullOrEmpty(App.InstallerMetadataFromEmbedded.ProgressTextUninstall))
                    ProgressText.Text = App.InstallerMetadataFromEmbedded.ProgressTextUninstall;
                else
                    ProgressText.Text = LocalizationManager.Get("ProgressTextUninstall") ?? "";
            }

            // Moves the XAML content into the shell; StartInstallerProgress later looks up the
            // progress bar inside this moved content.
            WizardShell.PageContent = this.Content as UIElement;
            WizardShell.CancelButton.Click += CancelButton_Click;
        }

        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            var result = CustomMessageBox.Show(
                LocalizationManager.Get("CancelConfirmMessage"), 
                LocalizationManager.Get("CancelConfirmTitle"), 
                CustomMessageBoxButton.YesNo, 
                PrilaRen.MainWindow.Instance);
            
            if (result)
            {
                // Killing the child first stops an install step from carrying on after the
                // installer exits. A failure to kill is only logged, and the shutdown still goes
                // ahead.
                if (exeProcessId > 0)
                {
                    try
                    {
                        var proc = System.Diagnostics.Process.GetProcessById(exeProcessId);
                        proc.Kill();
                    }
                    catch (Exception ex) 
                    {
                        App.Logger.WriteLine(string.Format("Error killing process {0}: {1}", exeProcessId, ex.Message));
                    }
                }
                ExitCode = App.INSTALLER_USER_CANCEL;
                Application.Current.Shutdown(ExitCode);
            }
        }

        /// <summary>
        /// The start time is recorded before any work begins.
        /// </summary>
        public void StartProgress()
        {
            App.StartTime = DateTime.Now.TimeOfDay;

            StartInstallerProgress(App.LogPathApp);
        }

        /// <summary>
        /// If the progress bar cannot be found, this returns before any work starts and
        /// ProgressCompleted is never raised.
        /// </summary>
        public async void StartInstallerProgress(string logPath)
        {
            var progressBar = (WizardShell.PageContent as FrameworkElement)?.FindName("ProgressBar") as ProgressBar;
            if (progressBar == null) 
                return;

            // The bar runs from 0 to 900 of 1000 in steps of 1 per tick. At 200 ms per tick,
            // reaching 90% takes about 180 seconds, and at 400 ms for upgrades about 360 seconds.
            // It then stays at 90% until the work finishes.
            StartSmoothProgress(progressBar, 0, 90, 1, upgradeAvailable ? 400 : 200);

            int resultExitCode;

            // Extraction and the actions run inside Task.Run, so the dispatcher stays free to tick
            // the progress timer. Every failure inside, and any fault of the task itself, becomes
            // INSTALLER_FAILURE_EXTRACT instead of an exception.
            try
            {
                // Run all blocking work off the UI thread
                resultExitCode = await Task.Run(async () =>
                {
                    PayloadActions pa;
                    try
                    {
                        // skipIfExists false forces a fresh extraction into the temp directory on
                        // every run.
                        pa = App.ExtractEmbeddedPayload(App.InstallerTempDir, skipIfExists: false);
                    }
                    catch (Exception ex)
                    {
                        App.Logger.WriteLine("Failed extracting embedded payload resources: " + ex.Message);
                        return App.INSTALLER_FAILURE_EXTRACT;
                    }

                    // A missing payload or an empty action list ends the run as an extraction
                    // failure. The shared payload is still replaced with an empty instance, so
                    // later readers never see null.
                    if (pa == null || pa.actions == null || pa.actions.Length == 0)
                    {
                        App.Logger.WriteLine("No embedded actions.json parsed in-memory.");
                        App.PayloadActionsFromEmbedded = new PayloadActions();
                        return App.INSTALLER_FAILURE_EXTRACT;
                    }
                    else
                    {
                        App.PayloadActionsFromEmbedded = pa;
                    }

                    // Perform actions
                    int installExit;
                    try
                    {
                        installExit = await PerformInstall(logPath).ConfigureAwait(false);
                    }
                    catch (Exception ex)
                    {
                        App.Logger.WriteLine("PerformInstall threw: " + ex.Message);
                        installExit = App.INSTALLER_FAILURE_EXTRACT;
                    }

                    return installExit;
                }).ConfigureAwait(true);
            }
            catch (Exception ex)
            {
                App.Logger.WriteLine("Background work failed: " + ex.Message);
                resultExitCode = App.INSTALLER_FAILURE_EXTRACT;
            }

            // The await above resumes on the UI thread, so the creep timer can be stopped here
            // before the final animation takes over.
            _progressTimer?.Stop();

            // Update UI locally after the background work is finished (ensures we're on UI thread)
            await SetProgressBarPercentageAsync(progressBar, 100, 20, 10);

            // Log links are written before ProgressCompleted fires, so they already exist when the
            // next page is shown.
            App.WriteLogLinks(resultExitCode, installerMetadata);
            
            ProgressCompleted?.Invoke(resultExitCode, productVersionInstalled, upgradeAvailable);
        }

        /// <summary>
        /// Animates from the bar's current position to percent and completes only when the target
        /// is reached. The current position is rounded down to a whole percent, so a value of 457
        /// restarts at 450. With the finishing call's rate 20 and 10 ms interval, going from 450 to
        /// 1000 takes 28 ticks, plus one more tick to finish.
        /// </summary>
        private async Task SetProgressBarPercentageAsync(ProgressBar progressBar, int percent, int rate = 10, int intervalMs = 100) 
        {
            if (progressBar == null)
                return;
            _progressTimer?.Stop();

            percent = Math.Max(0, Math.Min(100, percent));
            int currentPercent = (int)((progressBar.Value * 100.0) / _progressBarMax);
            var tcs = new TaskCompletionSource<bool>();

            int startValue = (int)(_progressBarMax * currentPercent / 100.0);
            int targetValue = (int)(_progressBarMax * percent / 100.0);
            // The shared counter is reset here, because the tick handler advances it rather than
            // reading the bar.
            _progressValue = startValue;

            progressBar.Maximum = _progressBarMax;
            progressBar.Value = startValue;

            _progressTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(intervalMs) };
            _progressTimer.Tick += (s, e) =>
            {
                if (_progressValue < targetValue)
                {
                    _progressValue = Math.Min(_progressValue + rate, targetValue);
                    progressBar.Value = _progressValue;
                }
                else
                {
                    progressBar.Value = targetValue;
                    _progressTimer.Stop();
                    // Completes the awaited task on the tick after the target is reached. A start
                    // already at the target therefore finishes after one interval.
                    tcs.SetResult(true);
                }
            };
            _progressTimer.Start();

            await tcs.Task; // Wait for progress to finish
        }

        /// <summary>
        /// Fire-and-forget animation: it returns at once, and the bar simply stays at the target
        /// until another animation replaces the timer.
        /// </summary>
        private void StartSmoothProgress(ProgressBar progressBar, int startPercent, int targetPercent, int rate = 10, int interval = 100)
        {
            startPercent = Math.Max(0, Math.Min(100, startPercent));
            // Both ends are clamped to 0–100 before scaling to the 0–1000 bar range.
            targetPercent = Math.Max(0, Math.Min(100, targetPercent));

            int startValue = (int)(_progressBarMax * startPercent / 100.0);
            int targetValue = (int)(_progressBarMax * targetPercent / 100.0);
            _progressValue = startValue;

            progressBar.Maximum = _progressBarMax;
            progressBar.Value = startValue;

            _progressTimer?.Stop();

            _progressTimer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(interval) };

            _progressTimer.Tick += (s, e) =>
            {
                if (_progressValue < targetValue)
                {
                    _progressValue = Math.Min(_progressValue + rate, targetValue);
                    progressBar.Value = _progressValue;
                }
                else
                {
                    progressBar.Value = targetValue;
                    _progressTimer.Stop();
                }
            };

            _progressTimer.Start();
        }

        /// <summary>
        /// Executes the installation phase using the embedded payload actions.
        /// Handles uninstalling existing versions, option pre-actions, install, and option post-actions.
        /// Returns an exit code indicating success or failure.
        /// </summary>
        private async Task<int> PerformInstall(string logPath)
        {
            // Private vars for PerformInstall:
            int exitCode = -1;
            bool isInstalled = Product.IsInstalled;
            bool isSame = Product.SameMajMinRevVersion;
            // When the installed product has the same version, the core phase run is "uninstall";
            // otherwise it is "install".
            string phase = isSame ? "uninstall" : "install";

            // Local copies or references to main vars of the setup app.
            PayloadActions pa = App.PayloadActionsFromEmbedded.CloneDeep();
            // The same payload directory is passed as both directory arguments to the engine calls
            // below.
            string actionsBaseDir = App.InstallerPayloadDir;

            // Get option values from options page for use in actions
            System.Collections.Generic.Dictionary<string, string> optionValues = null;
            // Without an options page, the option map stays null and is passed on as null to every
            // action call.
            if (optionsPage != null)
            {
                optionValues = optionsPage.GetOptionValues();
                App.Logger?.WriteLine($"Option values collected: {optionValues.Count}");
                foreach (var kv in optionValues)
                {
                    App.Logger?.WriteLine($"  {kv.Key} = {kv.Value}");
                }
            }

            // 1. Uninstall: call UninstallExisting so the engine uses its PayloadActions and logging
            if (App.PayloadActionsFromEmbedded.type == "general" && Product.UpgradeAvailable)
            {
                // Runs only when the payload type is "general" and the product reports an upgrade.
                // Its exit code gates every later step, and the callback records each child
                // process id for Cancel.
                exitCode = await pa.UninstallExisting(
                    productVersionInstalled,
                    actionsBaseDir,
                    actionsBaseDir,
                    logPath,
                    App.SafeLog,
                    id => exeProcessId = id,
                    optionValues
                ).ConfigureAwait(false);
            }
            else if (exitCode == -1)
            {
                // When no removal ran, the run starts from success so that the later steps are
                // allowed to run.
                exitCode = App.INSTALLER_SUCCESS;
            }

            // 1.5 Prepare options categorization (we'll separate preActions from postActions)
            InstallerOption[] selectedOptions = null;
            InstallerOption[] preActionsOptions = null;
            InstallerOption[] postActionsOptions = null;

            // Categorize installer options into preActions / postActions
            if (phase == "install" && optionsPage != null)
            {
                // Options are only collected for the install phase, so an uninstall run executes
                // no option actions.
                selectedOptions = optionsPage.GetSelectedOptions();
                if (selectedOptions != null && selectedOptions.Length > 0)
                {
                    App.Logger?.WriteLine($"Total selected options: {selectedOptions.Length}");
                    foreach (var opt in selectedOptions)
                    {
                        App.Logger?.WriteLine($"Option '{opt.Name}' (Id: {opt.Id}) has ActionPhase: '{opt.ActionPhase ?? "(null)"}'");
                    }
                    // Partition using a single LINQ pass each
                    preActionsOptions = selectedOptions.Where(o => string.Equals(o.ActionPhase, "preActions", StringComparison.OrdinalIgnoreCase)).ToArray();
                    // Any phase other than "preActions", including a null phase, counts as a post
                    // action.
                    postActionsOptions = selectedOptions.Where(o => !string.Equals(o.ActionPhase, "preActions", StringComparison.OrdinalIgnoreCase)).ToArray();
                    App.Logger?.WriteLine($"Categorized as preActions: {preActionsOptions.Length}, postActions: {postActionsOptions.Length}");
                }
            }

            // 1.6 Run installer pre-actions options (checked options marked as preActions) - before core actions
            if (exitCode == App.INSTALLER_SUCCESS && preActionsOptions != null && preActionsOptions.Length > 0)
            {
                App.Logger?.WriteLine($"Executing {preActionsOptions.Length} preActions option(s)...");
                // Runs only if the removal succeeded or was skipped; a non-success code here skips
                // the core phase.
                exitCode = await App.ExecuteOptionsAsync(preActionsOptions, actionsBaseDir, logPath, optionValues, id => exeProcessId = id);
            }

            // 2. Install / Uninstall / Upgrade phase using payload actions
            if (exitCode == App.INSTALLER_SUCCESS)
            {
                // The core phase runs only while every earlier step has reported
                // INSTALLER_SUCCESS.
                exitCode = await pa.ExecutePhaseAsync(
                    phase,
                    actionsBaseDir,
                    actionsBaseDir,
                    logPath,
                    App.SafeLog,
                    id => exeProcessId = id,
                    null,
                    optionValues
                ).ConfigureAwait(false);
            }

            // 3. Run installer post-actions options (will run after core actions)
            if (exitCode == App.INSTALLER_SUCCESS && postActionsOptions != null && postActionsOptions.Length > 0)
            {
                App.Logger?.WriteLine($"Executing {postActionsOptions.Length} postActions option(s)...");
                // Post actions run only after a successful core phase. Their code becomes the
                // final result.
                exitCode = await App.ExecuteOptionsAsync(postActionsOptions, actionsBaseDir, logPath, optionValues, id => exeProcessId = id);
            }

            // Returns the code of the last step that ran, or INSTALLER_SUCCESS if no step ran
            // after the start.
            return exitCode;
        }
    }
}
