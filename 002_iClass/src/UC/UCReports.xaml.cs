using System.Windows;
using System.Windows.Controls;

namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for UCReports.xaml
    /// </summary>
    public partial class UCReports : UserControl
    {
        /// <summary>
        /// Hosts an empty grid; this control adds no behaviour of its own.
        /// </summary>
        public UCReports()
        {
            InitializeComponent();
        }
    }
}
