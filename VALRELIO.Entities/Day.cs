/*
 * Lists the weekdays Monday to Friday. Each member's Description holds the German day name that
 * Offering.ToString reads by reflection.
 */
using System.ComponentModel;

namespace VALRELIO.Entities
{
    public enum Day
    {
        [Description("Montag")]
        MONDAY,
        [Description("Dienstag")]
        TUESDAY,
        [Description("Mittwoch")]
        WEDNESDAY,
        [Description("Donnerstag")]
        THURSDAY,
        [Description("Freitag")]
        FRIDAY,
    }
}
