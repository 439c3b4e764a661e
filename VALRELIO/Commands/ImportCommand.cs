/*
 * Runs the import flow shared by the concrete import commands. It asks for confirmation, then lets
 * the user pick a file filtered by extension. Next it runs the given importer on a background
 * worker behind a modal progress window. Finally it adds new school classes and then every
 * imported student to the main window's collections. Classes must be inserted first, because each
 * student's SchoolClassId is looked up by class name.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using VALRELIO.Entities;
using VALRELIO.Gui;
using VALRELIO.Import;
using VALRELIO.Persistence;
using Microsoft.Win32;
using Telerik.Windows.Controls;

namespace VALRELIO.Commands
{
    public abstract class ImportCommand : AbstractCommand
    {
        public ImportCommand(MainWindow mainWindow, string text, string name)
            : base(mainWindow, text, name)
        {
        }

        public ImportCommand(MainWindow mainWindow, string text, string name, InputGestureCollection inputGestures)
            : base(mainWindow, text, name, inputGestures)
        {
        }

        protected void Import(IImporter importer, string fileExtension)
        {
            // Only an explicit false (No) cancels the import.
            bool? result = new MessageWindow(MainWindow, "Importierte Kinder werden neu hinzugefügt. Dadurch können doppelte Einträge entstehen. Möchten Sie trotzdem fortfahren?", MessageBoxButton.YesNo).ShowDialog();
            if (result == false)
            {
                return;
            }

            OpenFileDialog dialog = new OpenFileDialog();
            // With "zip", for example, the first filter entry is "zip-Dateien (*.zip)|*.zip",
            // followed by an all-files entry.
            dialog.Filter = string.Format("{0}-Dateien (*.{0})|*.{0}|Alle Dateien (*.*)|*.*", fileExtension);
            dialog.FilterIndex = 1;
            result = dialog.ShowDialog();
            if (result == false)
            {
                return;
            }

            ImportResult importResult = null;
            // importResult is assigned on the worker thread. DoWorkWithProgress returns only after
            // the progress window closes, so the value is complete when it is read below.
            DoWorkWithProgress((progress) => importResult = importer.Import(dialog.FileName, MainWindow.Students, MainWindow.SchoolClasses, progress), "Import...");

            // importResult stays null if the importer returned null or threw. BackgroundWorker
            // catches exceptions from DoWork and still raises RunWorkerCompleted.
            if (importResult == null)
            {
                new MessageWindow(MainWindow, "Import ist fehlgeschlagen", MessageBoxButton.OK).ShowDialog();
                return;
            }

            foreach (ImportedSchoolClass schoolClass in importResult.ImportedSchoolClassNames)
            {
                // A class is created only if no existing class already has the same name.
                if (!MainWindow.SchoolClasses.Any(sc => sc.Name == schoolClass.Name))
                {
                    MainWindow.SchoolClasses.InsertOrUpdate(new SchoolClass { Name = schoolClass.Name }, true);
                }
            }

            foreach (ImportedStudent student in importResult.ImportedStudents)
            {
                Student import = new Student();
                import.FirstName = student.FirstName;
                import.LastName = student.LastName;
                import.AddInfo = student.AddInfo;
                import.SchoolClassId = MainWindow.SchoolClasses.Single(sc => sc.Name == student.SchoolClassName).Id;
                MainWindow.Students.InsertOrUpdate(import, true);
            }

            new MessageWindow(MainWindow, "Import erfolgreich abgeschlossen", MessageBoxButton.OK).ShowDialog();
        }

        /// <summary>
        /// Starts the work only once the progress window has loaded. The Progress&lt;double&gt; is
        /// created in the Loaded handler on the UI thread, so reports from the worker thread update
        /// StatusBar.Value on the UI thread. RunWorkerCompleted closes the window, which ends the
        /// blocking ShowDialog below.
        /// </summary>
        private void DoWorkWithProgress(Action<IProgress<double>> work, string text)
        {
            ProgressWindow progressWindow = new ProgressWindow(MainWindow, text);
            progressWindow.Loaded += new RoutedEventHandler(delegate (object _, RoutedEventArgs args)
            {
                BackgroundWorker worker = new BackgroundWorker();
                var progress = new Progress<double>(data =>
                {
                    progressWindow.StatusBar.Value = data;
                });
                worker.DoWork += delegate (object s, DoWorkEventArgs workerArgs)
                {
                    work(progress);
                };
                worker.RunWorkerCompleted += delegate (object s, RunWorkerCompletedEventArgs workerArgs)
                {
                    progressWindow.Close();
                };
                worker.RunWorkerAsync();
            });
            progressWindow.ShowDialog();
        }
    }
}
