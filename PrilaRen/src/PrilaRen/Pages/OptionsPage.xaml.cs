/*
 * Builds the installer's options step from the configuration's option list and lets the user tick
 * checkboxes or pick folders before installing. Each configured option becomes an observable
 * OptionItem shown in a list; folder items get a browse command, and their default value has
 * ${...} tokens expanded to special folders or environment variables. Pressing Install checks
 * every folder path and raises NextRequested only if all pass. Afterwards the progress step reads
 * the user's choices back in two shapes: GetSelectedOptions returns the checked or filled options
 * with their actions, and GetOptionValues returns an Id-to-string map for substitution.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System.Windows.Input;
using System.Windows.Data;  // IValueConverter
using System.Globalization; // CultureInfo

using PrilaRen;
using PrilaRen.Localization;
using System.IO;

namespace PrilaRen.Pages
{
    /// <summary>
    /// Interaction logic for OptionsPage.xaml
    /// </summary>
    public partial class OptionsPage : UserControl
    {
        /// <summary>
        /// Created once in the constructor; this page's XAML content is moved into it, so the shell
        /// carries the visible page together with its Install and Cancel buttons.
        /// </summary>
        public WizardPageBase WizardShell { get; } = null;

        /// <summary>
        /// Raised by the Install button, and only after every folder option has passed validation.
        /// </summary>
        public event EventHandler? NextRequested;
        public ObservableCollection<OptionItem> OptionItems { get; set; }

        public OptionsPage(InstallerMetadataConfig config)
        {
		    // Must run first, because Content and OptionsListView are only populated once the XAML
		    // is loaded.
		    InitializeComponent();

            var uiConfig = UIConfig.Load();

            WizardShell = new WizardPageBase();
            WizardShell.SetSideImage(uiConfig);
            WizardShell.NextButtonVisibility = Visibility.Visible;
            WizardShell.OptionsButtonVisibility = Visibility.Collapsed;
            WizardShell.CancelButtonVisibility = Visibility.Visible;
            WizardShell.CloseButtonVisibility = Visibility.Collapsed;

            WizardShell.SetText("NextButton", LocalizationManager.Get("Install") ?? "");
            WizardShell.SetText("CancelButton", LocalizationManager.Get("Cancel") ?? "");

            // Moves the XAML content tree into the shell, so the page's own controls are shown
            // inside the shell layout.
            WizardShell.PageContent = this.Content as UIElement;

            WizardShell.NextButton.Click += NextButton_Click;
            WizardShell.CancelButton.Click += CancelButton_Click;

            OptionItems = new ObservableCollection<OptionItem>();
            // A null config or a null Options list leaves the list empty. An option with no Type
            // is treated as a checkbox, and a missing default value becomes an empty string before
            // expansion.
            if (config?.Options != null)
            {
                foreach (var option in config.Options)
                {
                    var item = new OptionItem
                    {
                        Id = option.Id,
                        Name = option.Name,
                        Type = option.Type ?? "Checkbox",
                        IsChecked = option.DefaultChecked,
                        Value = ResolveDefaultValue(option.DefaultValue ?? string.Empty),
                        ActionPhase = option.ActionPhase,
                        Actions = option.Actions
                    };
                    // The lambda captures this particular item, so each row's Browse button fills
                    // in its own Value and not the last item's.
                    item.BrowseCommand = new RelayCommand(() => BrowseFolder(item));
                    OptionItems.Add(item);
                }
            }

            // Binding to the ObservableCollection lets later property changes on each item update
            // its row through INotifyPropertyChanged.
            OptionsListView.ItemsSource = OptionItems;
        }

        // Resolve ${ProgramFiles} and similar variables in a string
        private string ResolveDefaultValue(string defaultValue)
        {
            // Null or empty input is returned as it is, with no regex work.
            if (string.IsNullOrEmpty(defaultValue))
                return defaultValue;

            // Replace any ${Variable} tokens with environment/special folder values
            string result = System.Text.RegularExpressions.Regex.Replace(defaultValue, @"\$\{([^}]+)\}", match =>
            {
                // Group 1 holds the text between "${" and "}". The pattern needs at least one
                // character that is not "}", so "${}" never matches and stays in the output
                // literally.
                string varName = match.Groups[1].Value.Trim();

                // Support optional prefix like env:ProgramFiles
                if (varName.StartsWith("env:", StringComparison.OrdinalIgnoreCase))
                {
                    // Drops the four-character "env:" prefix, so "${env: TEMP }" looks up "TEMP".
                    varName = varName.Substring(4).Trim();
                }

                // Resolve known special folders
                if (string.Equals(varName, "ProgramFiles", StringComparison.OrdinalIgnoreCase))
                    return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
                if (string.Equals(varName, "ProgramFilesX86", StringComparison.OrdinalIgnoreCase))
                    return Environment.GetFolderPath(Environment.SpecialFolder.ProgramFilesX86);
                // Each of these branches accepts two alias names for the same special folder,
                // compared without regard to case.
                if (string.Equals(varName, "AppData", StringComparison.OrdinalIgnoreCase) || string.Equals(varName, "ApplicationData", StringComparison.OrdinalIgnoreCase))
                    return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData);
                if (string.Equals(varName, "LocalAppData", StringComparison.OrdinalIgnoreCase) || string.Equals(varName, "AppDataLocal", StringComparison.OrdinalIgnoreCase))
                    return Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData);
                if (string.Equals(varName, "CommonApplicationData", StringComparison.OrdinalIgnoreCase) || string.Equals(varName, "ProgramData", StringComparison.OrdinalIgnoreCase))
                    return Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData);

                // Fallback to process environment variables
                return Environment.GetEnvironmentVariable(varName) ?? match.Value;
            }, System.Text.RegularExpressions.RegexOptions.IgnoreCase);

            // Example: "${ProgramFiles}\App" becomes the Program Files folder path followed by
            // "\App". A name that matches no special folder and no environment variable, such as
            // "${Foo}", is left as the original token text.
            return result;
        }

        // Event handler for Browse button click
        private void BrowseFolder(OptionItem item)
        {
            // The Windows Forms dialog is disposed when the using block ends.
            using (var folderDialog = new System.Windows.Forms.FolderBrowserDialog())
            {
                folderDialog.Description = $"Select folder for {item.Name}";
                // An empty Value starts the dialog in Program Files; otherwise it starts at the
                // current path.
                folderDialog.SelectedPath = string.IsNullOrEmpty(item.Value) ? Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles) : item.Value;
                folderDialog.ShowNewFolderButton = true;

                if (folderDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // Cancelling leaves Value untouched. Setting it raises PropertyChanged, which
                    // updates the bound text in the row.
                    item.Value = folderDialog.SelectedPath;
                }
            }
        }

        private void NextButton_Click(object sender, RoutedEventArgs e)
        {
            // Validate FolderBrowse options before proceeding
            if (!ValidateFolderBrowseOptions())
            {
                // No event is raised here; the message box has already told the user which option
                // failed.
                return; // Validation failed, stay on the page
            }
            
            NextRequested?.Invoke(this, EventArgs.Empty);
        }

        private bool ValidateFolderBrowseOptions()
        {
            // Matches the type string exactly and with case, so only items typed "FolderBrowse"
            // are checked; checkbox items are never validated.
            var folderBrowseOptions = OptionItems.Where(opt => opt.Type == "FolderBrowse");

            foreach (var option in folderBrowseOptions)
            {
                // Checks run in a fixed order: empty, then format, then absolute. The first
                // failing option shows one message and stops the loop, so the user sees one
                // problem at a time.
                var pathValue = option.Value?.Trim();

                // Check if path is empty
                if (string.IsNullOrWhiteSpace(pathValue))
                {
                    CustomMessageBox.Show(
                        $"Please specify a valid path for '{option.Name}'.",
                        "Invalid Path",
                        CustomMessageBoxButton.OK,
                        PrilaRen.MainWindow.Instance);
                    return false;
                }

                // Validate path format
                if (!IsValidPathFormat(pathValue))
                {
                    CustomMessageBox.Show(
                        $"The path for '{option.Name}' contains invalid characters or is not a valid format.\n\nPath: {pathValue}",
                        "Invalid Path Format",
                        CustomMessageBoxButton.OK,
                        PrilaRen.MainWindow.Instance);
                    return false;
                }

                // Ensure path is absolute
                if (!System.IO.Path.IsPathRooted(pathValue))
                {
                    CustomMessageBox.Show(
                        $"The path for '{option.Name}' must be an absolute path (e.g., C:\\Program Files\\MyApp).\n\nPath: {pathValue}",
                        "Invalid Path Format",
                        CustomMessageBoxButton.OK,
                        PrilaRen.MainWindow.Instance);
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns false instead of throwing for any bad input. It relies on both the
        /// invalid-character scan and whether GetFullPath accepts the string.
        /// </summary>
        private bool IsValidPathFormat(string path)
        {
            if (string.IsNullOrWhiteSpace(path))
                return false;

            try
            {
                // Check for invalid characters
                var invalidChars = System.IO.Path.GetInvalidPathChars();
                // Any character from GetInvalidPathChars rejects the path before GetFullPath runs.
                if (path.IndexOfAny(invalidChars) >= 0)
                    return false;

                // Try to get the full path (this will throw if path is malformed)
                var testPath = System.IO.Path.GetFullPath(path);

                // Check for minimum valid path (drive letter + colon + at least one char)
                if (path.Length < 3)
                    return false;

                // Reached only when no invalid character was found, GetFullPath did not throw, and
                // the length is at least 3. For example, "C:\" passes, while "C:" fails on length.
                return true;
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (System.Security.SecurityException)
            {
                return false;
            }
            catch (NotSupportedException)
            {
                return false;
            }
            catch (PathTooLongException)
            {
                return false;
            }
            catch
            {
                // The final catch-all turns any other exception into false as well, so callers
                // only ever get a boolean.
                return false;
            }
        }

        /// <summary>
        /// Choosing Yes shuts the application down with the user-cancel exit code; choosing No
        /// leaves the page as it is.
        /// </summary>
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            var result = CustomMessageBox.Show(
                LocalizationManager.Get("CancelConfirmMessage"), 
                LocalizationManager.Get("CancelConfirmTitle"), 
                CustomMessageBoxButton.YesNo, 
                PrilaRen.MainWindow.Instance);
            
            if (result)
                Application.Current.Shutdown(App.INSTALLER_USER_CANCEL);
        }

        // Method to get selected options array
        public InstallerOption[] GetSelectedOptions()
        {
            // Get all options that are checked (for checkboxes) or have a value (for FolderBrowse)
            return OptionItems
                .Where(item => item.Type == "Checkbox" ? item.IsChecked : !string.IsNullOrEmpty(item.Value))
                .Select(item => new InstallerOption
                {
                    Id = item.Id,
                    Name = item.Name,
                    Type = item.Type,
                    DefaultChecked = item.IsChecked,
                    DefaultValue = item.Value,
                    ActionPhase = item.ActionPhase,
                    Actions = item.Actions
                })
                .ToArray();
        }

        // Get option values as a dictionary (for custom actions that need $(option.Id) substitution)
        public Dictionary<string, string> GetOptionValues()
        {
            // Keys ignore case. Because the indexer assigns, a later item whose Id repeats an
            // earlier one (in any casing) overwrites the earlier value.
            var optionValues = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            
            foreach (var item in OptionItems)
            {
                // For checkboxes: true/false as string
                if (item.Type == "Checkbox")
                {
                    // bool.ToString gives "True" or "False", which is lowered to "true" or "false"
                    // for substitution.
                    optionValues[item.Id] = item.IsChecked.ToString().ToLower();
                }
                // For FolderBrowse: the folder path
                else if (item.Type == "FolderBrowse")
                {
                    // Items of any other type are left out of the map entirely.
                    optionValues[item.Id] = item.Value ?? string.Empty;
                }
            }
            
            return optionValues;
        }
    }

    // Class representing each option
    // Supports "Checkbox" (checkbox) and "FolderBrowse" (folder selector with browse button)
    public class OptionItem : INotifyPropertyChanged
    {
        public string Id { get; set; }
        public string Name { get; set; }
        /// <summary>
        /// Only "Checkbox" and "FolderBrowse" get specific handling on the page. Any other value
        /// appears in GetSelectedOptions only when Value is non-empty, and never appears in
        /// GetOptionValues.
        /// </summary>
        public string Type { get; set; } = "Checkbox";  // "Checkbox" or "FolderBrowse"
        private bool _isChecked;
        public bool IsChecked
        {
            get => _isChecked;
            set
            {
                // Raises PropertyChanged only on a real change, so assigning the same value does
                // not re-notify the bindings.
                if (_isChecked != value)
                {
                    _isChecked = value;
                    OnPropertyChanged(nameof(IsChecked));
                }
            }
        }
        private string? _value;  // For FolderBrowse options: stores the folder path
        public string? Value
        {
            get => _value;
            set
            {
                // Uses string equality, so assigning an equal path, or null over null, raises no
                // notification.
                if (_value != value)
                {
                    _value = value;
                    OnPropertyChanged(nameof(Value));
                }
            }
        }
        public string ActionPhase { get; set; }  // "PreActions" (runs before install) or "PostActions" (runs after)
        public PayloadActionItem[] Actions { get; set; }  // The actions to execute for this option if checked
        
        // Command for the Browse button (for FolderBrowse type)
        public RelayCommand BrowseCommand { get; set; }

        public event PropertyChangedEventHandler? PropertyChanged;
        protected virtual void OnPropertyChanged(string propertyName)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }

    // Simple RelayCommand implementation for option items
    public class RelayCommand : System.Windows.Input.ICommand
    {
        private readonly Action _execute;
        private readonly Func<bool> _canExecute;

        public RelayCommand(Action execute, Func<bool> canExecute = null)
        {
            // An execute action is required. Without a canExecute function the command is always
            // executable.
            _execute = execute ?? throw new ArgumentNullException(nameof(execute));
            _canExecute = canExecute;
        }

        public event EventHandler CanExecuteChanged
        {
            // Hooks into CommandManager.RequerySuggested, so WPF re-checks CanExecute on its own
            // input events rather than when this class tells it to.
            add => CommandManager.RequerySuggested += value;
            remove => CommandManager.RequerySuggested -= value;
        }

        public bool CanExecute(object parameter) => _canExecute?.Invoke() ?? true;

        /// <summary>
        /// The command parameter is ignored; the action already knows its target item.
        /// </summary>
        public void Execute(object parameter) => _execute();
    }

    // Value converter to show/hide controls based on option type
    public class OptionTypeToVisibilityConverter : IValueConverter
    {
        /// <summary>
        /// The binding's ConverterParameter names the type a control is shown for. A match ignoring
        /// case gives Visible; a mismatch, a missing type or a missing parameter gives Collapsed.
        /// </summary>
        public object Convert(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            var type = value as string;
            var visibleFor = parameter as string;
            if (string.IsNullOrEmpty(type) || string.IsNullOrEmpty(visibleFor))
                return Visibility.Collapsed;
            return string.Equals(type, visibleFor, StringComparison.OrdinalIgnoreCase) ? Visibility.Visible : Visibility.Collapsed;
        }

        public object ConvertBack(object value, System.Type targetType, object parameter, CultureInfo culture)
        {
            // One-way only; a two-way binding through this converter throws.
            throw new NotSupportedException();
        }
    }

}
