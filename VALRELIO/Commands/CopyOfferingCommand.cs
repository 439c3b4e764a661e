/*
 * Creates a copy of the selected offering for the next weekday and opens it in the offering detail
 * window. Continue walks down the offering grid and copies each following row in turn.
 */
using VALRELIO.Gui;
using VALRELIO.Entities;
using VALRELIO.DetailWindows;
using Telerik.Windows.Controls;
using System;

namespace VALRELIO.Commands
{
    public class CopyOfferingCommand : AbstractCommand
    {
        public CopyOfferingCommand(MainWindow mainWindow)
            : base(mainWindow, "CopyOffering", "CopyOffering")
        {
        }

        public override bool CanExecute()
        {
            // Friday rows are excluded because Execute sets the copy's Day to the next enum
            // member. The cast expects the selected item to be an Offering.
            return MainWindow.OfferingGridView != null
                && MainWindow.OfferingGridView.SelectedItem != null
                && ((Offering)(MainWindow.OfferingGridView.SelectedItem)).Day != Day.FRIDAY;
        }

        public override void Execute(object parameter)
        {
            // The row position is kept so that Continue can select the next row by index.
            int index = MainWindow.OfferingGridView.Items.IndexOf(MainWindow.OfferingGridView.SelectedItem);
            Offering offering;
            OfferingDetailWindow window;

            // Each pass copies whichever row is selected now; Continue moves the selection one row
            // down and copies that row next, unless it is a Friday offering, as CanExecute says.
            do
            {
                offering = MainWindow.OfferingGridView.SelectedItem as Offering;

                // Only the fields assigned below are carried over to the new Offering; all other
                // members keep their defaults.
                Offering newOffering = new Offering();
                newOffering.Acronym = offering.Acronym;
                newOffering.AdditionalInformation = offering.AdditionalInformation;
                newOffering.Name = offering.Name;
                newOffering.OfferingType = offering.OfferingType;
                newOffering.Room = offering.Room;
                newOffering.Teacher = offering.Teacher;
                newOffering.FullDay = offering.FullDay;
                newOffering.TeacherId = offering.TeacherId;
                // The day is the member whose numeric value is one above the source's Day, so this
                // relies on the declaration order of Day.
                newOffering.Day = (Day)(((int)offering.Day) + 1);

                window = new OfferingDetailWindow(MainWindow, newOffering);
                window.ShowDialog();
                if (window.Continue)
                {
                    index++;
                    // Continue on the last row ends the walk.
                    if (index >= MainWindow.OfferingGridView.Items.Count)
                    {
                        break;
                    }
                    MainWindow.OfferingGridView.SelectedItem = MainWindow.OfferingGridView.Items[index];
                }
            }
            while (window.Continue && CanExecute());
        }
    }
}
