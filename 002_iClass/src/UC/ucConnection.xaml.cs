/*
 * A modal-style window that blurs the window passed to its constructor while it is active and
 * clears that blur when it closes. The retry button raises RetryConnection and then closes the
 * window. The other button only closes it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Effects;

namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for ucConnection.xaml
    /// </summary>
    public partial class ucConnection : Window
    {
        private Window _mainWindow;

        public event EventHandler RetryConnection;

        public ucConnection(Window mainWindow)
        {
            InitializeComponent();
            _mainWindow = mainWindow;
        }
         public ucConnection(Window mainWindow,string MessageText)
        {
            InitializeComponent();
            _mainWindow = mainWindow;
            tboxMsg.Text = MessageText;
        }

        protected override void OnActivated(EventArgs e)
        {
            base.OnActivated(e);
            // Runs on every activation and assigns a new BlurEffect each time, replacing whatever
            // Effect the owner had.
            ApplyBlurEffect();
        }

        protected override void OnClosed(EventArgs e)
        {
            base.OnClosed(e);
            // Sets the owner's Effect to null, which also drops any effect it had before this
            // dialog opened.
            RemoveBlurEffect();
        }

        private void ApplyBlurEffect()
        {
            if (_mainWindow != null)
            {
                var blurEffect = new BlurEffect { Radius = 10 };
                _mainWindow.Effect = blurEffect;
            }
        }

        private void RemoveBlurEffect()
        {
            if (_mainWindow != null)
            {
                _mainWindow.Effect = null;
            }
        }

        public void SetBlurRadius(double radius)
        {
            // Does nothing unless the owner currently holds a BlurEffect, which is normally after
            // activation.
            var blurEffect = _mainWindow.Effect as BlurEffect;
            if (blurEffect != null)
            {
                blurEffect.Radius = radius;
            }
        }

        private void Button_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void btnRetry_Click(object sender, RoutedEventArgs e)
        {
            // Handlers run synchronously, so this dialog is still open while they execute.
            RetryConnection?.Invoke(this, EventArgs.Empty);
            this.Close();
        }
    }
}
