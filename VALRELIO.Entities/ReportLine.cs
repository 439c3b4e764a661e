/*
 * Plain row holding a description and one double per weekday, Mon to Fri, with no change
 * notification.
 */
using System.ComponentModel;

namespace VALRELIO.Entities
{
    public class ReportLine
    {
        public string Description { get; set; }

        public double Mon { get; set; }
        
        public double Tue { get; set; }
        
        public double Wed { get; set; }
        
        public double Thu { get; set; }
        public double Fri { get; set; }
    }
}
