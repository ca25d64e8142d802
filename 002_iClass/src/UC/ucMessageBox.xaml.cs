using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Effects;
using System.Windows.Forms;
using iClass.Properties;

namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for ucMessageBox.xaml
    /// </summary>
    public partial class ucMessageBox : Window
    {
        private Window _mainWindow;

        /// <summary>
        /// mainWindow must not be null: the constructor disables it before the dialog is shown, and
        /// OnClosed re-enables it.
        /// </summary>
        public ucMessageBox(Window mainWindow, string MessageCaption, string MessageText1 = "", string MessageText2 = "")
        {
            this.InitializeComponent();
            this._mainWindow = mainWindow;
            msgCaption.Text = MessageCaption;
            msgText1.Text = MessageText1;
            msgText2.Text = MessageText2;
            // Disable the main window
            _mainWindow.IsEnabled = false;
        }



        /// <summary>
        /// Runs each time this dialog regains focus, so a fresh radius-10 blur replaces any radius
        /// set through SetBlurRadius.
        /// </summary>
        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            ApplyBlurEffect();
        }

        /// <summary>
        /// Covers every way the dialog closes, not only the button, so the main window is unblurred
        /// and re-enabled.
        /// </summary>
        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            RemoveBlurEffect();
            // Enable the main window
            _mainWindow.IsEnabled = true;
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

        /// <summary>
        /// Changes only the blur currently on the main window and does nothing when none is
        /// applied.
        /// </summary>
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

        private void msgButton_PreviewMouseUp(object sender, MouseButtonEventArgs e)
        {
            this.Close();
            _mainWindow.IsEnabled = true ;
        }

    }


}
