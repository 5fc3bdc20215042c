/*
 * Code-behind for a XAML user control that loads its markup and holds a settable view model.
 */
using Windows.UI.Xaml.Controls;

using MicaForEveryone.UI.ViewModels;

namespace MicaForEveryone.UI
{
    public sealed partial class ContentDialogView : UserControl
    {
        public ContentDialogView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Plain auto-property, so assigning it raises no change notification.
        /// </summary>
        public IContentDialogViewModel ViewModel { get; set; }
    }
}
