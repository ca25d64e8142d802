/*
 * Code-behind for a resources panel: UpdateLayout takes two flags and shows or collapses the two
 * topic grids, setting which column of their parent Grid each one occupies.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for UCResourcesControl.xaml
    /// </summary>
    public partial class UCResourcesControl : UserControl
    {
        public UCResourcesControl()
        {
            InitializeComponent();
        }
        public void UpdateLayout(bool hasCol0, bool hasCol1)
        {
            // Both flags set: each grid is visible in its own column, col0 in column 0 and col1 in
            // column 1. The `&` on two bools evaluates both operands and gives the same result as
            // `&&` here.
            if (hasCol0 & hasCol1) {
                exTopicGridCol0.Visibility = System.Windows.Visibility.Visible;
                exTopicGridCol1.Visibility = System.Windows.Visibility.Visible;
                Grid.SetColumn(exTopicGridCol0, 0);
                Grid.SetColumn(exTopicGridCol1, 1);
            } else if (hasCol0)
            {
                // Only hasCol0: col1 is collapsed and both grids are put in column 0, so the
                // visible grid sits in the first column.
                exTopicGridCol0.Visibility = System.Windows.Visibility.Visible;
                exTopicGridCol1.Visibility = System.Windows.Visibility.Collapsed;
                Grid.SetColumn(exTopicGridCol0, 0);
                Grid.SetColumn(exTopicGridCol1, 0);
            } else if (hasCol1)
            {
                // Only hasCol1: col0 is collapsed and both grids share column 1, so the visible
                // grid stays in the second column rather than moving left.
                exTopicGridCol0.Visibility = System.Windows.Visibility.Collapsed;
                exTopicGridCol1.Visibility = System.Windows.Visibility.Visible;
                Grid.SetColumn(exTopicGridCol0, 1);
                Grid.SetColumn(exTopicGridCol1, 1);
            } else
            {
                // Neither flag: both grids are collapsed, and their column assignments are left as
                // the previous call set them.
                exTopicGridCol0.Visibility = System.Windows.Visibility.Collapsed;
                exTopicGridCol1.Visibility = System.Windows.Visibility.Collapsed;
            }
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
