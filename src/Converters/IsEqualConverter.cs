/*
 * Compares the bound value's string form with the converter parameter, so a BackdropType of Mica
 * matches "Mica"; conversion back is unsupported.
 */
using System;

using Windows.UI.Xaml.Data;

namespace MicaForEveryone.UI.Converters
{
    public sealed class IsEqualConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language) =>
            value?.ToString() == parameter as string;

        public object ConvertBack(object value, Type targetType, object parameter, string language) =>
            throw new NotSupportedException();
    }
}
