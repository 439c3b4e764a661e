/*
 * Detail window for a school class that rejects a name already used by another class.
 * AdditionalValidation compares the name box with OriginalEntity and the parent window's
 * SchoolClasses, and sets AdditionalValidationMessage.
 */
using VALRELIO.Entities;
using VALRELIO.Gui;
using System.Linq;
using System.Windows;

namespace VALRELIO.DetailWindows
{
    public partial class SchoolClassDetailWindow : SchoolClassDetailWindowBase
    {
        public SchoolClassDetailWindow(MainWindow parentWindow, SchoolClass entity = null)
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
            bool isEntityExistent = this.ParentWindow.SchoolClasses.Any(sc => sc.Name == NameTextBox.Text);
            // Keeping the original name skips the check, since the class itself is in the list;
            // the string comparison is case-sensitive.
            if (isEntityExistentQuestionable && isEntityExistent)
            {
                this.AdditionalValidationMessage = "Klasse existiert bereits";
                return;
            }

            this.AdditionalValidationMessage = null;
        }
    }
}
