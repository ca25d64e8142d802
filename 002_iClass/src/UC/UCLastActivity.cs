/*
 * WPF user control whose constructor only loads its markup-defined layout.
 */
using System.Windows.Controls;

namespace iClass.UC {
    public partial class UCLastActivity : UserControl {

        public UCLastActivity() {
            InitializeComponent();
        }
    }
}
