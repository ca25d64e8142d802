/*
 * Chapter card control that reports a mouse-up on the card as a ChapterClick event and exposes the
 * displayed chapter title as ChapterName.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for ucChapter.xaml
    /// </summary>
    public partial class ucChapter : UserControl
    {
        public ucChapter()
        {
            InitializeComponent();
        }

      
        private void ChapterCards_MouseUp(object sender, MouseButtonEventArgs e)
        {
            // Skipped when nobody has subscribed, since invoking a null event would throw.
            if (ChapterClick != null)
                ChapterClick(this, new RoutedEventArgs());
        }

        public event RoutedEventHandler ChapterClick;

        public string ChapterName
        {
            get
            {
                return chapterName.Text;
            }
        }
    }
}
