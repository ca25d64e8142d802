/*
 * A WPF user control whose constructor only loads its XAML content.
 */
using System.Windows;
using System.Windows.Controls;

namespace iClass.UC
{
    public partial class UserControlTest : UserControl
    {
        public UserControlTest()
        {
            this.InitializeComponent();
        }
    }
}
