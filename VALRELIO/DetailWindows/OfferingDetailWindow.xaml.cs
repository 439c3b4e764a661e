/*
 * Detail window for an offering that rejects a second offering with the same acronym on the same
 * day. AdditionalValidation compares the form with OriginalEntity and the parent window's
 * Offerings, and reports through AdditionalValidationMessage.
 */
using VALRELIO.Entities;
using VALRELIO.Gui;
using System.Linq;
using System.Windows;

namespace VALRELIO.DetailWindows
{
    public partial class OfferingDetailWindow : OfferingDetailWindowBase
    {
        public OfferingDetailWindow(MainWindow parentWindow, Offering offering = null)
            : base(parentWindow, offering)
        {
        }

        protected override void Initialize()
        {
            InitializeComponent();
        }

        protected override void AdditionalValidation()
        {
            // Prüfung auf vorhandenes Objekt mit dem selben Kürzel an diesem Tag
            bool isEntityExistentQuestionable = !AcronymTextBox.Text.Equals(this.OriginalEntity.Acronym) ||
                        !((Day)this.DayComboBox.SelectedValue == this.OriginalEntity.Day);
            bool isEntityExistent = this.ParentWindow.Offerings.Any(o => o.Acronym == AcronymTextBox.Text &&
                        o.Day == (Day)this.DayComboBox.SelectedValue);
            // The match counts only if acronym or day were changed, so an unchanged offering never
            // collides with itself; moving "AB" from one day to another fails if that day already
            // has an "AB".
            if (isEntityExistentQuestionable && isEntityExistent)
            {
                this.AdditionalValidationMessage = "Es gibt bereits ein Angebot mit diesem Kürzel an diesem Tag";
                return;
            }

            // Clears any earlier message once the check passes.
            this.AdditionalValidationMessage = null;
        }
    }
}
