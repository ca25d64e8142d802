using iClass.Models;
using System;
using System.Windows;

namespace iClass.UC
{
    /// <summary>
    /// Asks for the activation key and has the licence server check it through the main window,
    /// which stores a found licence in KeyLic.
    /// </summary>
    public partial class RegistrationWindow : Window
    {
        private readonly MainWindow _mainWindow;

        public RegistrationWindow(Window owner)
        {
            InitializeComponent();
            Owner = owner;
            _mainWindow = (MainWindow)owner;
        }

        /// <summary>
        /// Closes once the licence is found; otherwise shows the licence server's message, for a
        /// key that is not found or has expired.
        /// </summary>
        private async void btnActivate_Click(object sender, RoutedEventArgs e)
        {
            string key = txtActivationKey.Text.Trim();
            if (key == string.Empty)
            {
                new ucMessageBox(this, "License Information", "Enter the activation key of your package.").ShowDialog();
                return;
            }
            btnActivate.IsEnabled = false;
            try
            {
                DemoKeyLic license = await _mainWindow.getlicense(key);
                if (license.licCode == DemoKeyLic.LicCode.Found)
                {
                    Close();
                    return;
                }
                new ucMessageBox(this, "License Information", license.LicMessage).ShowDialog();
            }
            catch (Exception ex)
            {
                new ucMessageBox(this, "License Information", "The licence server could not be reached.", ex.Message).ShowDialog();
            }
            btnActivate.IsEnabled = true;
        }
    }
}
