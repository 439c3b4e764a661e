/*
 * Moves a teacher's name and notes between the dialog copy and the original.
 */
using VALRELIO.Entities;
using System.Windows;

namespace VALRELIO.Gui
{
	public abstract class TeacherDetailWindowBase : DetailWindowBase<Teacher>
	{
		public TeacherDetailWindowBase(MainWindow parentWindow, Teacher entity = null) : base(parentWindow, entity) { }

		protected override void Copy()
		{
			Entity.Name = OriginalEntity.Name;
			Entity.AdditionalInformation = OriginalEntity.AdditionalInformation;
		}

		/// <summary>
		/// Called only after a confirmed save; any other field added later must go in both methods.
		/// </summary>
		protected override void PasteBack()
		{
			OriginalEntity.Name = Entity.Name;
			OriginalEntity.AdditionalInformation = Entity.AdditionalInformation;
		}
	}
}
