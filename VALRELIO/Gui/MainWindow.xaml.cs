/*
 * Code-behind for the main window, which edits teachers, school classes, students and weekday
 * offerings in grids, saves them through persistable collections, and filters or prints them. The
 * constructor first fills the static Configuration from application settings. It then creates the
 * static commands bound to this window, tests the licence and creates the collections, and only
 * after that loads the XAML and sets the sort order, so the handlers rely on all of these
 * existing. Grid deletes ask for confirmation and do the deleting inside the dialog callback,
 * while row edits are saved when editing ends. A right double-click copy mode moves one day's
 * offerings between students through the clipboard, keeps the replaced ones for undo, and locks
 * the other tabs while it is on.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Navigation;
using FontAwesome.WPF;
using VALRELIO.Commands;
using VALRELIO.Common;
using VALRELIO.DialogWindows;
using VALRELIO.Entities;
using VALRELIO.Entities.Helpers;
using VALRELIO.Licence;
using VALRELIO.Persistence;
using VALRELIO.Printer;
using Microsoft.Win32;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using Telerik.Windows.Controls.RibbonView;
using Telerik.Windows.Data;
using Configuration = VALRELIO.Common.Configuration;

namespace VALRELIO.Gui {
    /// <summary>
    /// Interaktionslogik für MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window {
        /// <summary>
        /// Static command instances, each built in the constructor with this window; constructing a
        /// second window overwrites them with commands bound to the newer one.
        /// </summary>
        public static ShowPdfCommand ShowPdf;
        public static RefreshStudentsCommand RefreshStudents;
        public static RefreshTeachersCommand RefreshTeachers;
        public static RefreshOfferingsCommand RefreshOfferings;
        public static RefreshSchoolClassesCommand RefreshSchoolClasses;

        public static NewStudentCommand NewStudent;
        public static EditStudentCommand EditStudent;

        public static NewTeacherCommand NewTeacher;
        public static EditTeacherCommand EditTeacher;

        public static NewSchoolClassCommand NewSchoolClass;
        public static EditSchoolClassCommand EditSchoolClass;

        public static NewOfferingCommand NewOffering;
        public static EditOfferingCommand EditOffering;
        public static CopyOfferingCommand CopyOffering;

        public static RestoreDataCommand RestoreData;
        public static SaveDataCommand SaveData;
        public static SaveConfigurationCommand SaveConfiguration;

        public static ImportDanisCommand ImportDanis;
        public static ImportWinSchoolCommand ImportWinSchool;
        public static ImportSibankCommand ImportSibank;
        public static ImportMagellanCommand ImportMagellan;
        public static ImportLuSDCommand ImportLuSD;

        /// <summary>
        /// Cell container chosen as the copy source, or null while copy mode is off; the cell
        /// handlers compare it by reference.
        /// </summary>
        private GridViewCell copyCell;
        /// <summary>
        /// Data item that the copy source cell showed when it was chosen; CellLoaded checks it
        /// because a recycled container can later show another student.
        /// </summary>
        private object copyCellData = null;

        /// <summary>
        /// Background of a student cell before any orange tint, captured on the first right
        /// double-click and used to remove the tint again.
        /// </summary>
        private Brush defaultBrush;

        /// <summary>
        /// Grid edits and deletes go through the InsertOrUpdate and Delete methods of these
        /// collections rather than through the grids.
        /// </summary>
        public PersistableObservableCollection<Teacher> Teachers { get; set; }
        public PersistableObservableCollection<Student> Students { get; set; }
        public PersistableObservableCollection<SchoolClass> SchoolClasses { get; set; }
        public PersistableObservableCollection<Offering> Offerings { get; set; }

        public BackupCollection<BackupInfo> BackupInfos { get; set; }

        /// <summary>
        /// Each weekday property builds a new collection from Offerings on every read, so it is a
        /// snapshot: later changes to Offerings show only when the property is read again.
        /// </summary>
        public ObservableCollection<Offering> OfferingsMonday {
            get {
                return new ObservableCollection<Offering>(Offerings.Where((o) => o.Day == Day.MONDAY));
            }
        }

        public ObservableCollection<Offering> OfferingsTuesday {
            get {
                return new ObservableCollection<Offering>(Offerings.Where((o) => o.Day == Day.TUESDAY));
            }
        }

        public ObservableCollection<Offering> OfferingsWednesday {
            get {
                return new ObservableCollection<Offering>(Offerings.Where((o) => o.Day == Day.WEDNESDAY));
            }
        }

        public ObservableCollection<Offering> OfferingsThursday {
            get {
                return new ObservableCollection<Offering>(Offerings.Where((o) => o.Day == Day.THURSDAY));
            }
        }

        public ObservableCollection<Offering> OfferingsFriday {
            get {
                return new ObservableCollection<Offering>(Offerings.Where((o) => o.Day == Day.FRIDAY));
            }
        }

        public Report Report { get; set; }

        /// <summary>
        /// Static, so all code reading it shares one configuration; each window construction
        /// replaces it.
        /// </summary>
        public static Configuration Configuration { get; set; }

        public LicenceInformation LicenceInformation { get; set; }

        public int StudentCount { get; set; }

        public List<Offering> DropDownOfferings { get; set; }
        public List<SchoolClass> DropDownSchoolClasses { get; set; }

        /// <summary>
        /// Reads LicenceInformation, so it depends on the licence test in the constructor having
        /// set that property.
        /// </summary>
        public string WindowTitle { get { return string.Format("{0} - {1}", Consts.APP_TITLE, LicenceInformation.LicenceOwner); } }

        /// <summary>
        /// An exception anywhere in the setup below skips all remaining steps and is shown as a
        /// message with its stack trace; the constructor still returns normally.
        /// </summary>
        public MainWindow() {
            try {
                Configuration = new Configuration();

                // Settings are read by name and cast directly, so a missing name or a value of
                // another type throws and ends up in the catch below.
                Configuration.KeyAG = (int)Properties.Settings.Default["KeyAG"];
                Configuration.KeyTeacherFactor = (int)Properties.Settings.Default["KeyTeacherFactor"];
                Configuration.KeyLearnTime = (int)Properties.Settings.Default["KeyLearnTime"];
                Configuration.KeyLunch = (int)Properties.Settings.Default["KeyLunch"];
                Configuration.KeyGroup = (int)Properties.Settings.Default["KeyGroup"];
                Configuration.FactorSpecialEducation = (int)Properties.Settings.Default["FactorSpecialEducation"];
                Configuration.LicenceKey = (string)Properties.Settings.Default["LicenceKey"];
                Configuration.HeadingForegroundColorString = (string)Properties.Settings.Default["HeadingForegroundColorString"];
                Configuration.HeadingBackgroundColorString = (string)Properties.Settings.Default["HeadingBackgroundColorString"];
                Configuration.HeaderRowForegroundColorString = (string)Properties.Settings.Default["HeaderRowForegroundColorString"];
                Configuration.HeaderRowBackgroundColorString = (string)Properties.Settings.Default["HeaderRowBackgroundColorString"];
                Configuration.EvenRowForegroundColorString = (string)Properties.Settings.Default["EvenRowForegroundColorString"];
                Configuration.EvenRowBackgroundColorString = (string)Properties.Settings.Default["EvenRowBackgroundColorString"];
                Configuration.OddRowForegroundColorString = (string)Properties.Settings.Default["OddRowForegroundColorString"];
                Configuration.OddRowBackgroundColorString = (string)Properties.Settings.Default["OddRowBackgroundColorString"];

                Configuration.AgBackgroundColorString = (string)Properties.Settings.Default["AgBackgroundColorString"];
                Configuration.LunchBackgroundColorString = (string)Properties.Settings.Default["LunchBackgroundColorString"];
                Configuration.LearntimeBackgroundColorString = (string)Properties.Settings.Default["LearntimeBackgroundColorString"];
                Configuration.GroupBackgroundColorString = (string)Properties.Settings.Default["GroupBackgroundColorString"];

                // The connection string is kept whole, prefix included; DbFileOpenBtn_Click strips
                // "Data Source=" when it needs the folder.
                Configuration.DatabasePath = ConfigurationManager.ConnectionStrings["SQLiteConnection"].ConnectionString;
                Configuration.OnlineManualUrl = ConfigurationManager.AppSettings["onlinedoc.url"];
                // A missing visibility setting falls back to "Hidden", while a missing URL stays
                // null because AppSettings returns null for absent keys.
                Configuration.OnlineManualVisibility = ConfigurationManager.AppSettings["onlinedoc.visibility"] ?? "Hidden";
                // The version text comes from an embedded resource; see ReadResource for how its
                // name is formed.
                Configuration.AppVersion = ReadResource("version.txt");
                // Convert.ToBoolean accepts a stored bool or text such as "True", and a null
                // setting gives false.
                Configuration.ShowGroupUntil13 = Convert.ToBoolean(Properties.Settings.Default["ShowGroupUntil13"]);

                Configuration.PrintCharts = false;

                Configuration.LetterToParentsHeading = (string)Properties.Settings.Default["LetterToParentsHeading"];
                Configuration.LetterToParentsText = (string)Properties.Settings.Default["LetterToParentsText"];
                Configuration.LetterToParentsEnding = (string)Properties.Settings.Default["LetterToParentsEnding"];

                ShowPdf = new ShowPdfCommand(this);

                RefreshStudents = new RefreshStudentsCommand(this);
                RefreshSchoolClasses = new RefreshSchoolClassesCommand(this);
                RefreshTeachers = new RefreshTeachersCommand(this);
                RefreshOfferings = new RefreshOfferingsCommand(this);

                NewStudent = new NewStudentCommand(this);
                EditStudent = new EditStudentCommand(this);

                NewTeacher = new NewTeacherCommand(this);
                EditTeacher = new EditTeacherCommand(this);

                NewSchoolClass = new NewSchoolClassCommand(this);
                EditSchoolClass = new EditSchoolClassCommand(this);

                NewOffering = new NewOfferingCommand(this);
                EditOffering = new EditOfferingCommand(this);
                CopyOffering = new CopyOfferingCommand(this);

                RestoreData = new RestoreDataCommand(this);
                SaveData = new SaveDataCommand(this);
                SaveConfiguration = new SaveConfigurationCommand(this);

                ImportDanis = new ImportDanisCommand(this);
                ImportWinSchool = new ImportWinSchoolCommand(this);
                ImportSibank = new ImportSibankCommand(this);
                ImportMagellan = new ImportMagellanCommand(this);
                ImportLuSD = new ImportLuSDCommand(this);

                // The licence is tested after the commands exist and before the collections are
                // created; WindowTitle needs the result.
                this.LicenceInformation = LicenceTester.TestLicence(this);

                UpdateChecker.CheckForUpdate();

                // The collections are created before InitializeComponent and SetSortDescriptors
                // run.
                Teachers = new PersistableObservableCollection<Teacher>();
                Students = new PersistableObservableCollection<Student>();
                SchoolClasses = new PersistableObservableCollection<SchoolClass>();
                Offerings = new PersistableObservableCollection<Offering>();
                BackupInfos = new BackupCollection<BackupInfo>();

                // ToList copies the sorted items at this moment, so these drop-down lists do not
                // follow later changes to Offerings or SchoolClasses.
                DropDownOfferings = Offerings.OrderBy((o) => o.Acronym).ToList();
                DropDownSchoolClasses = SchoolClasses.OrderBy((o) => o.Name).ToList();

                Report = new Report();

                // Overrides the default frame rate metadata for every Timeline in the process, so
                // animations that set no rate of their own run at 30 frames per second.
                Timeline.DesiredFrameRateProperty.OverrideMetadata(typeof(Timeline), new FrameworkPropertyMetadata { DefaultValue = 30 });
                StyleManager.ApplicationTheme = new Windows8Theme();

                // InitializeComponent creates the named grids, so SetSortDescriptors has to run
                // after it.
                InitializeComponent();
                SetSortDescriptors();

            } catch (Exception e) {
                MessageBox.Show(this, "Ein interner Fehler trat auf:\n" + e.StackTrace, "Fehler");
            }
        }

        /// <summary>
        /// Descriptors are added in order: the first is the primary key and later ones break ties.
        /// Students, for example, sort by class name and then by last name within each class.
        /// </summary>
        private void SetSortDescriptors() {

            // Newest backups first.
            BackupInfosGridView.SortDescriptors.Add(new SortDescriptor() { Member = "CreateDate", SortDirection = ListSortDirection.Descending });


            TeacherGridView.SortDescriptors.Add(new SortDescriptor() { Member = "Name", SortDirection = ListSortDirection.Ascending });
            SchoolClassGridView.SortDescriptors.Add(new SortDescriptor() { Member = "Name", SortDirection = ListSortDirection.Ascending });

            StudentGridView.SortDescriptors.Add(new ColumnSortDescriptor() { Column = StudentGridView.Columns["SchoolClass.Name"], SortDirection = ListSortDirection.Ascending });
            StudentGridView.SortDescriptors.Add(new SortDescriptor() { Member = "LastName", SortDirection = ListSortDirection.Ascending } );

            // Offerings sort by type, then acronym, then day, so one acronym offered on several
            // days appears as a block within its type.
            OfferingGridView.SortDescriptors.Add(new SortDescriptor() { Member = "OfferingType", SortDirection = ListSortDirection.Ascending });
            OfferingGridView.SortDescriptors.Add(new SortDescriptor() { Member = "Acronym", SortDirection = ListSortDirection.Ascending });
            OfferingGridView.SortDescriptors.Add(new SortDescriptor() { Member = "Day", SortDirection = ListSortDirection.Ascending });
        }

        /// <summary>
        /// Stores a teacher row once editing ends with data. Grid row edits pass false here, while
        /// paste and undo on students pass true.
        /// </summary>
        private void TeacherGridView_RowEditEnded(object sender, GridViewRowEditEndedEventArgs e) {
            if (e.NewData != null) {
                Teachers.InsertOrUpdate(e.NewData as Teacher, false);
            }
        }

        private void TeacherGridView_Deleting(object sender, GridViewDeletingEventArgs e) {

            // Cancelled at once, as Confirm may return before the answer: the callback deletes.
            e.Cancel = true;
            RadWindow.Confirm(new DialogParameters { Header = Consts.APP_TITLE, Content = "Markierten Datensatz wirklich löschen?", Closed = delegate (object o, WindowClosedEventArgs args)
            {
                if (args.DialogResult == false) {
                    e.Cancel = true;
                    return;
                }
                // Every selected item is deleted, so a multi-row selection removes all of its rows
                // after a single confirmation.
                foreach (Teacher teacher in e.Items.Select((object item) => item as Teacher)) {
                    Teachers.Delete(teacher);
                }
            } });

        }

        private void SchoolClassGridView_RowEditEnded(object sender, GridViewRowEditEndedEventArgs e) {
            if (e.NewData != null) {
                SchoolClasses.InsertOrUpdate(e.NewData as SchoolClass, false);
            }
        }

        /// <summary>
        /// Deletes a class after confirmation. When pupils reference the class, a second
        /// confirmation deletes those pupils first and then the class.
        /// </summary>
        private void SchoolClassGridView_Deleting(object sender, GridViewDeletingEventArgs e) {

            bool deleteClass = false;


            // Cancelled at once, as Confirm may return before the answer: the callback deletes.
            e.Cancel = true;
            RadWindow.Confirm(new DialogParameters { Header = Consts.APP_TITLE, Content = "Markierten Datensatz wirklich löschen?", Closed = delegate (object o, WindowClosedEventArgs args)
            {
                if (args.DialogResult == false) {
                    deleteClass = false;
                    e.Cancel = true;
                    return;
                }

                deleteClass = true;

                // Only one selected class is handled: SingleOrDefault allows at most one item.
                SchoolClass entity = e.Items.Select((object item) => item as SchoolClass).SingleOrDefault();

                // Pupils are linked through SchoolClassId. For example, 3 linked pupils open the
                // second dialog naming the class and the number 3.
                var count = Students.Count((Student s) => s.SchoolClassId == entity.Id);

                if (count > 0) {
                    RadWindow.Confirm(new DialogParameters {
                        Header = Consts.APP_TITLE,
                        Content = String.Format("Die Klasse {0} ist mit {1} Kindern verknüpft, die gelöscht werden würden.\nSollen die Klasse und Kinder wirklich gelöscht werden?", entity.Name, count),
                        Closed = delegate (object o2, WindowClosedEventArgs args2)
                        {
                            if (args2.DialogResult == false) {
                                e.Cancel = true;
                                deleteClass = false;
                                return;
                            }

                            deleteClass = true;

                            UIServices.SetBusyState();

                            // ToList snapshots the matching pupils first, because Delete changes
                            // Students while the loop runs.
                            foreach (Student student in Students.Where((Student s) => s.SchoolClassId == entity.Id).ToList()) {
                                Students.Delete(student);
                            }
                            SchoolClasses.Delete(entity);

                        }
                    });
                }

                // A class with pupils is deleted in the second dialog's callback, once it is answered.
                if (deleteClass && count == 0) {
                    SchoolClasses.Delete(entity);
                }


            } });

        }

        /// <summary>
        /// Rejects a name already used by a class. An unchanged name passes: editing "3a" to "3a"
        /// makes OldValue equal NewValue. The match is exact, so "3A" is accepted next to "3a".
        /// </summary>
        private void SchoolClassGridView_CellValidating(object sender, GridViewCellValidatingEventArgs e) {
            if (e.NewValue == null) {
                return;
            }
            if (e.Cell.Column.UniqueName == "Name" && SchoolClasses.Any((SchoolClass sc) => sc.Name == e.NewValue.ToString()) && !Equals(e.OldValue, e.NewValue)) {
                e.IsValid = false;
                e.ErrorMessage = "Klasse existiert bereits";
            }
        }

        /// <summary>
        /// Only the Day column is checked here; acronym edits pass this handler without a check.
        /// </summary>
        private void OfferingGridView_CellValidating(object sender, GridViewCellValidatingEventArgs e) {
            if (e.Cell.Column.UniqueName == "Day") {
                Offering offering = (e.Row.Item as Offering);
                // The edited row still holds its old day here, so any offering with the same
                // acronym on the new day is a duplicate. Keeping the same day never fails.
                if (Offerings.Count((Offering o) => o.Acronym == offering.Acronym && o.Day == (Day)e.NewValue) >= 1 && !Equals(e.NewValue, e.OldValue)) {
                    e.IsValid = false;
                    e.ErrorMessage = "Es gibt bereits ein Angebot mit diesem Kürzel an diesem Tag";
                }
            }
        }

        /// <summary>
        /// Students are reloaded right after an offering is saved, since they reference offerings
        /// through their participations.
        /// </summary>
        private void OfferingGridView_RowEditEnded(object sender, GridViewRowEditEndedEventArgs e) {
            if (e.NewData != null) {
                Offerings.InsertOrUpdate(e.NewData as Offering, false);
                Students.Reload();
            }
        }

        private void OfferingGridView_Deleting(object sender, GridViewDeletingEventArgs e) {
            // Cancelled at once, as Confirm may return before the answer: the callback deletes.
            e.Cancel = true;
            RadWindow.Confirm(new DialogParameters { Header = Consts.APP_TITLE, Content = "Markierten Datensatz wirklich löschen?", Closed = delegate (object o, WindowClosedEventArgs args)
            {
                if (args.DialogResult == false) {
                    e.Cancel = true;
                    return;
                }
                // Students are reloaded once for each deleted offering, inside the loop.
                foreach (Offering offering in e.Items.Select((object item) => item as Offering)) {
                    Offerings.Delete(offering);
                    Students.Reload();
                }
            } });
        }

        private void StudentGridView_Deleting(object sender, GridViewDeletingEventArgs e) {

            // Cancelled at once, as Confirm may return before the answer: the callback deletes.
            e.Cancel = true;
            RadWindow.Confirm(new DialogParameters { Header = Consts.APP_TITLE, Content = "Markierten Datensatz wirklich löschen?", Closed = delegate (object o, WindowClosedEventArgs args)
            {
                if (args.DialogResult == false) {
                    e.Cancel = true;
                    return;
                }
                foreach (Student selectedStudent in e.Items.Select((object item) => item as Student)) {
                    Students.Delete(selectedStudent);
                }
            } });

        }

        private void StudentGridView_RowEditEnded(object sender, GridViewRowEditEndedEventArgs e) {
            if (e.NewData != null) {
                Students.InsertOrUpdate(e.NewData as Student, false);
            }
        }

        /// <summary>
        /// The edit dialog opens only from read-only columns; a double-click on an editable cell
        /// does not open it.
        /// </summary>
        private void StudentGridView_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            if ((sender as RadGridView).CurrentCell != null && (sender as RadGridView).CurrentCell.Column.IsReadOnly) {
                EditStudent.Execute(null);
            }
        }

        /// <summary>
        /// The other grids open their edit command on any double-click, with no column check.
        /// </summary>
        private void TeacherGridView_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            EditTeacher.Execute(null);
        }

        private void SchoolClassGridView_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            EditSchoolClass.Execute(null);
        }

        private void OfferingGridView_MouseDoubleClick(object sender, MouseButtonEventArgs e) {
            EditOffering.Execute(null);
        }

        private void StudentGridView_CellLoaded(object sender, CellEventArgs args) {

            // The tint is applied only when both the stored cell container and its data item
            // match. The stored container, recycled for another student, gets its untinted look
            // back, so the orange marker does not move with it.
            if (args.Cell != null && args.Cell.DataContext != null && args.Cell.DataContext == copyCellData && args.Cell == copyCell) {
                args.Cell.Background = new SolidColorBrush(Colors.DarkOrange);
            } else if (args.Cell != null && args.Cell == copyCell) {
                args.Cell.Background = defaultBrush;
            }

            // Every loaded cell gets the system text colour, which removes the orange text set
            // after a paste whenever the cell is loaded again; the undo button depends on that
            // text colour.
            args.Cell.Foreground = SystemColors.ControlTextBrush;

        }

        /// <summary>
        /// Undo is offered only on a cell whose text is DarkOrange, as set after a paste. A
        /// SolidColorBrush prints as its colour's hex text, the same as Color.ToString, so equal
        /// colours match in this string compare.
        /// </summary>
        private void StudentGridView_CurrentCellChanged(object sender, GridViewCurrentCellChangedEventArgs e) {
            UndoButton.IsEnabled = StudentGridView.CurrentCell != null && StudentGridView.CurrentCell.Foreground.ToString() == Colors.DarkOrange.ToString();
        }

        private void StudentGridView_SelectedCellsChanged(object sender, GridViewSelectedCellsChangedEventArgs e) {
            // Same check as CurrentCellChanged, so a change of selection updates the button as
            // well.
            UndoButton.IsEnabled = StudentGridView.CurrentCell != null && StudentGridView.CurrentCell.Foreground.ToString() == Colors.DarkOrange.ToString();
        }

        /// <summary>
        /// A right double-click on a student's day cell does one of three things. On the source
        /// cell again it ends copy mode. On a cell with offerings that day while copy mode is off
        /// it starts copying. In every other case it pastes the clipboard's offerings onto that
        /// cell's day.
        /// </summary>
        private void StudentGridView_MouseRightButtonDown(object sender, MouseButtonEventArgs e) {

            // A single click does nothing.
            if (e.ClickCount < 2) {
                return;
            }

            // Nothing happens without a current cell or while the current cell is being edited.
            if (StudentGridView.CurrentCell == null || StudentGridView.CurrentCell.IsInEditMode) {
                return;
            }

            // The clicked cell is made current and selected first, so the steps below and
            // UndoButton_Click, which reads SelectedItem, work on that cell.
            if (e.OriginalSource is FrameworkElement) {
                var cell = (e.OriginalSource as FrameworkElement).ParentOfType<GridViewCell>();
                if (cell != null) {
                    cell.IsCurrent = true;
                    cell.IsSelected = true;
                }
            }


            // Captured once, before any cell has been tinted, so it holds the plain background.
            if (defaultBrush == null) {
                defaultBrush = StudentGridView.CurrentCell.Background;
            }

            Student student = StudentGridView.CurrentCell.DataContext as Student;
            if (student == null) {
                return;
            }

            // The day comes from the column header text. A header that is not a weekday name gives
            // null, which matches no offering's day.
            string column = StudentGridView.CurrentCell.Column.Header.ToString();
            Day? selectedDay = HeaderToDay(column);

            // A cell can start copying only when copy mode is off and the student has at least one
            // offering on that day.
            bool selectedCellIsValidCopyTarget = student.Participations.Any((Participation p) => p.Offering.Day == selectedDay) && copyCell == null;

            // Clicking the source cell again ends copy mode: the tint, the stored cell and the
            // clipboard are cleared, the button gets its idle look back and the tabs are enabled
            // again.
            if (copyCell != null && copyCell == StudentGridView.CurrentCell) {

                copyCell.Background = defaultBrush;
                copyCell = null;

                copyCellData = null;
                Clipboard.Clear();

                var imageAwesome = CopyButton.Content as ImageAwesome;
                imageAwesome.Foreground = Brushes.Orange;
                CopyButton.Text = "--";
                imageAwesome.Icon = FontAwesomeIcon.Copy;

                CopyGroup.Header = "Kopiermodus (inaktiv)";

                Cursor = Cursors.Arrow;

                EnableTabs(true);

            } else if (selectedCellIsValidCopyTarget) {

                // The source cell is tinted and stored together with its data item, so CellLoaded
                // can keep the tint on the right student.
                StudentGridView.CurrentCell.Background = new SolidColorBrush(Colors.DarkOrange);
                copyCell = StudentGridView.CurrentCell;
                copyCellData = copyCell.DataContext;

                UIServices.SetBusyState();
                // Only the acronyms of the day's offerings are copied. Example: Monday offerings
                // AG1 and LZ give two CopyItems and the preview text "AG1/LZ".
                Offering[] cellOfferings = student.Participations.Select((Participation p) => p.Offering).ToArray();

                List<CopyItem> copyItems = new List<CopyItem>();

                foreach (Offering offering in cellOfferings.Where((Offering o) => o.Day == selectedDay).ToArray()) {
                    copyItems.Add(new CopyItem() { Acronym = offering.Acronym });
                }

                String tooltipText = CreatePreviewCopy(copyItems.ToArray());
                DataObject content = new DataObject();
                // The data format is the full type name of CopyItem, the same key the paste branch
                // looks for.
                content.SetData(typeof(CopyItem).FullName, copyItems.ToArray());

                // With false, the clipboard does not keep the data after the application exits.
                Clipboard.SetDataObject(content, false);                

                Cursor = Cursors.Cross;

                CopyButton.Text = tooltipText + "\r\nwird kopiert";
                var imageAwesome = CopyButton.Content as ImageAwesome;
                imageAwesome.Foreground = Brushes.OrangeRed;
                imageAwesome.Icon = FontAwesomeIcon.Paste;

                CopyGroup.Header = "Kopiermodus (aktiv)";

                // The other tabs and the ribbon stay disabled until the source cell is clicked
                // again.
                EnableTabs(false);

            } else {

                // The paste branch runs while copy mode is on for any cell other than the source,
                // and also when copy mode is off and the cell has no offering that day. It acts
                // only when the clipboard holds CopyItem data.
                UIServices.SetBusyState();
                IDataObject obj = Clipboard.GetDataObject();
                if (obj != null) {

                    String dataKey = typeof(CopyItem).FullName;

                    if (obj.GetDataPresent(dataKey)) {

                        // Before the day is replaced, its current participations are saved for
                        // UndoButton_Click as new Participation objects that carry only Offering
                        // and OfferingId.
                        List<Participation> participationsCurrentDay = student.Participations.Where((Participation p) => p.Offering.Day == selectedDay).ToList();

                        if (student.OldParticipations == null) {
                            student.OldParticipations = new List<Participation>();
                        }
                        // A later paste on the same day replaces what an earlier one saved.
                        student.OldParticipations.RemoveAll((Participation p) => p.Offering.Day == selectedDay);

                        foreach (var p in participationsCurrentDay) {
                            var oldParticipation = new Participation();
                            oldParticipation.Offering = p.Offering;
                            oldParticipation.OfferingId = p.OfferingId;
                            student.OldParticipations.Add(oldParticipation);
                        }

                        // The day is emptied before the clipboard data is checked. If that data is
                        // null or empty, the emptied day stays in memory but nothing is saved.
                        student.Participations.RemoveAll((Participation p) => p.Offering.Day == selectedDay);

                        var data = obj.GetData(dataKey) as CopyItem[];

                        if (data != null && data.Count() != 0) {

                            foreach (var o in data) {

                                // Offerings are matched by acronym on the target day. Example:
                                // pasting AG1/LZ from Monday onto Tuesday adds Tuesday's AG1 and
                                // LZ, and an acronym with no Tuesday offering is skipped.
                                var newOffering = Offerings.Where((no) => no.Acronym == o.Acronym && no.Day == selectedDay).FirstOrDefault();
                                if (newOffering != null) {
                                    Participation participation = new Participation();
                                    participation.Offering = newOffering;
                                    participation.OfferingId = newOffering.Id;
                                    student.AddParticipation(participation);
                                }

                            }

                            // true is passed here, as in undo, while grid row edits pass false.
                            Students.InsertOrUpdate(student, true);

                            // Orange text marks the pasted cell; the current-cell handlers enable
                            // Undo because of it.
                            StudentGridView.CurrentCell.Foreground = new SolidColorBrush(Colors.DarkOrange);

                        }
                    }
                }
            }
        }

        /// <summary>
        /// Switches the listed tabs and the ribbon; the students tab is not among them, so copy
        /// mode stays on the student grid.
        /// </summary>
        private void EnableTabs(bool enabled) {
            TeachersTab.IsEnabled = enabled;
            ClassesTabs.IsEnabled = enabled;
            OfferingsTab.IsEnabled = enabled;
            Reports.IsEnabled = enabled;
            AdministrationTab.IsEnabled = enabled;
            AboutTab.IsEnabled = enabled;

            MainRibbon.IsEnabled = enabled;

            VorlagenTab.IsEnabled = enabled;
            BackupTab.IsEnabled = enabled;

        }

        /// <summary>
        /// Joins the acronyms with slashes, in array order, for the copy button text.
        /// </summary>
        private string CreatePreviewCopy(CopyItem[] cellOfferings) {
            return string.Join("/", cellOfferings.Select((CopyItem p) => p.Acronym));
        }

        /// <summary>
        /// Maps the German weekday column headers to Day; any other header returns null.
        /// </summary>
        private Day? HeaderToDay(string column) {
            Day? day = null;
            switch (column) {
                case "Montag":
                    day = Day.MONDAY;
                    break;
                case "Dienstag":
                    day = Day.TUESDAY;
                    break;
                case "Mittwoch":
                    day = Day.WEDNESDAY;
                    break;
                case "Donnerstag":
                    day = Day.THURSDAY;
                    break;
                case "Freitag":
                    day = Day.FRIDAY;
                    break;
            }
            return day;
        }

        /// <summary>
        /// Opens the link's absolute URI through the shell and marks the event handled.
        /// </summary>
        void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e) {
            Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
            e.Handled = true;
        }

        /// <summary>
        /// Removes the offerings of every student after two confirmations. Each student is saved
        /// directly through the repository, and Rebind then refreshes the grid.
        /// </summary>
        private void ClearButton_Click(object sender, RoutedEventArgs e) {

            // Only an explicit false stops here; any other result goes on to the next step.
            bool? result = new MessageWindow(this, "Möchten Sie wirklich alle Angebote der Kinder entfernen?", MessageBoxButton.OKCancel).ShowDialog();
            if (result == false) {
                return;
            }

            result = new MessageWindow(this, "Zu Ihrer Sicherheit:\r\nWenn Sie diesen Dialog bestätigen, dann wird die Angebotsverteilung der Kinder geleert werden. Dies ergibt in der Regel nur bei einem Schuljahreswechsel Sinn.\r\n\r\nMöchten Sie wirklich forfahren?", MessageBoxButton.OKCancel).ShowDialog();
            if (result == false) {
                return;
            }

            UIServices.SetBusyState();
            foreach (Student student in Students) {
                student.Participations.Clear();
                Repository.GetInstance().InsertOrUpdate(student);
            }
            StudentGridView.Rebind();

        }

        /// <summary>
        /// Shows each column that has a non-blank header, plus the delete column, and hides the
        /// rest.
        /// </summary>
        private void WeekGridView_Click(object sender, RoutedEventArgs e) {
            UIServices.SetBusyState();
            foreach (GridViewColumn column in StudentGridView.Columns) {
                column.IsVisible = !string.IsNullOrWhiteSpace((string)column.Header) || column is DeleteButtonColumn;
            }
        }

        private void PresenceGridView_Click(object sender, RoutedEventArgs e) {
            // A column is hidden when its header text occurs anywhere in this string, for example
            // "Mittwoch" or "GT". Columns without a header are hidden too, and the delete column
            // always stays visible.
            string toHide = "MontagDienstagMittwochDonnerstagFreitagGT*";
            UIServices.SetBusyState();
            foreach (GridViewColumn column in StudentGridView.Columns) {
                // Sonderfall: die Löschen-Spalte bleibt sichtbar
                column.IsVisible = (column.Header != null && !toHide.Contains(column.Header.ToString())) || column is DeleteButtonColumn;
            }
        }

        /// <summary>
        /// Lets the user pick another database file. A different choice is stored and the window
        /// closes, as the message tells the user.
        /// </summary>
        private void DbFileOpenBtn_Click(object sender, RoutedEventArgs e) {

            // Strips the "Data Source=" prefix from the connection string to get the file path;
            // the dialog opens in that file's folder.
            String initialDir = new FileInfo(Configuration.DatabasePath.Replace("Data Source=", "")).DirectoryName;

            OpenFileDialog diag = new OpenFileDialog();
            diag.InitialDirectory = initialDir;
            diag.DefaultExt = ".valrelio";
            diag.Filter = "VALRELIO Dateien (*.valrelio)|*.valrelio";
            bool? openFile = diag.ShowDialog();

            if (openFile == true) {

                String path = diag.FileName;

                // Choosing the file already in use changes nothing and leaves the window open.
                if (Configuration.DatabasePathNormalized != path) {
                    Configuration.UpdateDatabaseLocation(path);
                    new MessageWindow(this, "Datenbank-Ort erfolgreich geändert. Die Anwendung wird nun geschlossen", MessageBoxButton.OK).ShowDialog();
                    this.Close();
                }
            }
        }

        /// <summary>
        /// The print buttons close the print drop-down first, then show a modal preview of a
        /// printer object built from a grid or from the collections.
        /// </summary>
        private void StudentGridPrintButton_Click(object sender, RoutedEventArgs e) {
            PrintDropDownButton.IsOpen = false;
            new VALRELIO.DialogWindows.PrintPreviewWindow(new GridViewPrinter(Configuration, StudentGridView, LicenceInformation.LicenceOwner, string.Format("Kinder - {0}", LicenceInformation.LicenceOwner), null, true), Orientation.PORTRAIT).ShowDialog();
        }

        private void StudentGridPrintWithHeadingButton_Click(object sender, RoutedEventArgs e) {
            PrintDropDownButton.IsOpen = false;

            // A null result stops printing. Otherwise the first entry is the heading and the last
            // entry is the optional text.
            string[] result = new InputDialog(this, "Bitte geben Sie eine Überschrift ein, die auf dem Ausdruck erscheint", "Optional: Hier können Sie Text eingeben, der unter der Überschrift erscheint").ShowDialogAndReturnValue();
            if (result == null) {
                return;
            }

            string heading = result.First();
            string text = result.Last();

            new VALRELIO.DialogWindows.PrintPreviewWindow(new GridViewPrinter(Configuration, StudentGridView, LicenceInformation.LicenceOwner, heading, text, true), Orientation.PORTRAIT).ShowDialog();
        }

        private void TeacherGridPrintButton_Click(object sender, RoutedEventArgs e) {
            new VALRELIO.DialogWindows.PrintPreviewWindow(new GridViewPrinter(Configuration, TeacherGridView, LicenceInformation.LicenceOwner, string.Format("Lehrkräfte - {0}", LicenceInformation.LicenceOwner), null, true), Orientation.PORTRAIT).ShowDialog();
        }

        private void SchoolClassGridPrintButton_Click(object sender, RoutedEventArgs e) {
            new VALRELIO.DialogWindows.PrintPreviewWindow(new GridViewPrinter(Configuration, SchoolClassGridView, LicenceInformation.LicenceOwner, string.Format("Klassen - {0}", LicenceInformation.LicenceOwner), null, true), Orientation.PORTRAIT).ShowDialog();
        }

        private void OfferingGridPrintButton_Click(object sender, RoutedEventArgs e) {
            new VALRELIO.DialogWindows.PrintPreviewWindow(new GridViewPrinter(Configuration, OfferingGridView, LicenceInformation.LicenceOwner, string.Format("Angebote - {0}", LicenceInformation.LicenceOwner), null, true), Orientation.PORTRAIT).ShowDialog();
        }

        /// <summary>
        /// Takes the offerings from the offering grid's Items, the collection its count label
        /// compares with TotalItemCount, whereas OfferingListPrintButton_Click passes the whole
        /// Offerings collection.
        /// </summary>
        private void OfferingDetailGridPrintButton_Click(object sender, RoutedEventArgs e) {

            List<Offering> offerings = new List<Offering>();
            foreach (object o in OfferingGridView.Items) {
                offerings.Add((Offering)o);
            }

            new VALRELIO.DialogWindows.PrintPreviewWindow(new OfferingListPrinter(Configuration, Students, offerings, LicenceInformation.LicenceOwner), Orientation.PORTRAIT).ShowDialog();
        }

        /// <summary>
        /// Reads the student grid's Items, the collection its count label compares with
        /// TotalItemCount, so the list follows the grid's filters; the as-cast gives null for any
        /// item that is not a Student.
        /// </summary>
        private List<Student> GetVisibleStudents() {
            List<Student> dataSource = new List<Student>();
            foreach (object item in StudentGridView.Items) {
                dataSource.Add(item as Student);
            }
            return dataSource;
        }

        /// <summary>
        /// Route cards get only the listed students but the full Offerings collection.
        /// </summary>
        private void RouteCardPrintButton_Click(object sender, RoutedEventArgs e) {
            PrintDropDownButton.IsOpen = false;
            new VALRELIO.DialogWindows.PrintPreviewWindow(new RouteCardPrinter(Configuration, GetVisibleStudents(), Offerings, LicenceInformation.LicenceOwner), Orientation.LANDSCAPE).ShowDialog();
        }

        private void ClassListPrintButton_Click(object sender, RoutedEventArgs e) {
            PrintDropDownButton.IsOpen = false;
            new VALRELIO.DialogWindows.PrintPreviewWindow(new ClassListPrinter(Configuration, StudentGridView, LicenceInformation.LicenceOwner), Orientation.PORTRAIT).ShowDialog();
        }

        private void OfferingListPrintButton_Click(object sender, RoutedEventArgs e) {
            PrintDropDownButton.IsOpen = false;
            new VALRELIO.DialogWindows.PrintPreviewWindow(new OfferingListPrinter(Configuration, Students, Offerings, LicenceInformation.LicenceOwner), Orientation.PORTRAIT).ShowDialog();
        }

        /// <summary>
        /// Each typed list passes Offerings filtered to one OfferingType; learn-time offerings are
        /// also printed through OfferingList2Printer.
        /// </summary>
        private void OfferingLunchListPrintButton_Click(object sender, RoutedEventArgs e) {
            PrintDropDownButton.IsOpen = false;
            new VALRELIO.DialogWindows.PrintPreviewWindow(new OfferingListPrinter(Configuration, Students, Offerings.Where((o) => o.OfferingType == OfferingType.LUNCH), LicenceInformation.LicenceOwner), Orientation.PORTRAIT).ShowDialog();
        }
        private void OfferingAGListPrintButton_Click(object sender, RoutedEventArgs e) {
            PrintDropDownButton.IsOpen = false;
            new VALRELIO.DialogWindows.PrintPreviewWindow(new OfferingListPrinter(Configuration, Students, Offerings.Where((o) => o.OfferingType == OfferingType.AG), LicenceInformation.LicenceOwner), Orientation.PORTRAIT).ShowDialog();
        }
        private void OfferingGroupUntilListPrintButton_Click(object sender, RoutedEventArgs e) {
            PrintDropDownButton.IsOpen = false;
            new VALRELIO.DialogWindows.PrintPreviewWindow(new OfferingListPrinter(Configuration, Students, Offerings.Where((o) => o.OfferingType == OfferingType.GROUP_UNTIL_13), LicenceInformation.LicenceOwner), Orientation.PORTRAIT).ShowDialog();
        }

        private void OfferingLearntimeListPrintButton_Click(object sender, RoutedEventArgs e) {
            PrintDropDownButton.IsOpen = false;
            new VALRELIO.DialogWindows.PrintPreviewWindow(new OfferingListPrinter(Configuration, Students, Offerings.Where((o) => o.OfferingType == OfferingType.LEARN_TIME), LicenceInformation.LicenceOwner), Orientation.PORTRAIT).ShowDialog();
        }

        private void OfferingLearntimeList2PrintButton_Click(object sender, RoutedEventArgs e) {
            PrintDropDownButton.IsOpen = false;
            new VALRELIO.DialogWindows.PrintPreviewWindow(new OfferingList2Printer(Configuration, Students, Offerings.Where((o) => o.OfferingType == OfferingType.LEARN_TIME), LicenceInformation.LicenceOwner), Orientation.PORTRAIT).ShowDialog();
        }

        /// <summary>
        /// Same source as GetVisibleStudents, but each item is cast to Student directly, so a
        /// non-Student item throws here instead of giving null.
        /// </summary>
        private void LetterToParentsPrintButton_Click(object sender, RoutedEventArgs e) {
            PrintDropDownButton.IsOpen = false;

            List<Student> dataSource = new List<Student>();
            foreach (Student item in StudentGridView.Items) {
                dataSource.Add(item);
            }

            new VALRELIO.DialogWindows.PrintPreviewWindow(new LetterToParentsPrinter(Configuration, dataSource, LicenceInformation.LicenceOwner), Orientation.LANDSCAPE).ShowDialog();
        }

        /// <summary>
        /// Prints from the four report tables and Report, which RadTabControl_SelectionChanged
        /// refreshes when the reports tab opens.
        /// </summary>
        private void PrintFullTimeOverviewButton_Click(object sender, RoutedEventArgs e) {

            new VALRELIO.DialogWindows.PrintPreviewWindow(new FullTimeOverviewPrinter(Configuration, LearntimeTable, AgGroupTable, LunchTable, GroupTable, Report, LicenceInformation.LicenceOwner), Orientation.PORTRAIT).ShowDialog();
        }

        private void PrintFulltimeStudentCountOverviewButton_Click(object sender, RoutedEventArgs e) {

            new VALRELIO.DialogWindows.PrintPreviewWindow(new FulltimeStudentCountPrinter(Configuration, FulltimeStudentCountGridView, Report, LicenceInformation.LicenceOwner), Orientation.PORTRAIT).ShowDialog();

        }

        /// <summary>
        /// Prints from copies of the whole collections rather than from the grid, so grid filters
        /// do not apply.
        /// </summary>
        private void PrintOverviewButton_Click(object sender, RoutedEventArgs e) {

            new VALRELIO.DialogWindows.PrintPreviewWindow(new OverviewPrinter(Configuration, Students.ToList(), Offerings.ToList(), LicenceInformation.LicenceOwner), Orientation.LANDSCAPE).ShowDialog();
        }

        /// <summary>
        /// Filters the student grid by SchoolClassId to the chosen class and switches to the
        /// students tab. Existing filters are cleared first, so only one report filter applies at a
        /// time, and no chosen class does nothing.
        /// </summary>
        private void ShowSchoolClassesOverviewButton_Click(object sender, RoutedEventArgs e) {
            var selectedClass = SchoolClassComboBox.SelectedValue as SchoolClass;
            if (selectedClass == null) {
                return;
            }

            StudentGridView.FilterDescriptors.Clear();

            StudentGridView.FilterDescriptors.Add(new FilterDescriptor() { Member= "SchoolClassId", Operator = FilterOperator.IsEqualTo, Value = selectedClass.Id });

            StudentsTabItem.IsSelected = true;
        }


        private void ResetSchoolClassesOverviewButton_Click(object sender, RoutedEventArgs e) {
            SchoolClassComboBox.SelectedValue = null;
            StudentGridView.FilterDescriptors.Clear();
        }

        /// <summary>
        /// Keeps students that have a participation whose Offering is the chosen object itself; the
        /// match is by reference, not by acronym or Id.
        /// </summary>
        private void ShowGroupReportButton_Click(object sender, RoutedEventArgs e) {
            var selectedOffering = OfferingComboBox.SelectedValue as Offering;
            if (selectedOffering == null) {
                return;
            }

            StudentGridView.FilterDescriptors.Clear();

            // IsContainedIn keeps the rows whose Id is in this sequence of student ids.
            StudentGridView.FilterDescriptors.Add(
                new FilterDescriptor() {
                    Member = "Id",
                    Operator = FilterOperator.IsContainedIn,
                    Value = Students.Where((s) => s.Participations.Any((p) => p.Offering == selectedOffering)).Select((s) => s.Id)
                }
            );

            StudentsTabItem.IsSelected = true;
        }

        private void ResetGroupReportButton_Click(object sender, RoutedEventArgs e) {
            OfferingComboBox.SelectedValue = null;
            StudentGridView.FilterDescriptors.Clear();
        }

        /// <summary>
        /// Keeps students with a GROUP_UNTIL_13 offering on each of the five weekdays. Example:
        /// such offerings Monday to Thursday but not on Friday leave the student out.
        /// </summary>
        private void ShowNoFulltimeReportButton_Click(object sender, RoutedEventArgs e) {

            StudentGridView.FilterDescriptors.Clear();

            StudentGridView.FilterDescriptors.Add(
                new FilterDescriptor() {
                    Member = "Id",
                    Operator = FilterOperator.IsContainedIn,
                    Value = Students.Where(
                        (s) => s.Participations.Any((p) => p.Offering.Day == Day.MONDAY && p.Offering.OfferingType == OfferingType.GROUP_UNTIL_13) && s.Participations.Any((p) => p.Offering.Day == Day.TUESDAY && p.Offering.OfferingType == OfferingType.GROUP_UNTIL_13)
                         && s.Participations.Any((p) => p.Offering.Day == Day.WEDNESDAY && p.Offering.OfferingType == OfferingType.GROUP_UNTIL_13) && s.Participations.Any((p) => p.Offering.Day == Day.THURSDAY && p.Offering.OfferingType == OfferingType.GROUP_UNTIL_13) && s.Participations.Any((p) => p.Offering.Day == Day.FRIDAY && p.Offering.OfferingType == OfferingType.GROUP_UNTIL_13)).Select((s) => s.Id)
                }
            );

            StudentsTabItem.IsSelected = true;
        }

        /// <summary>
        /// The same test joined with OR: one GROUP_UNTIL_13 offering on any weekday is enough, so
        /// Monday alone qualifies.
        /// </summary>
        private void ShowNoFulltimeReportSomeDaysButton_Click(object sender, RoutedEventArgs e) {

            StudentGridView.FilterDescriptors.Clear();

            StudentGridView.FilterDescriptors.Add(
                new FilterDescriptor() {
                    Member = "Id",
                    Operator = FilterOperator.IsContainedIn,
                    Value = Students.Where(
                        (s) => s.Participations.Any((p) => p.Offering.Day == Day.MONDAY && p.Offering.OfferingType == OfferingType.GROUP_UNTIL_13) || s.Participations.Any((p) => p.Offering.Day == Day.TUESDAY && p.Offering.OfferingType == OfferingType.GROUP_UNTIL_13)
                            || s.Participations.Any((p) => p.Offering.Day == Day.WEDNESDAY && p.Offering.OfferingType == OfferingType.GROUP_UNTIL_13) || s.Participations.Any((p) => p.Offering.Day == Day.THURSDAY && p.Offering.OfferingType == OfferingType.GROUP_UNTIL_13) || s.Participations.Any((p) => p.Offering.Day == Day.FRIDAY && p.Offering.OfferingType == OfferingType.GROUP_UNTIL_13)
                        ).Select((s) => s.Id)
                }
            );

            StudentsTabItem.IsSelected = true;
        }

        private void ResetNoFulltimeReportButton_Click(object sender, RoutedEventArgs e) {
            StudentGridView.FilterDescriptors.Clear();
        }

        private void RemoveFilterButton_Click(object sender, RoutedEventArgs e) {
            StudentGridView.FilterDescriptors.Clear();
        }


        private void RadTabControl_SelectionChanged(object sender, RadSelectionChangedEventArgs e) {

            // Reacts only when exactly one item was added and that item is a RadTabItem; other
            // selection changes are ignored.
            if (e.AddedItems.Count != 1 || !(e.AddedItems[0] is RadTabItem)) {
                return;
            }

            UIServices.SetBusyState();
            Keyboard.ClearFocus();

            // Every opening of the reports tab recomputes Report from all students with the
            // configured keys and redraws the charts, so it reflects edits made on other tabs.
            if ((e.AddedItems[0] as RadTabItem).Name == "Reports") {

                // The teacher factor appears as a percentage; for example, 80 shows "Lehrerstd.
                // (80%)".
                TeacherColHeader.Header = string.Format("Lehrerstd. ({0}%)", Configuration.KeyTeacherFactor);

                // The hint is shown when at least one class is marked Absent.
                AbsentHintBorder.Visibility = SchoolClasses.Any((SchoolClass sc) => sc.Absent) ? Visibility.Visible : Visibility.Collapsed;

                Report.Refresh(Students, Configuration.KeyLunch, Configuration.KeyGroup, Configuration.KeyLearnTime, Configuration.KeyAG, Configuration.FactorSpecialEducation, Configuration.KeyTeacherFactor);

                ChartDrawer.Draw(Report, LunchStudentsChart, LunchGroupsChart, GroupStudentsChart, GroupGroupsChart, LearnTimeStudentsChart, LearnTimeGroupsChart, AgGroupsStudentsChart, AgGroupsGroupsChart, FullTimePieChart, FullTimePieChart2);

            }
        }

        /// <summary>
        /// Reads an embedded resource. The resource name is "VALRELIO." followed by the file name, so
        /// the file must be embedded under the VALRELIO namespace.
        /// </summary>
        string ReadResource(string name) {

            // Normal loading
            string result = "";

            // Normal resource loading
            Assembly assembly = Assembly.GetExecutingAssembly();
            string resource = "VALRELIO." + name;

            // If no resource has that name, the stream is null and the StreamReader constructor
            // throws; during construction, that exception reaches the constructor's catch.
            using (Stream stream = assembly.GetManifestResourceStream(resource)) {

                using (StreamReader reader = new StreamReader(stream)) {
                    result = reader.ReadToEnd();
                }
            }

            return result;
        }

        /// <summary>
        /// Every selection change in the backup grid runs a fresh RestoreDataCommand with the
        /// selected backup, which is null when the selection has been cleared.
        /// </summary>
        private void BackupInfosGridView_SelectionChanged(object sender, SelectionChangeEventArgs e) {

            BackupInfo backupInfo = BackupInfosGridView.SelectedItem as BackupInfo;

            new RestoreDataCommand(this).Execute(backupInfo);

        }

        /// <summary>
        /// Runs on every layout pass and shows the listed count against the total; for example, a
        /// filter that keeps 12 of 80 pupils shows "12 von 80 Kinder".
        /// </summary>
        private void StudentGridView_LayoutUpdated(object sender, EventArgs e) {

            StudentCountLabel.Text = StudentGridView.Items.Count.ToString() + " von " + StudentGridView.Items.TotalItemCount.ToString() + " Kinder";

        }

        private void OfferingGridView_LayoutUpdated(object sender, EventArgs e) {

            OfferingCountLabel.Text = OfferingGridView.Items.Count.ToString() + " von " + OfferingGridView.Items.TotalItemCount.ToString() + " Angebote";

        }

        private void TeacherGridView_LayoutUpdated(object sender, EventArgs e) {

            TeacherCountLabel.Text = TeacherGridView.Items.Count.ToString() + " von " + TeacherGridView.Items.TotalItemCount.ToString() + " Lehrkräfte";

        }

        private void SchoolClassGridView_LayoutUpdated(object sender, EventArgs e) {

            SchoolClassCountLabel.Text = SchoolClassGridView.Items.Count.ToString() + " von " + SchoolClassGridView.Items.TotalItemCount.ToString() + " Klassen";

        }

        private void StudentGridView_Sorted(object sender, GridViewSortedEventArgs e) {
        }

        /// <summary>
        /// Undoes the last paste on the current cell's day. That day is emptied, the saved
        /// participations are added back as fresh objects, and the saved entries for the day are
        /// then dropped.
        /// </summary>
        private void UndoButton_Click(object sender, RoutedEventArgs e) {
            // The student comes from the selected row, which the right double-click selected
            // together with the cell.
            Student student = StudentGridView.SelectedItem as Student;

            if (student == null) {
                return;
            }

            string column = StudentGridView.CurrentCell.Column.Header.ToString();
            Day? selectedDay = HeaderToDay(column);

            student.Participations.RemoveAll((Participation p) => p.Offering.Day == selectedDay);

            Participation[] participations = student.OldParticipations.Where((Participation p) => p.Offering.Day == selectedDay).ToArray();
            foreach (var p in participations) {
                var newParticipation = new Participation();
                newParticipation.Offering = p.Offering;
                newParticipation.OfferingId = p.OfferingId;
                student.AddParticipation(newParticipation);
            }
            student.OldParticipations.RemoveAll((Participation p) => p.Offering.Day == selectedDay);

            UndoButton.IsEnabled = false;

            // Example: undoing a paste onto a day that had no offerings before restores nothing,
            // so this branch runs.
            if (student.Participations.Count((Participation p) => p.Offering.Day == selectedDay) == 0) {
                student.AddParticipation(null);
            }

            // Saved with true, like the paste. The text colour then goes back to normal, so the
            // current-cell handlers stop offering undo for this cell.
            Students.InsertOrUpdate(student, true);
            StudentGridView.CurrentCell.Foreground = SystemColors.ControlTextBrush;
        }
    }
}
