using iClass.UC;
using System.Windows;

namespace iClass
{
    /// <summary>
    /// Shows the loading splash while the main window starts; the main window's Loaded handler
    /// closes the splash.
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new UCLoading().Show();
            MainWindow = new MainWindow();
            MainWindow.Show();
        }
    }
}
