/*
 * Copies the database file to a location chosen in a save dialog. It then records that copy as a
 * BackupInfo, the same type RestoreDataCommand accepts as its parameter. Cancelling the dialog
 * does nothing.
 */
using VALRELIO.Common;
using VALRELIO.Entities;
using VALRELIO.Gui;
using VALRELIO.Persistence;
using Microsoft.Win32;
using System;
using System.IO;
using System.Windows;

namespace VALRELIO.Commands
{
    public class SaveDataCommand : AbstractCommand
    {
        public SaveDataCommand(MainWindow mainWindow)
            : base(mainWindow, "SaveData", "SaveData")
        {
        }

        public override void Execute(object parameter)
        {
            SaveFileDialog fileDialog = new SaveFileDialog();
            fileDialog.DefaultExt = "valrelio";
            fileDialog.Filter = string.Format("{1}-Dateien (*.{0})|*.{0}|Alle Dateien (*.*)|*.*", "valrelio", Consts.APP_TITLE);
            fileDialog.FilterIndex = 1;

            bool? result = fileDialog.ShowDialog();
            if (result == true)
            {
                File.Copy(Consts.DATABASE_FILENAME, fileDialog.FileName, true);

                FileInfo fi = new FileInfo(fileDialog.FileName);
                // Only the exact ".valrelio" and ".VALRELIO" spellings are stripped; mixed case stays part
                // of the name.
                string name = fi.Name.Replace(".valrelio", "").Replace(".VALRELIO", "");
                string path = fi.FullName;

                BackupInfo backupInfo = new BackupInfo();
                backupInfo.Name = name;
                backupInfo.FullPath = path;
                backupInfo.CreateDate = DateTime.Now;
                // The checksum is derived only from the name and path strings, not from the file
                // contents.
                backupInfo.Checksum = (name + path).GetHashCode();
                try
                {
                    // A failed repository insert is swallowed, and the success message still
                    // appears because the file copy has already completed.
                    BackupRepository.GetInstance().InsertOrUpdate(backupInfo);
                }
                catch (Exception)
                {
                }
                new MessageWindow(MainWindow, "Daten erfolgreich gesichert", MessageBoxButton.OK).ShowDialog();
            }
        }
    }
}
