namespace MicaForEveryone.UI
{
    public sealed partial class TrayIconView
    {
    }
}
