/*
 * Read-only description a dialog view binds to: title and body, two button labels with enabled
 * flags, and each button's command and parameter.
 */
using System.Windows.Input;

namespace MicaForEveryone.UI.ViewModels
{
    public interface IContentDialogViewModel
    {
        /// <summary>
        /// Typed as object so that any displayable content fits; App passes strings.
        /// </summary>
        object Title { get; }
        object Content { get; }
        object PrimaryButtonContent { get; }
        object SecondaryButtonContent { get; }
        bool IsPrimaryButtonEnabled { get; }
        bool IsSecondaryButtonEnabled { get; }
        ICommand PrimaryCommand { get; }
        ICommand SecondaryCommand { get; }
        object PrimaryCommandParameter { get; }
        object SecondaryCommandParameter { get; }
    }
}
