// Stand-in for Telerik UI for WPF's grid (the product is not served): only the members this
// project calls, written from its callers. The grid is a WPF DataGrid that shows its ItemsSource
// through its own columns, sorted by SortDescriptors; Items holds the rows that pass
// FilterDescriptors. Bound columns are edited in place: CellValidating may refuse a cell's new
// value, and RowEditEnded reports a committed row. With ShowColumnFooters set, a column's
// AggregateFunctions are evaluated over the rows shown, and their results are written under the
// header text (the stand-in has no footer row).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Data;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// A column whose UniqueName is the property path of its value; without a Binding of its own it
    /// shows that path. Each cell's content sits in a GridViewCell. Only bound columns are edited.
    /// </summary>
    public class GridViewColumn : DataGridTextColumn
    {
        private string uniqueName;

        public GridViewColumn()
        {
            IsReadOnly = !(this is GridViewBoundColumnBase);
        }

        public string UniqueName
        {
            get { return uniqueName; }
            set
            {
                uniqueName = value;
                if (Binding == null)
                    Binding = new Binding(value);
            }
        }

        public bool IsVisible
        {
            get { return Visibility == Visibility.Visible; }
            set { Visibility = value ? Visibility.Visible : Visibility.Collapsed; }
        }

        public TextAlignment HeaderTextAlignment { get; set; }

        public Collection<AggregateFunction> AggregateFunctions { get; } = new Collection<AggregateFunction>();

        private static readonly DependencyProperty AggregateResultsProperty =
            DependencyProperty.Register("AggregateResults", typeof(string), typeof(GridViewColumn));

        /// <summary>Writes each aggregate function's result over the rows under the header text; the Header itself stays.</summary>
        internal void ShowAggregateResults(IEnumerable rows)
        {
            if (HeaderTemplate == null)
            {
                var panel = new FrameworkElementFactory(typeof(StackPanel));
                var header = new FrameworkElementFactory(typeof(TextBlock));
                header.SetBinding(TextBlock.TextProperty, new Binding());
                var results = new FrameworkElementFactory(typeof(TextBlock));
                results.SetBinding(TextBlock.TextProperty, new Binding { Source = this, Path = new PropertyPath(AggregateResultsProperty) });
                panel.AppendChild(header);
                panel.AppendChild(results);
                HeaderTemplate = new DataTemplate { VisualTree = panel };
            }
            SetValue(AggregateResultsProperty, string.Join(Environment.NewLine, AggregateFunctions.Select(function => function.Evaluate(rows))));
        }

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var gridViewCell = new GridViewCell { Column = this, Content = base.GenerateElement(cell, dataItem) };
            gridViewCell.Loaded += (sender, e) => (DataGridOwner as RadGridView)?.RaiseCellLoaded(gridViewCell);
            return gridViewCell;
        }
    }

    /// <summary>
    /// A column whose cells are edited in place: the editor's value is bound to the UniqueName
    /// property and written back only when the grid's CellValidating lets it pass.
    /// </summary>
    public class GridViewBoundColumnBase : GridViewColumn
    {
        protected virtual DependencyProperty EditorValueProperty => TextBox.TextProperty;

        protected virtual FrameworkElement CreateEditor(object dataItem) => new TextBox();

        protected override FrameworkElement GenerateEditingElement(DataGridCell cell, object dataItem)
        {
            var editor = CreateEditor(dataItem);
            editor.SetBinding(EditorValueProperty, new Binding(UniqueName) { UpdateSourceTrigger = UpdateSourceTrigger.Explicit });
            return editor;
        }

        protected override object PrepareCellForEdit(FrameworkElement editingElement, RoutedEventArgs editingEventArgs)
        {
            editingElement.Focus();
            return base.PrepareCellForEdit(editingElement, editingEventArgs);
        }

        /// <summary>A refused value is shown to the user with its ErrorMessage, and the old value stays.</summary>
        protected override bool CommitCellEdit(FrameworkElement editingElement)
        {
            var item = editingElement.DataContext;
            var args = new GridViewCellValidatingEventArgs
            {
                Cell = new GridViewCell { Column = this, DataContext = item },
                Row = DataGridRow.GetRowContainingElement(editingElement),
                OldValue = item.GetType().GetProperty(UniqueName).GetValue(item, null),
                NewValue = editingElement.GetValue(EditorValueProperty),
            };
            (DataGridOwner as RadGridView)?.RaiseCellValidating(args);
            if (!args.IsValid)
            {
                MessageBox.Show(args.ErrorMessage);
                return true;
            }
            editingElement.GetBindingExpression(EditorValueProperty).UpdateSource();
            return !Validation.GetHasError(editingElement);
        }
    }

    public class GridViewDataColumn : GridViewBoundColumnBase { }

    /// <summary>Edited by choosing one of the values of the property's enum, each shown through the column's Binding converter.</summary>
    public class GridViewComboBoxColumn : GridViewBoundColumnBase
    {
        protected override DependencyProperty EditorValueProperty => Selector.SelectedItemProperty;

        protected override FrameworkElement CreateEditor(object dataItem)
        {
            var binding = (Binding)Binding;
            var text = new FrameworkElementFactory(typeof(TextBlock));
            text.SetBinding(TextBlock.TextProperty, new Binding { Converter = binding.Converter, ConverterParameter = binding.ConverterParameter });
            return new ComboBox
            {
                ItemsSource = Enum.GetValues(dataItem.GetType().GetProperty(UniqueName).PropertyType),
                ItemTemplate = new DataTemplate { VisualTree = text },
            };
        }
    }

    /// <summary>Shows its value as a check box, which can be changed in edit mode.</summary>
    public class GridViewCheckBoxColumn : GridViewBoundColumnBase
    {
        protected override DependencyProperty EditorValueProperty => ToggleButton.IsCheckedProperty;

        protected override FrameworkElement CreateEditor(object dataItem) => new CheckBox();

        protected override FrameworkElement GenerateElement(DataGridCell cell, object dataItem)
        {
            var gridViewCell = (GridViewCell)base.GenerateElement(cell, dataItem);
            var checkBox = new CheckBox { IsHitTestVisible = false, Focusable = false };
            checkBox.SetBinding(ToggleButton.IsCheckedProperty, new Binding(UniqueName) { Mode = BindingMode.OneWay });
            gridViewCell.Content = checkBox;
            return gridViewCell;
        }
    }

    public class GridViewColumnCollection : ObservableCollection<GridViewColumn>
    {
        public GridViewColumn this[string uniqueName] => this.FirstOrDefault(c => c.UniqueName == uniqueName);
    }

    /// <summary>The rows that pass the grid's filter, and the count of all rows of its source.</summary>
    public class DataItemCollection : IEnumerable
    {
        private readonly RadGridView grid;

        internal DataItemCollection(RadGridView grid)
        {
            this.grid = grid;
        }

        private ItemCollection View => ((ItemsControl)grid).Items;

        public int Count => View.Count;

        public int TotalItemCount => grid.ItemsSource?.Cast<object>().Count() ?? 0;

        public object this[int index] => View[index];

        public int IndexOf(object item) => View.IndexOf(item);

        public IEnumerator GetEnumerator() => ((IEnumerable)View).GetEnumerator();
    }

    [System.Windows.Markup.ContentProperty("Columns")]
    public class RadGridView : DataGrid
    {
        static RadGridView()
        {
            // The delete command (also the Delete key) asks the grid's owner through Deleting;
            // the handlers remove the rows themselves.
            CommandManager.RegisterClassCommandBinding(typeof(RadGridView), new CommandBinding(DeleteCommand,
                (sender, e) => ((RadGridView)sender).RaiseDeleting(e.Parameter),
                (sender, e) => e.CanExecute = e.Parameter != null || ((RadGridView)sender).SelectedItems.Count > 0));
        }

        public RadGridView()
        {
            AutoGenerateColumns = false;
            CanUserAddRows = false;
            Items = new DataItemCollection(this);
            Columns.CollectionChanged += (sender, e) =>
            {
                base.Columns.Clear();
                foreach (var column in Columns)
                    base.Columns.Add(column);
            };
            FilterDescriptors.CollectionChanged += (sender, e) =>
                base.Items.Filter = FilterDescriptors.Count == 0 ? null : new Predicate<object>(PassesFilters);
            SortDescriptors.CollectionChanged += (sender, e) => ApplySortDescriptors();
        }

        public new GridViewColumnCollection Columns { get; } = new GridViewColumnCollection();

        public new DataItemCollection Items { get; }

        public ObservableCollection<SortDescriptorBase> SortDescriptors { get; } = new ObservableCollection<SortDescriptorBase>();

        public ObservableCollection<FilterDescriptor> FilterDescriptors { get; } = new ObservableCollection<FilterDescriptor>();

        public bool ShowColumnFooters { get; set; }

        public new GridViewCell CurrentCell => base.CurrentCell.Column?.GetCellContent(base.CurrentCell.Item) as GridViewCell;

        public event EventHandler<GridViewRowEditEndedEventArgs> RowEditEnded;
        public event EventHandler<GridViewDeletingEventArgs> Deleting;
        public event EventHandler<GridViewCellValidatingEventArgs> CellValidating;
        public event EventHandler<CellEventArgs> CellLoaded;
        public new event EventHandler<GridViewCurrentCellChangedEventArgs> CurrentCellChanged;
        public new event EventHandler<GridViewSelectedCellsChangedEventArgs> SelectedCellsChanged;
        public new event EventHandler<SelectionChangeEventArgs> SelectionChanged;
        public event EventHandler<GridViewSortedEventArgs> Sorted;

        /// <summary>Shows the source anew; a pending edit is dropped, since the view can't refresh during one.</summary>
        public void Rebind()
        {
            CancelEdit();
            base.Items.Refresh();
        }

        /// <summary>
        /// Evaluates the aggregate functions over the rows shown, after the filters, whenever rows
        /// are added, removed, reloaded or filtered, and once the grid is read from its XAML.
        /// </summary>
        private void ShowAggregateResults()
        {
            if (ShowColumnFooters)
                foreach (var column in Columns.Where(column => column.AggregateFunctions.Count > 0))
                    column.ShowAggregateResults(base.Items);
        }

        protected override void OnItemsChanged(NotifyCollectionChangedEventArgs e)
        {
            base.OnItemsChanged(e);
            ShowAggregateResults();
        }

        protected override void OnInitialized(EventArgs e)
        {
            base.OnInitialized(e);
            ShowAggregateResults();
        }

        internal void RaiseCellLoaded(GridViewCell cell) => CellLoaded?.Invoke(this, new CellEventArgs { Cell = cell });

        internal void RaiseCellValidating(GridViewCellValidatingEventArgs e) => CellValidating?.Invoke(this, e);

        /// <summary>
        /// Sorts the rows by each descriptor in the order added: a SortDescriptor by its Member, a
        /// ColumnSortDescriptor by its column's UniqueName.
        /// </summary>
        private void ApplySortDescriptors()
        {
            base.Items.SortDescriptions.Clear();
            foreach (var descriptor in SortDescriptors)
                base.Items.SortDescriptions.Add(new SortDescription((descriptor as SortDescriptor)?.Member ?? ((ColumnSortDescriptor)descriptor).Column.UniqueName, descriptor.SortDirection));
        }

        // The DataGrid drops its sorting when it gets another ItemsSource.
        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            ApplySortDescriptors();
        }

        protected override void OnRowEditEnding(DataGridRowEditEndingEventArgs e)
        {
            base.OnRowEditEnding(e);
            if (!e.Cancel && e.EditAction == DataGridEditAction.Commit)
                RowEditEnded?.Invoke(this, new GridViewRowEditEndedEventArgs { NewData = e.Row.Item });
        }

        private void RaiseDeleting(object item)
        {
            var items = item != null ? new[] { item } : SelectedItems.Cast<object>().ToArray();
            Deleting?.Invoke(this, new GridViewDeletingEventArgs(items));
        }

        protected override void OnCurrentCellChanged(EventArgs e)
        {
            base.OnCurrentCellChanged(e);
            CurrentCellChanged?.Invoke(this, new GridViewCurrentCellChangedEventArgs());
        }

        protected override void OnSelectedCellsChanged(SelectedCellsChangedEventArgs e)
        {
            base.OnSelectedCellsChanged(e);
            SelectedCellsChanged?.Invoke(this, new GridViewSelectedCellsChangedEventArgs());
        }

        protected override void OnSelectionChanged(SelectionChangedEventArgs e)
        {
            base.OnSelectionChanged(e);
            SelectionChanged?.Invoke(this, new SelectionChangeEventArgs());
        }

        protected override void OnSorting(DataGridSortingEventArgs eventArgs)
        {
            base.OnSorting(eventArgs);
            Sorted?.Invoke(this, new GridViewSortedEventArgs());
        }

        /// <summary>
        /// Every descriptor compares the item's property named by Member: IsEqualTo with Value,
        /// IsContainedIn against the values listed in Value.
        /// </summary>
        private bool PassesFilters(object item)
        {
            return FilterDescriptors.All(descriptor =>
            {
                var value = item.GetType().GetProperty(descriptor.Member)?.GetValue(item, null);
                return descriptor.Operator == FilterOperator.IsContainedIn
                    ? ((IEnumerable)descriptor.Value).Cast<object>().Contains(value)
                    : Equals(value, descriptor.Value);
            });
        }
    }

    public static class ParentOfTypeExtensions
    {
        /// <summary>The nearest element of type T above the given one in the visual tree, or null.</summary>
        public static T ParentOfType<T>(this DependencyObject element) where T : DependencyObject
        {
            for (var parent = VisualTreeHelper.GetParent(element); parent != null; parent = VisualTreeHelper.GetParent(parent))
                if (parent is T found)
                    return found;
            return null;
        }
    }

    public class GridViewRowEditEndedEventArgs : EventArgs
    {
        public object NewData { get; set; }
    }

    public class GridViewDeletingEventArgs : CancelEventArgs
    {
        public GridViewDeletingEventArgs(IEnumerable<object> items)
        {
            Items = items;
        }

        public IEnumerable<object> Items { get; }
    }

    public class GridViewCellValidatingEventArgs : EventArgs
    {
        public GridViewCell Cell { get; set; }
        public DataGridRow Row { get; set; }
        public object OldValue { get; set; }
        public object NewValue { get; set; }
        public bool IsValid { get; set; } = true;
        public string ErrorMessage { get; set; }
    }

    public class GridViewCurrentCellChangedEventArgs : EventArgs { }
    public class GridViewSelectedCellsChangedEventArgs : EventArgs { }
    public class GridViewSortedEventArgs : EventArgs { }
    public class SelectionChangeEventArgs : EventArgs { }
}

namespace Telerik.Windows.Controls.GridView
{
    /// <summary>The content of one grid cell; it knows its column and can be made current.</summary>
    public class GridViewCell : Label
    {
        public GridViewCell()
        {
            Padding = new Thickness(0);
        }

        public GridViewColumn Column { get; set; }

        public object Value { get; set; }

        public bool IsInEditMode => this.ParentOfType<DataGridCell>()?.IsEditing == true;

        private DataGrid Grid => this.ParentOfType<DataGrid>();

        public bool IsCurrent
        {
            get { return Grid?.CurrentCell == new DataGridCellInfo(DataContext, Column); }
            set
            {
                if (value)
                    Grid.CurrentCell = new DataGridCellInfo(DataContext, Column);
            }
        }

        public bool IsSelected
        {
            get { return Grid?.SelectedItems.Contains(DataContext) == true; }
            set
            {
                if (value)
                    Grid.SelectedItem = DataContext;
            }
        }
    }

    public class CellEventArgs : EventArgs
    {
        public GridViewCell Cell { get; set; }
    }
}
