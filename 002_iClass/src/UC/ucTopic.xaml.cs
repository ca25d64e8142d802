/*
 * A topic card control that turns a mouse-up on the card and clicks on its four buttons into five
 * public events. Each event is raised with the control itself as sender and a new RoutedEventArgs,
 * so a subscriber learns which card was used but not the original button or mouse details.
 * Hovering swaps two icon brushes between white and normal images and starts an enter or leave
 * storyboard from the control's resources.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Media.Animation;

namespace iClass.UC
{
    public partial class ucTopic : UserControl
    {
        public event RoutedEventHandler TopicClick;
        public event RoutedEventHandler VideoClick;
        public event RoutedEventHandler SWFClick;
        public event RoutedEventHandler PDFClick;
        public event RoutedEventHandler QAClick;

        public ucTopic()
        {
            this.InitializeComponent();
        }

        private void TopicCards_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // With no subscriber, the click is simply ignored.
            if (TopicClick != null)
                TopicClick.Invoke(this, new RoutedEventArgs());
        }

        private void btnVideo_Click(object sender, RoutedEventArgs e)
        {
            if (VideoClick != null)
                VideoClick.Invoke(this, new RoutedEventArgs());
        }

        private void btnSWF_Click(object sender, RoutedEventArgs e)
        {
            if (SWFClick != null)
                SWFClick.Invoke(this, new RoutedEventArgs());
        }

        /// <summary>
        /// The button handled here is named btnRES, but it raises PDFClick.
        /// </summary>
        private void btnRES_Click(object sender, RoutedEventArgs e)
        {
            if (PDFClick != null)
                PDFClick.Invoke(this, new RoutedEventArgs());
        }

        private void btnQA_Click(object sender, RoutedEventArgs e)
        {
            if (QAClick != null)
                QAClick.Invoke(this, new RoutedEventArgs());
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            // A new BitmapImage is built from a pack URI on every enter. The icons must exist as
            // resources under Assets/Icons in the application.
            videoImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Assets/Icons/video-white.png"));
            boardWorkImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Assets/Icons/boardwork-white.png"));

            // FindResource throws if the key is not found, and the cast requires the resource to
            // be a Storyboard.
            var animate = ((Storyboard)this.FindResource("MouseEnterAnimation"));

            animate.Begin();
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores the normal icons that were swapped to white on mouse enter.
            videoImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Assets/Icons/video.png"));
            boardWorkImageBrush.ImageSource = new BitmapImage(new Uri(@"pack://application:,,,/Assets/Icons/boardwork.png"));

            var animate = ((Storyboard)this.FindResource("MouseLeaveAnimation"));

            animate.Begin();
        }
    }
}
