// Stand-in for the Green_SWF_Player Flash player that 002_iClass calls. A Flash renderer is not
// rebuilt: the window only names the file it was given.
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Green_SWF_Player
{
    public class Player : Form
    {
        private readonly Label lblFile = new Label { Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter };

        public Player()
        {
            Text = "Player";
            ClientSize = new Size(640, 360);
            Controls.Add(lblFile);
        }

        public Player(string file, bool autoPlay) : this()
        {
            LoadFile(file, string.Empty);
        }

        public void LoadFile(string file, string parameters)
        {
            Text = Path.GetFileName(file);
            lblFile.Text = file;
        }
    }
}
