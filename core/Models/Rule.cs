/*
 * Holds the three appearance choices as enums and bundles them into one Rule that is saved and
 * applied as a unit.
 */
namespace MicaForEveryone.Core.Models
{
    public enum TitlebarColorMode { Default, System, Light, Dark }

    /// <summary>
    /// Member order matters because Apply sends the enum cast to int, so Mica is written as 2.
    /// </summary>
    public enum BackdropType { Default, None, Mica, Acrylic, Tabbed }

    public enum CornerPreference { Default, Square, Rounded, RoundedSmall }

    public record Rule(TitlebarColorMode TitlebarColor, BackdropType BackdropType, CornerPreference CornerPreference);
}
