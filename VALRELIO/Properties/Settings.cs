/*
 * Holds the per-user settings and their defaults, reached through one shared instance. Each
 * property reads and writes the base class's value store under a key equal to its own name, so a
 * property and its key must be renamed together. Values stay in memory until Save is called on the
 * base class, and defaults apply until a value is stored.
 */
using System.Configuration;

namespace VALRELIO.Properties
{
    /// <summary>
    /// The user settings that MainWindow, SaveConfigurationCommand and LicenceTester read and write
    /// by name, with their defaults.
    /// </summary>
    internal sealed class Settings : ApplicationSettingsBase
    {
        /// <summary>
        /// Synchronized wraps the instance so that the settings can be read and written from more
        /// than one thread.
        /// </summary>
        public static Settings Default { get; } = (Settings)Synchronized(new Settings());

        /// <summary>
        /// The default strings are converted to the property's type, so "50" becomes the int 50;
        /// the cast in each getter relies on that type.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("50")]
        public int KeyTeacherFactor { get { return (int)this["KeyTeacherFactor"]; } set { this["KeyTeacherFactor"] = value; } }

        [UserScopedSetting, DefaultSettingValue("15")]
        public int KeyAG { get { return (int)this["KeyAG"]; } set { this["KeyAG"] = value; } }

        [UserScopedSetting, DefaultSettingValue("20")]
        public int KeyLearnTime { get { return (int)this["KeyLearnTime"]; } set { this["KeyLearnTime"] = value; } }

        [UserScopedSetting, DefaultSettingValue("25")]
        public int KeyLunch { get { return (int)this["KeyLunch"]; } set { this["KeyLunch"] = value; } }

        [UserScopedSetting, DefaultSettingValue("20")]
        public int KeyGroup { get { return (int)this["KeyGroup"]; } set { this["KeyGroup"] = value; } }

        /// <summary>
        /// The setting is an int, so a value written must be a whole number.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("2")]
        public int FactorSpecialEducation { get { return (int)this["FactorSpecialEducation"]; } set { this["FactorSpecialEducation"] = value; } }

        /// <summary>
        /// "True" and "False" are parsed into bool defaults.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("True")]
        public bool ShowGroupUntil13 { get { return (bool)this["ShowGroupUntil13"]; } set { this["ShowGroupUntil13"] = value; } }

        [UserScopedSetting, DefaultSettingValue("False")]
        public bool PrintCharts { get { return (bool)this["PrintCharts"]; } set { this["PrintCharts"] = value; } }

        /// <summary>
        /// Starts as an empty string rather than null.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("")]
        public string LicenceKey { get { return (string)this["LicenceKey"]; } set { this["LicenceKey"] = value; } }

        /// <summary>
        /// The colour settings are stored as text in #AARRGGBB form, and whatever reads them must
        /// parse them back into colours.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("#FFFFFFFF")]
        public string HeadingForegroundColorString { get { return (string)this["HeadingForegroundColorString"]; } set { this["HeadingForegroundColorString"] = value; } }

        [UserScopedSetting, DefaultSettingValue("#FF25A0DA")]
        public string HeadingBackgroundColorString { get { return (string)this["HeadingBackgroundColorString"]; } set { this["HeadingBackgroundColorString"] = value; } }

        [UserScopedSetting, DefaultSettingValue("#FF000000")]
        public string HeaderRowForegroundColorString { get { return (string)this["HeaderRowForegroundColorString"]; } set { this["HeaderRowForegroundColorString"] = value; } }

        [UserScopedSetting, DefaultSettingValue("#FFD3D3D3")]
        public string HeaderRowBackgroundColorString { get { return (string)this["HeaderRowBackgroundColorString"]; } set { this["HeaderRowBackgroundColorString"] = value; } }

        [UserScopedSetting, DefaultSettingValue("#FF000000")]
        public string EvenRowForegroundColorString { get { return (string)this["EvenRowForegroundColorString"]; } set { this["EvenRowForegroundColorString"] = value; } }

        [UserScopedSetting, DefaultSettingValue("#FFF0F0F0")]
        public string EvenRowBackgroundColorString { get { return (string)this["EvenRowBackgroundColorString"]; } set { this["EvenRowBackgroundColorString"] = value; } }

        [UserScopedSetting, DefaultSettingValue("#FF000000")]
        public string OddRowForegroundColorString { get { return (string)this["OddRowForegroundColorString"]; } set { this["OddRowForegroundColorString"] = value; } }

        [UserScopedSetting, DefaultSettingValue("#FFFFFFFF")]
        public string OddRowBackgroundColorString { get { return (string)this["OddRowBackgroundColorString"]; } set { this["OddRowBackgroundColorString"] = value; } }

        /// <summary>
        /// The four background colours here follow the same text form as the heading and row
        /// colours above.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("#FFD4DF32")]
        public string AgBackgroundColorString { get { return (string)this["AgBackgroundColorString"]; } set { this["AgBackgroundColorString"] = value; } }

        [UserScopedSetting, DefaultSettingValue("#FFFFA500")]
        public string LunchBackgroundColorString { get { return (string)this["LunchBackgroundColorString"]; } set { this["LunchBackgroundColorString"] = value; } }

        [UserScopedSetting, DefaultSettingValue("#FF8EC441")]
        public string LearntimeBackgroundColorString { get { return (string)this["LearntimeBackgroundColorString"]; } set { this["LearntimeBackgroundColorString"] = value; } }

        [UserScopedSetting, DefaultSettingValue("#FF25A0DA")]
        public string GroupBackgroundColorString { get { return (string)this["GroupBackgroundColorString"]; } set { this["GroupBackgroundColorString"] = value; } }

        /// <summary>
        /// The bracketed words are stored as literal text inside the setting.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Ganztagsangebote für [Vorname] [Nachname]")]
        public string LetterToParentsHeading { get { return (string)this["LetterToParentsHeading"]; } set { this["LetterToParentsHeading"] = value; } }

        /// <summary>
        /// The "\n" is a C# escape, so the default holds a real line break between the greeting and
        /// the sentence.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Liebe Eltern,\nIhr Kind [Vorname] [Nachname] aus der Klasse [Klasse] nimmt an folgenden Ganztagsangeboten teil:")]
        public string LetterToParentsText { get { return (string)this["LetterToParentsText"]; } set { this["LetterToParentsText"] = value; } }

        /// <summary>
        /// This default also holds a line break, placed between its two lines.
        /// </summary>
        [UserScopedSetting, DefaultSettingValue("Mit freundlichen Grüßen\nIhre Schulleitung")]
        public string LetterToParentsEnding { get { return (string)this["LetterToParentsEnding"]; } set { this["LetterToParentsEnding"] = value; } }
    }
}
