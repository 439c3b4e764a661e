/*
 * Moves an offering's editable fields between the dialog copy and the original: Copy on open,
 * PasteBack on save.
 */
using System.Windows;
using System.Windows.Controls;
using Telerik.Windows.Controls;
using VALRELIO.Entities;

namespace VALRELIO.Gui
{
	public abstract class OfferingDetailWindowBase : DetailWindowBase<Offering>
	{
		public OfferingDetailWindowBase(MainWindow parentWindow, Offering entity = null) : base(parentWindow, entity) { }

		/// <summary>
		/// Teacher is copied as a reference, so both objects point to the same teacher; fields not
		/// listed here are left untouched.
		/// </summary>
		protected override void Copy()
		{
			Entity.Acronym = OriginalEntity.Acronym;
			Entity.AdditionalInformation = OriginalEntity.AdditionalInformation;
			Entity.Day = OriginalEntity.Day;
			Entity.Name = OriginalEntity.Name;
			Entity.Room = OriginalEntity.Room;
			Entity.OfferingType = OriginalEntity.OfferingType;
			Entity.Teacher = OriginalEntity.Teacher;
			Entity.FullDay = OriginalEntity.FullDay;
		}

		/// <summary>
		/// This must list the same fields as Copy, or an edit made in the dialog is lost on save.
		/// </summary>
		protected override void PasteBack()
		{
			OriginalEntity.Acronym = Entity.Acronym;
			OriginalEntity.AdditionalInformation = Entity.AdditionalInformation;
			OriginalEntity.Day = Entity.Day;
			OriginalEntity.Name = Entity.Name;
			OriginalEntity.Room = Entity.Room;
			OriginalEntity.OfferingType = Entity.OfferingType;
			OriginalEntity.Teacher = Entity.Teacher;
			OriginalEntity.FullDay = Entity.FullDay;
		}
	}
}
