/*
 * Runs the UWP app and acts as both window service and view service for the single
 * TrayIconViewModel created at launch. Windows are the main window handles of running processes,
 * and attributes are written through DwmSetWindowAttribute. Dialogs are ContentDialogs whose
 * content is bound to a ContentDialogViewModel. Launch shows the tray view, activates the window,
 * then starts a config reload.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Windows.Input;

using Windows.ApplicationModel.Activation;
using Windows.Storage;
using Windows.System;
using Windows.UI.Xaml;
using Windows.UI.Xaml.Controls;

using CommunityToolkit.Mvvm.Input;

using MicaForEveryone.Core.Interfaces;
using MicaForEveryone.Core.Ui.ViewModels;
using MicaForEveryone.UI.ViewModels;

namespace MicaForEveryone.UI
{
    public sealed partial class App : Application, IViewService, IWindowService
    {
        private TrayIconViewModel _viewModel;

        public App()
        {
            InitializeComponent();
        }

        protected override void OnLaunched(LaunchActivatedEventArgs args)
        {
            // The config lives in the app's local data folder, and passing this twice makes App
            // serve both interfaces.
            _viewModel = new TrayIconViewModel(Path.Combine(ApplicationData.Current.LocalFolder.Path, "config.json"), this, this);
            Window.Current.Content = new TrayIconView { ViewModel = _viewModel };
            Window.Current.Activate();
            // Execute starts the async reload and returns without awaiting it.
            _viewModel.ReloadConfigAsyncCommand.Execute(null);
        }

        public int BuildNumber => Environment.OSVersion.Version.Build;

        /// <summary>
        /// Based on the application's RequestedTheme.
        /// </summary>
        public bool IsDarkMode => RequestedTheme == ApplicationTheme.Dark;

        /// <summary>
        /// Processes without a main window report IntPtr.Zero and are filtered out, and the query
        /// runs again each time the sequence is enumerated.
        /// </summary>
        public IEnumerable<IntPtr> GetWindows() =>
            Process.GetProcesses().Select(process => process.MainWindowHandle).Where(window => window != IntPtr.Zero);

        /// <summary>
        /// The value is passed by reference as a 4-byte int, and the returned HRESULT is discarded.
        /// </summary>
        public void SetWindowAttribute(IntPtr window, int attribute, int value) =>
            DwmSetWindowAttribute(window, attribute, ref value, sizeof(int));

        [DllImport("dwmapi.dll")]
        private static extern int DwmSetWindowAttribute(IntPtr window, int attribute, ref int value, int size);

        public void ShowSettings() =>
            ShowDialog("Settings",
                $"Titlebar color: {_viewModel.TitlebarColor}\nBackdrop: {_viewModel.BackdropType}\nCorner preference: {_viewModel.CornerPreference}",
                "Edit config...", _viewModel.EditConfigCommand, "Close");

        public void ShowError(string message) => ShowDialog("Error", message, "Close", null, null);

        /// <summary>
        /// Because this is async void, callers continue without waiting for the dialog. Without a
        /// primary command the primary button just hides the dialog, and the secondary button is
        /// enabled only when it has a label.
        /// </summary>
        private async void ShowDialog(string title, string content, string primary, ICommand primaryCommand, string secondary)
        {
            var dialog = new ContentDialog();
            var close = new RelayCommand(dialog.Hide);
            dialog.Content = new ContentDialogView
            {
                ViewModel = new ContentDialogViewModel(title, content, primary, secondary,
                    true, secondary != null, primaryCommand ?? close, close, null, null),
            };
            await dialog.ShowAsync();
        }

        /// <summary>
        /// Because this is async void, failures in finding or launching the file never reach the
        /// caller.
        /// </summary>
        public async void OpenFile(string path) =>
            await Launcher.LaunchFileAsync(await StorageFile.GetFileFromPathAsync(path));

        /// <summary>
        /// Implemented explicitly so that it forwards to the Exit method that Application already
        /// has.
        /// </summary>
        void IViewService.Exit() => Current.Exit();
    }
}
