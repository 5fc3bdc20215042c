/*
 * Maps a bound value to Visibility: only a boxed true gives Visible, while false, null or any
 * non-bool value gives Collapsed, and conversion back throws.
 */
using System;

using Windows.UI.Xaml;
using Windows.UI.Xaml.Data;

namespace MicaForEveryone.UI.Converters
{
    public sealed class VisibleIfTrue : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, string language) =>
            value is true ? Visibility.Visible : Visibility.Collapsed;

        public object ConvertBack(object value, Type targetType, object parameter, string language) =>
            throw new NotSupportedException();
    }
}
