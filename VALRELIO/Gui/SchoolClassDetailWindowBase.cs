/*
 * Moves a school class's name, notes, absence and teacher between the dialog copy and the
 * original.
 */
using System.Windows;
using Telerik.Windows.Controls;
using VALRELIO.Entities;

namespace VALRELIO.Gui
{
	public abstract class SchoolClassDetailWindowBase : DetailWindowBase<SchoolClass>
	{
		public SchoolClassDetailWindowBase(MainWindow parentWindow, SchoolClass entity = null) : base(parentWindow, entity) { }

		/// <summary>
		/// Teacher is shared by reference, not duplicated.
		/// </summary>
		protected override void Copy()
		{
			Entity.Name = OriginalEntity.Name;
			Entity.AdditionalInformation = OriginalEntity.AdditionalInformation;
			Entity.Absent = OriginalEntity.Absent;
			Entity.Teacher = OriginalEntity.Teacher;
		}

		/// <summary>
		/// Runs only after a confirmed save, so a cancelled dialog leaves the class unchanged.
		/// </summary>
		protected override void PasteBack()
		{
			OriginalEntity.Name = Entity.Name;
			OriginalEntity.AdditionalInformation = Entity.AdditionalInformation;
			OriginalEntity.Absent = Entity.Absent;
			OriginalEntity.Teacher = Entity.Teacher;
		}

	}
}
