/*
 * Detail window for a teacher that rejects a name already held by another teacher.
 * AdditionalValidation checks the name box against OriginalEntity and the parent window's
 * Teachers, and sets AdditionalValidationMessage.
 */
using VALRELIO.Entities;
using VALRELIO.Gui;
using System.Linq;
using System.Windows;

namespace VALRELIO.DetailWindows
{
    public partial class TeacherDetailWindow : TeacherDetailWindowBase
    {
        public TeacherDetailWindow(MainWindow parentWindow, Teacher entity = null)
            : base(parentWindow, entity)
        {
        }

        protected override void Initialize()
        {
            InitializeComponent();
        }

        protected override void AdditionalValidation()
        {
            // Prüfung auf vorhandenes Objekt mit dem selben Namen
            bool isEntityExistentQuestionable = !NameTextBox.Text.Equals(this.OriginalEntity.Name);
            bool isEntityExistent = this.ParentWindow.Teachers.Any(o => o.Name == NameTextBox.Text);
            // The check applies only after a rename, because the edited teacher would otherwise
            // find itself in the list; names compare case-sensitively.
            if (isEntityExistentQuestionable && isEntityExistent)
            {
                this.AdditionalValidationMessage = "Es gibt bereits eine Lehrkraft mit diesem Namen";
                return;
            }

            this.AdditionalValidationMessage = null;
        }
    }
}
