/*
 * Edits a student, keeping the five weekday offering lists on the window itself instead of on
 * Entity. Copy fills the name, info, special-education flag and class into Entity, and loads the
 * lists into these properties. PasteBack writes both groups back to OriginalEntity. Each list
 * property raises a change notification, so bindings refresh whenever a list is replaced.
 */
using System.Windows;
using Telerik.Windows.Controls;
using System.Collections.ObjectModel;
using VALRELIO.Entities;

namespace VALRELIO.Gui
{
	public abstract class StudentDetailWindowBase : DetailWindowBase<Student>
	{
		/// <summary>
		/// Replacing the collection notifies bindings, but adding or removing items is reported
		/// only by the ObservableCollection itself.
		/// </summary>
		public ObservableCollection<Offering> OfferingsMonday
		{
			get
			{
				return offeringsMonday;
			}
			set
			{
				offeringsMonday = value;
				RaisePropertyChanged("OfferingsMonday");
			}
		}
		public ObservableCollection<Offering> OfferingsTuesday
		{
			get
			{
				return offeringsTuesday;
			}
			set
			{
				offeringsTuesday = value;
				RaisePropertyChanged("OfferingsTuesday");
			}
		}
		public ObservableCollection<Offering> OfferingsWednesday
		{
			get
			{
				return offeringsWednesday;
			}
			set
			{
				offeringsWednesday = value;
				RaisePropertyChanged("OfferingsWednesday");
			}
		}
		public ObservableCollection<Offering> OfferingsThursday
		{
			get
			{
				return offeringsThursday;
			}
			set
			{
				offeringsThursday = value;
				RaisePropertyChanged("OfferingsThursday");
			}
		}
		public ObservableCollection<Offering> OfferingsFriday
		{
			get
			{
				return offeringsFriday;
			}
			set
			{
				offeringsFriday = value;
				RaisePropertyChanged("OfferingsFriday");
			}
		}

		/// <summary>
		/// For a new student Copy is never called, so these stay null unless Initialize fills them;
		/// PasteBack would then write null to the original.
		/// </summary>
		private ObservableCollection<Offering> offeringsMonday, offeringsTuesday, offeringsWednesday, offeringsThursday, offeringsFriday;

		public StudentDetailWindowBase(MainWindow parentWindow, Student entity = null) : base(parentWindow, entity) { }

		protected override void Copy()
		{
			Entity.FirstName = OriginalEntity.FirstName;
			Entity.LastName = OriginalEntity.LastName;
			Entity.AddInfo = OriginalEntity.AddInfo;
			Entity.NeedsSpecialEducation = OriginalEntity.NeedsSpecialEducation;
			// SchoolClass is shared by reference with the original.
			Entity.SchoolClass = OriginalEntity.SchoolClass;
			// Student's day getters return new collections, so list edits reach OriginalEntity only
			// through PasteBack, never when the dialog is cancelled.
			OfferingsMonday = OriginalEntity.OfferingsMonday;
			OfferingsTuesday = OriginalEntity.OfferingsTuesday;
			OfferingsWednesday = OriginalEntity.OfferingsWednesday;
			OfferingsThursday = OriginalEntity.OfferingsThursday;
			OfferingsFriday = OriginalEntity.OfferingsFriday;
		}

		protected override void PasteBack()
		{
			OriginalEntity.FirstName = Entity.FirstName;
			OriginalEntity.LastName = Entity.LastName;
			OriginalEntity.AddInfo = Entity.AddInfo;
			OriginalEntity.NeedsSpecialEducation = Entity.NeedsSpecialEducation;
			OriginalEntity.SchoolClass = Entity.SchoolClass;
			// The window's lists, not Entity's, go back through the original's weekday setters.
			OriginalEntity.OfferingsMonday = OfferingsMonday;
			OriginalEntity.OfferingsTuesday = OfferingsTuesday;
			OriginalEntity.OfferingsWednesday = OfferingsWednesday;
			OriginalEntity.OfferingsThursday = OfferingsThursday;
			OriginalEntity.OfferingsFriday = OfferingsFriday;
		}
	}
}
