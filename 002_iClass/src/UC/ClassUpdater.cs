/*
 * Wraps a single updater child control and forwards the update-available flag and the monitoring
 * call to it, so the child's state is the one that is read back.
 */
using iClass.Lib;
using iClass.Models;
using System.Windows.Forms;

namespace iClass.UC
{
    public partial class ClassUpdater : UserControl
    {
        bool _IsUpdateAvailable = false;
        public bool IsUpdateAvailable
        {
            get
            {
                return uc_Updater1.IsUpdateAvailable;
            }
            set
            {
                this._IsUpdateAvailable = value;
                // The getter reads the child, so the value is kept there too.
                uc_Updater1.IsUpdateAvailable = value;
            }
        }
        public ClassUpdater()
        {
            InitializeComponent();
        }

        /// <summary>
        /// The start flag passes straight to the child control.
        /// </summary>
        public void initMonitoring(bool start)
        {
            uc_Updater1.initMonitoring(start);
        }
    }
}
