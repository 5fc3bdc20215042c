/*
 * Keeps one current Rule, persists it as indented JSON with enum names, and writes it onto every
 * window the window service reports. A change command builds a copy of the rule with one field
 * replaced, saves it, then applies it. Reload creates the file from the in-memory rule when it is
 * missing, reads it back and applies it unless the JSON is rejected. After each apply it raises a
 * change notification for all properties so that bindings re-read the rule values.
 */
using System;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading.Tasks;
using System.Windows.Input;

using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;

using MicaForEveryone.Core.Interfaces;
using MicaForEveryone.Core.Models;

namespace MicaForEveryone.Core.Ui.ViewModels
{
    public class TrayIconViewModel : ObservableObject, ITrayIconViewModel
    {
        /// <summary>
        /// Attribute ids passed to SetWindowAttribute, named after the DWM window attributes they
        /// select.
        /// </summary>
        private const int DWMWA_USE_IMMERSIVE_DARK_MODE = 20;
        private const int DWMWA_WINDOW_CORNER_PREFERENCE = 33;
        private const int DWMWA_SYSTEMBACKDROP_TYPE = 38;
        private const int DWMWA_MICA_EFFECT = 1029;

        /// <summary>
        /// The string enum converter reads and writes members by name, so an unknown name such as
        /// "Red" makes deserialization throw a JsonException.
        /// </summary>
        private static readonly JsonSerializerOptions JsonOptions = new() { WriteIndented = true, Converters = { new JsonStringEnumConverter() } };

        private readonly string _configFilePath;
        private readonly IWindowService _windowService;
        private readonly IViewService _viewService;
        /// <summary>
        /// Starts with every setting at Default, the first member of each enum, and this is what
        /// reload saves when no file exists.
        /// </summary>
        private Rule _rule = new(default, default, default);

        public TrayIconViewModel(string configFilePath, IWindowService windowService, IViewService viewService)
        {
            _configFilePath = configFilePath;
            _windowService = windowService;
            _viewService = viewService;

            // The with expression copies the rule with one field changed, so the other two
            // settings are kept, while Enum.Parse throws on any name that is not a member, since
            // it matches case-sensitively.
            ChangeTitlebarColorModeAsyncCommand = new AsyncRelayCommand<string>(name => ChangeAsync(_rule with { TitlebarColor = Enum.Parse<TitlebarColorMode>(name) }));
            ChangeBackdropTypeAsyncCommand = new AsyncRelayCommand<string>(name => ChangeAsync(_rule with { BackdropType = Enum.Parse<BackdropType>(name) }));
            ChangeCornerPreferenceAsyncCommand = new AsyncRelayCommand<string>(name => ChangeAsync(_rule with { CornerPreference = Enum.Parse<CornerPreference>(name) }));
            OpenSettingsCommand = new RelayCommand(viewService.ShowSettings);
            EditConfigCommand = new RelayCommand(() => viewService.OpenFile(configFilePath));
            ReloadConfigAsyncCommand = new AsyncRelayCommand(ReloadConfigAsync);
            ExitCommand = new RelayCommand(viewService.Exit);
        }

        /// <summary>
        /// Support flags compare the reported build number against fixed thresholds, and Apply
        /// re-checks them for each window.
        /// </summary>
        public bool IsImmersiveDarkModeSupported => _windowService.BuildNumber >= 19041;
        public bool IsMicaSupported => _windowService.BuildNumber >= 22000;
        public bool IsBackdropSupported => _windowService.BuildNumber >= 22523;
        public bool IsCornerPreferenceSupported => _windowService.BuildNumber >= 22000;

        public TitlebarColorMode TitlebarColor => _rule.TitlebarColor;
        public BackdropType BackdropType => _rule.BackdropType;
        public CornerPreference CornerPreference => _rule.CornerPreference;

        public ICommand ChangeTitlebarColorModeAsyncCommand { get; }
        public ICommand ChangeBackdropTypeAsyncCommand { get; }
        public ICommand ChangeCornerPreferenceAsyncCommand { get; }
        public ICommand OpenSettingsCommand { get; }
        public ICommand EditConfigCommand { get; }
        public ICommand ReloadConfigAsyncCommand { get; }
        public ICommand ExitCommand { get; }

        /// <summary>
        /// The field is set first so that SaveAsync serializes the new rule, and Apply runs only
        /// after the write finishes; if the write throws, _rule has already changed but no window
        /// is touched.
        /// </summary>
        private async Task ChangeAsync(Rule rule)
        {
            _rule = rule;
            await SaveAsync();
            Apply();
        }

        /// <summary>
        /// Overwrites the whole file with the current rule each time.
        /// </summary>
        private Task SaveAsync() =>
            File.WriteAllTextAsync(_configFilePath, JsonSerializer.Serialize(_rule, JsonOptions));

        private async Task ReloadConfigAsync()
        {
            // On a first launch this writes the default rule, so the read below always finds a
            // file.
            if (!File.Exists(_configFilePath))
                await SaveAsync();
            try
            {
                _rule = JsonSerializer.Deserialize<Rule>(await File.ReadAllTextAsync(_configFilePath), JsonOptions);
            }
            catch (JsonException exception)
            {
                _viewService.ShowError(exception.Message);
                return;
            }
            Apply();
        }

        private void Apply()
        {
            foreach (var window in _windowService.GetWindows())
            {
                // Default leaves the titlebar alone. Dark writes 1, Light writes 0, and System
                // writes 1 only when the host reports dark mode, because && binds tighter than ||;
                // for example, System on a dark host gives 20=1.
                if (IsImmersiveDarkModeSupported && TitlebarColor != TitlebarColorMode.Default)
                    _windowService.SetWindowAttribute(window, DWMWA_USE_IMMERSIVE_DARK_MODE,
                        TitlebarColor == TitlebarColorMode.Dark || TitlebarColor == TitlebarColorMode.System && _windowService.IsDarkMode ? 1 : 0);
                // From build 22523 the backdrop value is written directly, so Mica gives 38=2.
                // From 22000 up to that build only the Mica flag is written, 1 for Mica and 0 for
                // None, Acrylic or Tabbed, and Default writes nothing. Below 22000 no backdrop
                // attribute is written.
                if (IsBackdropSupported)
                    _windowService.SetWindowAttribute(window, DWMWA_SYSTEMBACKDROP_TYPE, (int)BackdropType);
                else if (IsMicaSupported && BackdropType != BackdropType.Default)
                    _windowService.SetWindowAttribute(window, DWMWA_MICA_EFFECT, BackdropType == BackdropType.Mica ? 1 : 0);
                // Unlike the titlebar, Default is still written here, as 0.
                if (IsCornerPreferenceSupported)
                    _windowService.SetWindowAttribute(window, DWMWA_WINDOW_CORNER_PREFERENCE, (int)CornerPreference);
            }
            // An empty property name signals that all properties may have changed, which covers
            // the three getters backed by _rule.
            OnPropertyChanged(string.Empty);
        }
    }
}
