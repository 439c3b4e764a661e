/*
 * Lets a binding test a value's runtime type: null stays null, no parameter returns the Type, and
 * otherwise the result is a bool.
 */
using System;
using System.Windows.Data;

namespace VALRELIO.Gui
{
    public class TypeOfConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            if (value == null)
                return null;

            if (parameter == null)
                return value.GetType();

            // Matches the exact type only, so a subclass or a non-Type parameter gives false.
            return value.GetType() == parameter as Type;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
