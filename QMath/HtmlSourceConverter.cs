/*
 * Value converter that wraps a bound value's text in an HtmlWebViewSource for display in a
 * WebView.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace QMath
{
    public class HtmlSourceConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var result = new HtmlWebViewSource();

            // A null value yields a source with no Html set, rather than null.
            if (value != null)
            {
                result.Html = value.ToString();
            }

            return result;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
