/*
 * Subject card control that exposes read-only views of its XAML elements: the name text, the
 * image, the resource and board-work visibility, and whether the main grid is enabled, which
 * serves as the licensed state. It raises SubjectClick when the card is clicked. While the mouse
 * is over it, it swaps to a hover image when the bound SubjectModel has an image path.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using iClass.Models;

namespace iClass.UC {
    /// <summary>
    /// Interaction logic for ucSubject.xaml
    /// </summary>
    public partial class ucSubject : UserControl {
        public event RoutedEventHandler SubjectClick;

        public string SubjectName
        {
            get { return subjectName.Text; }
        }

        public BitmapSource SubjectImage { 
            get
            {
                // A direct cast: a null Source gives null, while an ImageSource that is not a
                // bitmap throws InvalidCastException.
                return (BitmapSource)sImage.Source;
            }
        }

        public Visibility SubjectResource
        {
            get
            {
                return SubjRes.Visibility;
            }
        }

        public Visibility BoardWorkVisibility
        {
            get
            {
                return _BoardWorkVisibility.Visibility;
            }
        }

        public ucSubject()
        {
            InitializeComponent();
        }

        public bool Licensed
        {
            get
            {
                // Licensing is read from grid0.IsEnabled, so whatever sets that grid's enabled
                // state decides this value.
                return grid0.IsEnabled;
            }
        }

        private void SubjectCardClick(object sender, MouseButtonEventArgs e)
        {
            if (SubjectClick != null)
            {
                // The card itself is the sender, so handlers can read SubjectName and the other
                // properties from it.
                SubjectClick(this, new RoutedEventArgs());
            }
        }

        private void UserControl_MouseEnter(object sender, MouseEventArgs e)
        {
            var model = this.DataContext as SubjectModel;
            // The swap happens only when the DataContext is a SubjectModel with a non-empty image
            // path; otherwise the normal image stays visible.
            if (model != null && !String.IsNullOrEmpty(model.SubjectImagePath))
            {
                this.sImage.Visibility = Visibility.Collapsed;
                this.sImageHover.Visibility = Visibility.Visible;
            }
        }

        private void UserControl_MouseLeave(object sender, MouseEventArgs e)
        {
            // Restores both images every time, which has no effect when MouseEnter did not swap
            // them.
            this.sImage.Visibility = Visibility.Visible;
            this.sImageHover.Visibility = Visibility.Collapsed;
        }
    }
}
