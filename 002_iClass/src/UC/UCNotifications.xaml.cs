using System.Windows;
using System.Windows.Controls;

namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for ucNotifications.xaml
    /// </summary>
    public partial class UCNotifications : UserControl
    {
        /// <summary>
        /// Hosts an empty grid; this control adds no behaviour of its own.
        /// </summary>
        public UCNotifications()
        {
            InitializeComponent();
        }
    }
}
