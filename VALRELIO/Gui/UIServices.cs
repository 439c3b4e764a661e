using System;
using System.Windows.Input;
using System.Windows.Threading;

namespace VALRELIO.Gui
{
    public static class UIServices
    {
        /// <summary>
        /// Shows the wait cursor until the dispatcher is idle again, that is until the work that
        /// follows this call is done.
        /// </summary>
        public static void SetBusyState()
        {
            if (Mouse.OverrideCursor == Cursors.Wait)
            {
                return;
            }
            Mouse.OverrideCursor = Cursors.Wait;
            DispatcherTimer timer = null;
            timer = new DispatcherTimer(TimeSpan.Zero, DispatcherPriority.ApplicationIdle, (s, e) =>
            {
                Mouse.OverrideCursor = null;
                timer.Stop();
            }, Dispatcher.CurrentDispatcher);
        }
    }
}
