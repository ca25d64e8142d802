using System;
using System.Windows;
using System.Timers;
namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for UCLoading.xaml
    /// </summary>
    public partial class UCLoading : Window
    {
        private Timer timer;
        public UCLoading()
        {
            InitializeComponent();
            AdjustWindowSize();
            timer = new Timer();
            timer.Interval = 1000; // 1 second
            timer.Elapsed += Timer_Elapsed;
            timer.Enabled = true;
        }
        private void AdjustWindowSize()
        {
            double screenWidth = SystemParameters.PrimaryScreenWidth;
            double screenHeight = SystemParameters.PrimaryScreenHeight;
            double referenceWidth = 1920;
            double referenceHeight = 1080;

            // Calculate the scaling factor based on the reference resolution
            double scaleWidth = screenWidth / referenceWidth;
            double scaleHeight = screenHeight / referenceHeight;
            // The smaller ratio keeps the 712x450 shape. On 1280x1024 the factor is min(0.667,
            // 0.948) = 0.667, which gives about 475x300, centred.
            double scaleFactor = Math.Min(scaleWidth, scaleHeight);

            // Set the window size and position based on the scaling factor
            Width = 712 * scaleFactor;
            Height = 450 * scaleFactor;
            Left = (screenWidth - Width) / 2;
            Top = (screenHeight - Height) / 2;
        }
        /// <summary>
        /// Elapsed runs on a thread-pool thread, so Close is sent through the dispatcher. Stopping
        /// first keeps later ticks from closing the window again.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            timer.Stop();
            Dispatcher.Invoke(() => Close());
        }
    }
}
