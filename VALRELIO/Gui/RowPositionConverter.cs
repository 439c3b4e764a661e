using System;
using System.Windows.Data;

namespace VALRELIO.Gui
{
    /// <summary>
    /// Turns a grid row's AlternationIndex into its running number: with an AlternationCount above
    /// the number of rows, the index is the row's position among the rows shown, 0 for the first,
    /// and it follows sorting, filtering, inserts and deletes.
    /// </summary>
    public class RowPositionConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            return ((int)value + 1).ToString();
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // One-way only: the running number is never written back.
            throw new NotImplementedException();
        }
    }
}
