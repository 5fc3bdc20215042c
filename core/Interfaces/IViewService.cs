/*
 * Lets the view model ask its host to show dialogs, open a file or exit.
 */
namespace MicaForEveryone.Core.Interfaces
{
    public interface IViewService
    {
        void ShowSettings();
        void ShowError(string message);
        void OpenFile(string path);
        void Exit();
    }
}
