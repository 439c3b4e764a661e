// Stand-in for Telerik UI for WPF's grid (the product is not served): only the members this
// project calls, written from its callers.
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Telerik.Windows.Controls
{
    public class GridViewColumn : FrameworkContentElement
    {
        public object Header { get; set; }
        public string UniqueName { get; set; }
        public bool IsVisible { get; set; } = true;
        public bool IsReadOnly { get; set; }
        public int DisplayIndex { get; set; }
        public TextAlignment HeaderTextAlignment { get; set; }
    }

    public class GridViewBoundColumnBase : GridViewColumn { }
    public class GridViewDataColumn : GridViewBoundColumnBase { }
    public class GridViewComboBoxColumn : GridViewBoundColumnBase { }
    public class GridViewCheckBoxColumn : GridViewBoundColumnBase { }

    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        public GridViewColumn this[string uniqueName] => this.FirstOrDefault(c => c.UniqueName == uniqueName);
    }

    public class RadGridView : ItemsControl
    {
        public GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();
    }
}

namespace Telerik.Windows.Controls.GridView
{
    public class GridViewCell : ContentControl
    {
        public object Value { get; set; }
    }
}
