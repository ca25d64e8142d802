/*
 * A card control, one third of the primary screen wide, that exposes its displayed text as
 * StandardName and raises StandardClick when a mouse button is released over it.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for ucStandard.xaml
    /// </summary>
    public partial class ucStandard : UserControl
    {
        public event RoutedEventHandler StandardClick;
        public string StandardName
        {
            get { return txtStandard.Text; }
        }
        public ucStandard()
        {
            InitializeComponent();
            // For example, a 1920-pixel-wide primary screen gives a width of 640.
            this.Width = SystemParameters.PrimaryScreenWidth / 3;
        }
        private void StandardCards_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (StandardClick != null)
            {
                StandardClick(this, new RoutedEventArgs());
            }
        }
    }
}
