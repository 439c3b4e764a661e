// Stand-in for Telerik UI for WPF's data descriptors (the product is not served): only the members
// this project calls, written from its callers. They hold what is set; RadGridView applies the
// filter descriptors.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq.Expressions;
using Telerik.Windows.Controls;

namespace Telerik.Windows.Data
{
    public abstract class SortDescriptorBase
    {
        public ListSortDirection SortDirection { get; set; }
    }

    public class SortDescriptor : SortDescriptorBase
    {
        public string Member { get; set; }
    }

    public class ColumnSortDescriptor : SortDescriptorBase
    {
        public GridViewColumn Column { get; set; }
    }

    public enum FilterOperator
    {
        IsEqualTo,
        IsContainedIn,
    }

    public class FilterDescriptor
    {
        public string Member { get; set; }
        public FilterOperator Operator { get; set; }
        public object Value { get; set; }
    }

    public abstract class AggregateFunction { }

    public class AggregateFunction<TItem, TResult> : AggregateFunction
    {
        public Expression<Func<IEnumerable<TItem>, TResult>> AggregationExpression { get; set; }
    }
}
