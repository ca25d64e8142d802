/*
 * Code-behind for a chapter resources panel with four mouse-up handlers, one per image, each
 * matching the MouseButtonEventHandler signature so the markup can attach it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for ucChapterResources.xaml
    /// </summary>
    public partial class ucChapterResources : UserControl
    {
        public ucChapterResources()
        {
            // Builds the named images from the XAML, which must happen before any of their
            // handlers can fire.
            InitializeComponent();
        }

      
        private void imgINoteBook_MouseUp(object sender, MouseButtonEventArgs e)
        {
            
        }

        private void imgImentor_MouseUp(object sender, MouseButtonEventArgs e)
        {
            
        }

        private void imgQPaper_MouseUp(object sender, MouseButtonEventArgs e)
        {
            
        }

      
        private void imgMAnswers_MouseUp(object sender, MouseButtonEventArgs e)
        {
          
        }
    }
}
