/*
 * Describes what the tray UI binds to: support flags derived from the OS build, the current rule's
 * three values, and the commands that change, edit, reload or exit. Change notifications let bound
 * menus refresh after the rule is applied.
 */
using System.ComponentModel;
using System.Windows.Input;

using MicaForEveryone.Core.Models;

namespace MicaForEveryone.Core.Ui.ViewModels
{
    public interface ITrayIconViewModel : INotifyPropertyChanged
    {
        bool IsImmersiveDarkModeSupported { get; }
        bool IsMicaSupported { get; }
        bool IsBackdropSupported { get; }
        bool IsCornerPreferenceSupported { get; }

        TitlebarColorMode TitlebarColor { get; }
        BackdropType BackdropType { get; }
        CornerPreference CornerPreference { get; }

        /// <summary>
        /// Each change command takes an enum member name as its string parameter, for example
        /// "Mica".
        /// </summary>
        ICommand ChangeTitlebarColorModeAsyncCommand { get; }
        ICommand ChangeBackdropTypeAsyncCommand { get; }
        ICommand ChangeCornerPreferenceAsyncCommand { get; }
        ICommand OpenSettingsCommand { get; }
        ICommand EditConfigCommand { get; }
        ICommand ReloadConfigAsyncCommand { get; }
        ICommand ExitCommand { get; }
    }
}
