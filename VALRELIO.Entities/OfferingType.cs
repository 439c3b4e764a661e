/*
 * Kinds of offering. Their declaration order is the order in which Student's day lists sort them.
 */
using System.ComponentModel;

namespace VALRELIO.Entities
{
    public enum OfferingType
    {
        [Description("Betreuung")]
        GROUP_UNTIL_13,
        [Description("Mittagessen")]
        LUNCH,
        [Description("Lernzeit")]
        LEARN_TIME,
        [Description("AG-Angebot")]
        AG,
    }
}
