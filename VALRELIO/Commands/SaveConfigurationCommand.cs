/*
 * Copies each listed Configuration value from the main window into the application settings and
 * then persists them with Save. Settings are addressed by string keys that match the property
 * names, so renaming a property or a setting means changing both sides. The settings indexer
 * throws SettingsPropertyNotFoundException for a key with no defined setting, so each key below
 * must exist in the settings definition.
 */
using VALRELIO.Entities;
using VALRELIO.Gui;

namespace VALRELIO.Commands
{
    public class SaveConfigurationCommand : AbstractCommand
    {
        public SaveConfigurationCommand(MainWindow mainWindow)
            : base(mainWindow, "SaveConfiguration", "SaveConfiguration")
        {
        }

        public override void Execute(object parameter)
        {
            // The key and factor values come first, then the heading and row color strings, the
            // background color strings, two flags and the letter texts.
            Properties.Settings.Default["KeyAG"] = MainWindow.Configuration.KeyAG;
            Properties.Settings.Default["KeyTeacherFactor"] = MainWindow.Configuration.KeyTeacherFactor;
            Properties.Settings.Default["KeyLearnTime"] = MainWindow.Configuration.KeyLearnTime;
            Properties.Settings.Default["KeyLunch"] = MainWindow.Configuration.KeyLunch;
            Properties.Settings.Default["KeyGroup"] = MainWindow.Configuration.KeyGroup;
			Properties.Settings.Default["FactorSpecialEducation"] = MainWindow.Configuration.FactorSpecialEducation;
            Properties.Settings.Default["HeadingForegroundColorString"] = MainWindow.Configuration.HeadingForegroundColorString;
            Properties.Settings.Default["HeadingBackgroundColorString"] = MainWindow.Configuration.HeadingBackgroundColorString;
            Properties.Settings.Default["HeaderRowForegroundColorString"] = MainWindow.Configuration.HeaderRowForegroundColorString;
            Properties.Settings.Default["HeaderRowBackgroundColorString"] = MainWindow.Configuration.HeaderRowBackgroundColorString;
            Properties.Settings.Default["EvenRowForegroundColorString"] = MainWindow.Configuration.EvenRowForegroundColorString;
            Properties.Settings.Default["EvenRowBackgroundColorString"] = MainWindow.Configuration.EvenRowBackgroundColorString;
            Properties.Settings.Default["OddRowForegroundColorString"] = MainWindow.Configuration.OddRowForegroundColorString;
            Properties.Settings.Default["OddRowBackgroundColorString"] = MainWindow.Configuration.OddRowBackgroundColorString;
            Properties.Settings.Default["AgBackgroundColorString"] = MainWindow.Configuration.AgBackgroundColorString;
            Properties.Settings.Default["LunchBackgroundColorString"] = MainWindow.Configuration.LunchBackgroundColorString;
			Properties.Settings.Default["LearntimeBackgroundColorString"] = MainWindow.Configuration.LearntimeBackgroundColorString;
            Properties.Settings.Default["GroupBackgroundColorString"] = MainWindow.Configuration.GroupBackgroundColorString;
            Properties.Settings.Default["ShowGroupUntil13"] = MainWindow.Configuration.ShowGroupUntil13;
            Properties.Settings.Default["PrintCharts"] = MainWindow.Configuration.PrintCharts;
            Properties.Settings.Default["LetterToParentsHeading"] = MainWindow.Configuration.LetterToParentsHeading;
            Properties.Settings.Default["LetterToParentsText"] = MainWindow.Configuration.LetterToParentsText;
            Properties.Settings.Default["LetterToParentsEnding"] = MainWindow.Configuration.LetterToParentsEnding;
            // Until Save is called, the assignments above change only the in-memory Settings
            // instance, not the stored values.
            Properties.Settings.Default.Save();
        }
    }
}
