// Stand-in for Telerik UI for WPF's data descriptors (the product is not served): only the members
// this project calls, written from its callers. They hold what is set; RadGridView applies the
// filter descriptors and evaluates the aggregate functions.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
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

    public abstract class AggregateFunction
    {
        internal abstract object Evaluate(IEnumerable rows);
    }

    /// <summary>Its result is its AggregationExpression, compiled, applied to the rows.</summary>
    public class AggregateFunction<TItem, TResult> : AggregateFunction
    {
        private Expression<Func<IEnumerable<TItem>, TResult>> aggregationExpression;
        private Func<IEnumerable<TItem>, TResult> aggregate;

        public Expression<Func<IEnumerable<TItem>, TResult>> AggregationExpression
        {
            get { return aggregationExpression; }
            set
            {
                aggregationExpression = value;
                aggregate = value?.Compile();
            }
        }

        internal override object Evaluate(IEnumerable rows) => aggregate(rows.Cast<TItem>());
    }
}
