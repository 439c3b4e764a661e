/*
 * Edits which offerings a pupil takes on each weekday. Initialize fills five list boxes from the
 * main window's day lists and preselects the pupil's own offerings. PasteBack turns each box's
 * selection back into a day list before the base class carries on, so the window's day lists must
 * be set before base.PasteBack runs.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using VALRELIO.Entities;
using VALRELIO.Gui;

namespace VALRELIO.DetailWindows
{
    public partial class StudentDetailWindow : StudentDetailWindowBase
    {
        /// <summary>
        /// Passes everything to the base window; the entity may be left out.
        /// </summary>
        public StudentDetailWindow(MainWindow parentWindow, Student entity = null)
            : base(parentWindow, entity)
        {
        }

        /// <summary>
        /// Each day's list shows that day's offerings with the pupil's own ones selected.
        /// </summary>
        protected override void Initialize()
        {
            InitializeComponent();
            Select(MondayListBox, ParentWindow.OfferingsMonday, OfferingsMonday);
            Select(TuesdayListBox, ParentWindow.OfferingsTuesday, OfferingsTuesday);
            Select(WednesdayListBox, ParentWindow.OfferingsWednesday, OfferingsWednesday);
            Select(ThursdayListBox, ParentWindow.OfferingsThursday, OfferingsThursday);
            Select(FridayListBox, ParentWindow.OfferingsFriday, OfferingsFriday);
        }

        /// <summary>
        /// The selections become the window's day lists before they go to the pupil, so a new
        /// pupil gets empty lists rather than null.
        /// </summary>
        protected override void PasteBack()
        {
            OfferingsMonday = Selected(MondayListBox);
            OfferingsTuesday = Selected(TuesdayListBox);
            OfferingsWednesday = Selected(WednesdayListBox);
            OfferingsThursday = Selected(ThursdayListBox);
            OfferingsFriday = Selected(FridayListBox);
            base.PasteBack();
        }

        /// <summary>
        /// The list is set as ItemsSource before any selection, so the items added to SelectedItems
        /// are the day list's own objects that the box shows; a null chosen list selects nothing.
        /// </summary>
        private void Select(ListBox listBox, IEnumerable<Offering> dayOfferings, IEnumerable<Offering> chosen)
        {
            listBox.ItemsSource = dayOfferings;
            // Matching by Id lets an offering count as chosen even when the pupil's list holds a
            // different object with the same Id.
            foreach (Offering offering in dayOfferings.Where(o => chosen != null && chosen.Any(c => c.Id == o.Id)))
            {
                listBox.SelectedItems.Add(offering);
            }
        }

        /// <summary>
        /// Copies the current selection into a new collection that is empty, not null, when nothing
        /// is selected.
        /// </summary>
        private ObservableCollection<Offering> Selected(ListBox listBox)
        {
            return new ObservableCollection<Offering>(listBox.SelectedItems.Cast<Offering>());
        }
    }
}
