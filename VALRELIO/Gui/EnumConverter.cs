/*
 * Turns an enum value into its description for one-way binding: ConverterParameter must be the
 * enum Type, and ConvertBack always throws.
 */
using System;
using System.Windows;
using System.Windows.Data;
using VALRELIO.Common;

namespace VALRELIO.Gui
{
	public class EnumConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// The value is parsed by its ToString text, so a null value throws here.
			return ((Enum)Enum.Parse((Type)parameter, value.ToString())).GetDescription();
		}

		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotImplementedException();
		}
	}
}
