using iClass.Properties;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;

namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for ucTNC.xaml
    /// </summary>
    public partial class ucTNC : Window
    {
        private Window _mainWindow;
        /// <summary>
        /// Unlike the message box, this window leaves the main window enabled and only blurs it
        /// until closed.
        /// </summary>
        public ucTNC(Window mainWindow)
        {
            InitializeComponent();
            this._mainWindow = mainWindow;
        }
        /// <summary>
        /// Reapplies a new radius-10 blur on every activation, overriding any earlier SetBlurRadius
        /// call.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            ApplyBlurEffect();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            RemoveBlurEffect();
        }

        private void ApplyBlurEffect()
        {
            if (_mainWindow != null)
            {
                BlurEffect blurEffect = new BlurEffect
                {
                    Radius = 10 // Adjust the Radius property as needed
                };

                // Apply the BlurEffect to the main window
                _mainWindow.Effect = blurEffect;
            }
        }

        private void RemoveBlurEffect()
        {
            if (_mainWindow != null)
            {
                // Remove the BlurEffect from the main window
                _mainWindow.Effect = null;
            }
        }

        public void SetBlurRadius(double radius)
        {
            // Get the current BlurEffect from the main window
            BlurEffect blurEffect = _mainWindow.Effect as BlurEffect;

            // If blurEffect is not null, update its Radius property
            if (blurEffect != null)
            {
                blurEffect.Radius = radius;
            }
        }

        private void Button_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Save writes the flag to the user settings file; without it the acceptance is lost
            // when the app exits.
            Settings.Default.tncAccepted = true;
            Settings.Default.Save();
            this.Close();
        }
    }
}
