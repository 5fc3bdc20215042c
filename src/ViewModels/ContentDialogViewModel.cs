/*
 * Immutable dialog description whose positional properties implement IContentDialogViewModel,
 * filled by App with strings and commands.
 */
using System.Windows.Input;

namespace MicaForEveryone.UI.ViewModels
{
    public record ContentDialogViewModel(
        object Title, object Content, object PrimaryButtonContent, object SecondaryButtonContent,
        bool IsPrimaryButtonEnabled, bool IsSecondaryButtonEnabled, ICommand PrimaryCommand, ICommand SecondaryCommand,
        object PrimaryCommandParameter, object SecondaryCommandParameter) : IContentDialogViewModel;
}
