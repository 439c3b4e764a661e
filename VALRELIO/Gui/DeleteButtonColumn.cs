using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using GridViewColumn = Telerik.Windows.Controls.GridViewColumn;

namespace VALRELIO.Gui
{
    /// <summary>
    /// Shows a delete button in every row. The button runs the grid's delete command for its row's
    /// item, so the grid raises Deleting, whose handler asks and deletes.
    /// </summary>
    public class DeleteButtonColumn : GridViewColumn
    {
        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            return new Button { Content = "Löschen", Command = RadGridView.DeleteCommand, CommandParameter = dataItem };
        }
    }
}
