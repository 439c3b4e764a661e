using System.Windows;

namespace VALRELIO
{
    /// <summary>
    /// Opens MainWindow, which checks the licence and the update and loads the data itself.
    /// </summary>
    public partial class App : Application
    {
    }
}
