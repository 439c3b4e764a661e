/*
 * Holds the application's settings as settable properties and rewrites the database connection
 * string in the executable's config file. Each color setting is stored once as a string. Its Color
 * property parses that string on every read and writes Color.ToString() back on set, so both views
 * share one value. DatabasePathNormalized turns the stored DatabasePath into a bare path by
 * removing the connection-string prefix. UpdateDatabaseLocation is static and works on the config
 * file only, never on an instance's DatabasePath.
 */
using System;
using System.Configuration;
using System.Reflection;
using System.Windows.Media;

namespace VALRELIO.Common
{
    public class Configuration
    {
        /// <summary>
        /// Plain integer settings with no range checks here; setting one has no effect on any other
        /// property.
        /// </summary>
        public int KeyTeacherFactor { get; set; }
        public int KeyAG { get; set; }
        public int KeyLearnTime { get; set; }
        public int KeyLunch { get; set; }
        public int KeyGroup { get; set; }
        public int FactorSpecialEducation { get; set; }
        public string LicenceKey { get; set; }
        public string OnlineManualUrl { get; set; }
        public string OnlineManualVisibility { get; set; }
        public string DatabasePath { get; set; }
        /// <summary>
        /// These strings are the stored form behind the Color properties below; any text
        /// ColorConverter accepts works, such as "#FF25A0DA" or a named color like "Red".
        /// </summary>
        public string HeadingForegroundColorString { get; set; }
        public string HeadingBackgroundColorString { get; set; }
        public string HeaderRowForegroundColorString { get; set; }
        public string HeaderRowBackgroundColorString { get; set; }
        public string EvenRowForegroundColorString { get; set; }
        public string EvenRowBackgroundColorString { get; set; }
        public string OddRowForegroundColorString { get; set; }
        public string OddRowBackgroundColorString { get; set; }
        public string AgBackgroundColorString { get; set; }
        public string LunchBackgroundColorString { get; set; }
        public string LearntimeBackgroundColorString { get; set; }
        public string GroupBackgroundColorString { get; set; }
        public bool ShowGroupUntil13 { get; set; }
        public bool PrintCharts { get; set; }
        public string LetterToParentsHeading { get; set; }
        public string LetterToParentsText { get; set; }
        public string LetterToParentsEnding { get; set; }

        public Color HeadingForegroundColor
        {
            // The string is parsed on every read and not cached; a null or unparseable string
            // makes the getter throw, so the string must be set before the color is read.
            get => (Color)ColorConverter.ConvertFromString(HeadingForegroundColorString);
            // Color.ToString() yields the "#AARRGGBB" form, e.g. opaque orange gives "#FFFFA500",
            // which the getter parses back to the same color.
            set => HeadingForegroundColorString = value.ToString();
        }
        public Color HeadingBackgroundColor
        {
            get => (Color)ColorConverter.ConvertFromString(HeadingBackgroundColorString);
            set => HeadingBackgroundColorString = value.ToString();
        }
        public Color HeaderRowForegroundColor
        {
            get => (Color)ColorConverter.ConvertFromString(HeaderRowForegroundColorString);
            set => HeaderRowForegroundColorString = value.ToString();
        }
        public Color HeaderRowBackgroundColor
        {
            get => (Color)ColorConverter.ConvertFromString(HeaderRowBackgroundColorString);
            set => HeaderRowBackgroundColorString = value.ToString();
        }
        public Color EvenRowForegroundColor
        {
            get => (Color)ColorConverter.ConvertFromString(EvenRowForegroundColorString);
            set => EvenRowForegroundColorString = value.ToString();
        }
        public Color EvenRowBackgroundColor
        {
            get => (Color)ColorConverter.ConvertFromString(EvenRowBackgroundColorString);
            set => EvenRowBackgroundColorString = value.ToString();
        }
        public Color OddRowForegroundColor
        {
            get => (Color)ColorConverter.ConvertFromString(OddRowForegroundColorString);
            set => OddRowForegroundColorString = value.ToString();
        }
        public Color OddRowBackgroundColor
        {
            get => (Color)ColorConverter.ConvertFromString(OddRowBackgroundColorString);
            set => OddRowBackgroundColorString = value.ToString();
        }
        public Color AgBackgroundColor
        {
            get => (Color)ColorConverter.ConvertFromString(AgBackgroundColorString);
            set => AgBackgroundColorString = value.ToString();
        }
        public Color LunchBackgroundColor
        {
            get => (Color)ColorConverter.ConvertFromString(LunchBackgroundColorString);
            set => LunchBackgroundColorString = value.ToString();
        }
        public Color LearntimeBackgroundColor
        {
            get => (Color)ColorConverter.ConvertFromString(LearntimeBackgroundColorString);
            set => LearntimeBackgroundColorString = value.ToString();
        }
        public Color GroupBackgroundColor
        {
            get => (Color)ColorConverter.ConvertFromString(GroupBackgroundColorString);
            set => GroupBackgroundColorString = value.ToString();
        }
        public string DatabasePathNormalized
        {
            // Strips every "Data Source=" occurrence, e.g. "Data Source=C:\App\db.valrelio" gives
            // "C:\App\db.valrelio". Throws if DatabasePath is null.
            get => DatabasePath.Replace("Data Source=", "");
        }
        /// <summary>
        /// Plain value with no link in this class to the config file or the assembly.
        /// </summary>
        public string AppVersion { get; set; }

        /// <summary>
        /// Points the SQLiteConnection string in the executable's config file at a database file.
        /// With null, a string that starts with "Data Source=db.valrelio" is made absolute next to the
        /// executing assembly; any other existing string is left unchanged. Otherwise the given
        /// path is written as is.
        /// </summary>
        public static void UpdateDatabaseLocation(string newFile)
        {
            // open exe config
            System.Configuration.Configuration config = ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None);
            // The connection string is read and written through this section object, so the later
            // assignment changes the loaded config and Save then persists it.
            ConnectionStringsSection section = config.Sections["connectionStrings"] as ConnectionStringsSection;
            // This literal repeats Consts.DATABASE_FILENAME; changing one does not change the
            // other.
            string fileName = "db.valrelio";
            string connectionStringStart = @"Data Source=db.valrelio";
            // The current value is read before branching; with a null argument it decides whether
            // any rewrite happens at all.
            string connectionStringDefault = section.ConnectionStrings["SQLiteConnection"].ConnectionString;
            if (newFile == null)
            {
                // The check is on the prefix only, so "Data Source=db.valrelio.bak" would also be
                // rewritten to the default file name.
                if (connectionStringDefault.StartsWith(connectionStringStart))
                {
                    // Example: with the assembly in C:\App, this yields "Data
                    // Source=C:\App\db.valrelio".
                    string FullLocalPath = System.IO.Path.Combine(new System.IO.FileInfo(Assembly.GetExecutingAssembly().Location).DirectoryName, fileName);
                    string connectionString = string.Format("Data Source={0}", FullLocalPath);
                    section.ConnectionStrings["SQLiteConnection"].ConnectionString = connectionString;
                    // Saving happens only inside this check, so a string that does not start with
                    // the default prefix leaves the file untouched.
                    config.Save(ConfigurationSaveMode.Modified);
                }
            } else
            {
                // The path is used as given and not made absolute: "D:\data\x.valrelio" becomes
                // "Data Source=D:\data\x.valrelio", and a relative path stays relative.
                string FullLocalPath = newFile;
                string connectionString = string.Format("Data Source={0}", FullLocalPath);
                section.ConnectionStrings["SQLiteConnection"].ConnectionString = connectionString;
                config.Save(ConfigurationSaveMode.Modified);

            }
        }

    }
}
