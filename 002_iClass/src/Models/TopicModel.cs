/*
 * Holds the display data for one topic, for use by WPF data binding. The fields cover its id,
 * name, number and image, the paths to its video, SWF, PDF and image media, a background colour,
 * three button visibilities and a minimum width, several of them with defaults. Only the four
 * media-path properties raise PropertyChanged when set. So a bound view picks up a path assigned
 * later, but not a later change to any other property.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Media;

namespace iClass.Models
{
    public class TopicModel : INotifyPropertyChanged
    {
        private string _VideoPath;
        private string _SWFPath;
        private string _PDFPath;
        private string _ImagePath;

        public int TopicID { get; set; }
        public string TopicName { get; set; }
        public string TopicNumber { get; set; }
        public string TopicImagePath { get; set; }
        public string VideoPath
        {
            get
            {
                return _VideoPath;
            }
            set
            {
                _VideoPath = value;
                // The value is stored before the event is raised, so handlers read the new value.
                // The event fires even when the value is unchanged.
                OnPropertyRaised("VideoPath");
            }
        }
        public string SWFPath
        {
            get
            {
                return _SWFPath;
            }
            set
            {
                _SWFPath = value;
                OnPropertyRaised("SWFPath");
            }
        }
        public string PDFPath
        {
            get
            {
                return _PDFPath;
            }
            set
            {
                _PDFPath = value;
                OnPropertyRaised("PDFPath");
            }
        }
        public string ImagePath
        {
            get
            {
                return _ImagePath;
            }
            set
            {
                _ImagePath = value;
                OnPropertyRaised("ImagePath");
            }
        }
        public Color TopicBackColor { get; set; } = Colors.White;
        public Visibility VButtonVisibility { get; set; } = Visibility.Hidden;
        /// <summary>
        /// The SWF button defaults to Collapsed and takes no layout space, while the video and PDF
        /// buttons default to Hidden and keep their space.
        /// </summary>
        public Visibility SButtonVisibility { get; set; } = Visibility.Collapsed;
        public Visibility PButtonVisibility { get; set; } = Visibility.Hidden;
        public double MinimumWidth { get; set; } = 850;

        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyRaised(string propertyname)
        {
            // The null-conditional call makes raising the event a no-op when nothing is
            // subscribed.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyname));
        }
    }
}
