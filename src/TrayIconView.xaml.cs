/*
 * Builds its XAML-defined layout when constructed and holds a view model that callers assign
 * afterwards.
 */
#nullable enable
using Windows.UI.Xaml.Controls;
using MicaForEveryone.Core.Ui.ViewModels;

namespace MicaForEveryone.UI
{
    public sealed partial class TrayIconView : UserControl
    {
        public TrayIconView()
        {
            // Loads the XAML markup, so named child elements exist only after this call.
            InitializeComponent();
        }

        public ITrayIconViewModel ViewModel { get; set; }
    }
}
