/*
 * Shared constants: the app title, the database file name, a hint shown when classes are marked
 * absent, chart colors, and placeholder tokens for the letter-to-parents template. Each chart
 * color is kept as a hex string plus a SolidColorBrush built from it when the class is first
 * initialized, so a malformed hex string would make that initialization fail.
 */
using System.Windows.Media;

namespace VALRELIO.Common
{
    public static class Consts
    {
        public static readonly string APP_TITLE = "Ganztagsplaner";
        public static readonly string DATABASE_FILENAME = "db.valrelio";
        public static readonly string ABSENT_HINT_MESSAGE = "Es sind Klassen als abwesend markiert. Diese werden in der Auswertung nicht berücksichtigt.";

        /// <summary>
        /// The bar and pie palettes are separate fields even where values repeat:
        /// BAR_CHART_LIGHT_BLUE and PIE_CHART_BLUE are both "#FF25A0DA", so editing one palette
        /// leaves the other alone.
        /// </summary>
        public static readonly string BAR_CHART_LIGHT_BLUE = "#FF25A0DA";
        /// <summary>
        /// Each brush is one shared instance; code that changes its Color changes it for every
        /// user.
        /// </summary>
        public static readonly SolidColorBrush BAR_CHART_LIGHT_BLUE_BRUSH = new SolidColorBrush((Color)ColorConverter.ConvertFromString(BAR_CHART_LIGHT_BLUE));
        public static readonly string BAR_CHART_DARK_BLUE = "#FF123456";
        public static readonly SolidColorBrush BAR_CHART_DARK_BLUE_BRUSH = new SolidColorBrush((Color)ColorConverter.ConvertFromString(BAR_CHART_DARK_BLUE));
        public static readonly string BAR_CHART_ORANGE = "#FFFFA500";
        public static readonly SolidColorBrush BAR_CHART_ORANGE_BRUSH = new SolidColorBrush((Color)ColorConverter.ConvertFromString(BAR_CHART_ORANGE));

        public static readonly string PIE_CHART_BLUE = "#FF25A0DA";
        public static readonly SolidColorBrush PIE_CHART_BLUE_BRUSH = new SolidColorBrush((Color)ColorConverter.ConvertFromString(PIE_CHART_BLUE));
        public static readonly string PIE_CHART_ORANGE = "#FFFFA500";
        public static readonly SolidColorBrush PIE_CHART_ORANGE_BRUSH = new SolidColorBrush((Color)ColorConverter.ConvertFromString(PIE_CHART_ORANGE));
        public static readonly string PIE_CHART_DARK_GREEN = "#FF8EC441";
        public static readonly SolidColorBrush PIE_CHART_DARK_GREEN_BRUSH = new SolidColorBrush((Color)ColorConverter.ConvertFromString(PIE_CHART_DARK_GREEN));
        public static readonly string PIE_CHART_LIGHT_GREEN = "#FFD4DF32";
        public static readonly SolidColorBrush PIE_CHART_LIGHT_GREEN_BRUSH = new SolidColorBrush((Color)ColorConverter.ConvertFromString(PIE_CHART_LIGHT_GREEN));


        // Letter to Parents Custom Template
        public static readonly string PLACEHOLDER_FIRSTNAME = "[Vorname]";
        public static readonly string PLACEHOLDER_LASTNAME = "[Nachname]";
        public static readonly string PLACEHOLDER_SCHOOLCLASS = "[Klasse]";
    }
}
