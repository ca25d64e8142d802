using System.Windows;
using System.Windows.Controls;

namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for ucFAQ.xaml
    /// </summary>
    public partial class ucFAQ : UserControl
    {
        private Expander CurrentExpander = null;
        private Expander PreviousExpander = null;
        public ucFAQ()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Each answer's Expanded handler: collapses the answer that was open before the sender,
        /// unless that is the sender itself, then records the sender.
        /// </summary>
        private void Expander_Expanded(object sender, RoutedEventArgs e)
        {
            if (CurrentExpander != null && CurrentExpander != (Expander)sender)
            {
                PreviousExpander = CurrentExpander;
                PreviousExpander.IsExpanded = false;
            }
            // Recorded last, so the next expanded answer collapses this one.
            CurrentExpander = (Expander)sender;
        }
    }
}
