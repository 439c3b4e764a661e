/*
 * Overwrites the database file with a backup after a yes/no confirmation, then closes the main
 * window. The backup path comes from a BackupInfo passed as the command parameter; otherwise the
 * user picks a file in a dialog filtered on .valrelio.
 */
using VALRELIO.Common;
using VALRELIO.Entities;
using VALRELIO.Gui;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;

namespace VALRELIO.Commands
{
    public class RestoreDataCommand : AbstractCommand
    {
        public RestoreDataCommand(MainWindow mainWindow)
            : base(mainWindow, "RestoreData", "RestoreData")
        {
        }

        public override void Execute(object parameter)
        {
            bool? result = new MessageWindow(MainWindow, "Nicht gesicherte Änderungen gehen verloren. Möchten Sie trotzdem fortfahren?", MessageBoxButton.YesNo).ShowDialog();
            if (result == false)
            {
                return;
            }


            string backupFile;
            if (parameter is BackupInfo)
            {
                backupFile = (parameter as BackupInfo).FullPath;
            }
            else
            {
                OpenFileDialog fileDialog = new OpenFileDialog();
                fileDialog.DefaultExt = "valrelio";
                // {0} fills in the extension and {1} the application title shown as the filter
                // label.
                fileDialog.Filter = string.Format("{1}-Dateien (*.{0})|*.{0}|Alle Dateien (*.*)|*.*", "valrelio", Consts.APP_TITLE);
                fileDialog.FilterIndex = 1;

                result = fileDialog.ShowDialog();
                if (result == false)
                {
                    return;
                }

                backupFile = fileDialog.FileName;
            }

            UIServices.SetBusyState();
            try
            {
                // Overwrite is true, so an existing database file is replaced. Any failure shows
                // the access message and returns, leaving the window open.
                File.Copy(backupFile, Consts.DATABASE_FILENAME, true);
            }
            catch (Exception)
            {
                new MessageWindow(MainWindow, "Auf die Datei kann nicht zugegriffen werden.", MessageBoxButton.OK).ShowDialog();
                return;
            }

            new MessageWindow(MainWindow, "Daten erfolgreich wiederhergestellt. Die Anwendung wird nun geschlossen", MessageBoxButton.OK).ShowDialog();
            // The main window closes right after the copy; the collections loaded before the
            // restore are not reloaded here.
            MainWindow.Close();
        }
    }
}
