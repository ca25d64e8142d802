/*
 * Shows one page at a time from a list of image file paths or of in-memory streams, with page
 * buttons grouped ten to a section. loadImage or loadMemImage set the page count, index and
 * section, rebuild the buttons through UpdatePagination and draw the page. Later moves come from
 * the global key hook, clicks near the screen edges on the image, the Previous and Next buttons or
 * a page button; each one changes imgindex and redraws. When memArray is not null it takes
 * precedence over the file list in the button handlers. A five-second dispatcher timer hides the
 * pagination panel, and any global key press or mouse move shows it again and restarts the count.
 */
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Cursors = System.Windows.Input.Cursors;

namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for ucImageViewer.xaml
    /// </summary>
    public partial class ucImageViewer : UserControl
    {
        /// <summary>
        /// Full file paths, one per page, read by loadImage and UpdateImage.
        /// </summary>
        public List<string> imagearray;
        private int imgindex;
        /// <summary>
        /// Encoded images, one stream per page; while this is not null, the key hook, edge clicks
        /// and buttons navigate it instead of imagearray, and Escape clears and nulls it when the
        /// viewer closes its window.
        /// </summary>
        internal List<MemoryStream> memArray;
        /// <summary>
        /// One-based numbers of the pages in the current section, which UpdatePagination assigns as
        /// the page buttons' items.
        /// </summary>
        public List<int> PageNumbers { get; set; }
        public ucImageViewer()
        {
            InitializeComponent();
            imgindex = 0;
            // The hook is global, so keys turn pages even when another control or window has
            // focus; two handlers listen to the same event, one turning pages and the other only
            // resetting the idle timer.
            Gma.UserActivityMonitor.HookManager.KeyDown += gkh_KeyDown;

            _activityTimer = new System.Windows.Threading.DispatcherTimer();
            Gma.UserActivityMonitor.HookManager.KeyDown += HookManager_KeyDown;
            Gma.UserActivityMonitor.HookManager.MouseMove += HookManager_MouseMove;
            _activityTimer.Interval = TimeSpan.FromSeconds(5);
            _activityTimer.Tick += ActivityTimer_Tick;
            
            _isPaginationVisible = true;
            _activityTimer.Start();
            // _totalPages is still zero here; the real count is written once a load method runs.
            totalPages.Text = _totalPages.ToString();
            this.DataContext = this;
            // The global hook and the running timer would keep a closed viewer alive and turning
            // pages.
            Unloaded += (s, e) =>
            {
                Gma.UserActivityMonitor.HookManager.KeyDown -= gkh_KeyDown;
                Gma.UserActivityMonitor.HookManager.KeyDown -= HookManager_KeyDown;
                Gma.UserActivityMonitor.HookManager.MouseMove -= HookManager_MouseMove;
                _activityTimer.Stop();
            };
        }

        private void ActivityTimer_Tick(object sender, EventArgs e)
        {
            // Stopping makes the tick fire once per idle period until ResetActivityTimer starts it
            // again.
            _activityTimer.Stop();
            if (_isPaginationVisible)
            {
                paginationpanel.Visibility = Visibility.Hidden;
                _isPaginationVisible = false;
            }
        }

        private void ResetActivityTimer()
        {
            // Stop then Start restarts the five-second countdown from now instead of letting the
            // earlier one run out.
            _activityTimer.Stop();
            _activityTimer.Start();
            if (!_isPaginationVisible)
            {
                paginationpanel.Visibility = Visibility.Visible;
                _isPaginationVisible = true;
            }
        }

        private void HookManager_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            ResetActivityTimer();
        }

        private void HookManager_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            ResetActivityTimer();
            // Cursor position is in screen pixels, compared with the primary screen's working
            // width: on a 1920-wide area, X above 1728 shows the east scroll cursor and X below
            // 192 the west one, the same zones imageV_MouseUp uses to turn pages.
            if (System.Windows.Forms.Cursor.Position.X > System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width * 0.9)
            {
                Cursor = Cursors.ScrollE;
            }
            else if (System.Windows.Forms.Cursor.Position.X < System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width * 0.1)
            {
                Cursor = Cursors.ScrollW;
            }
            else
            {
                Cursor = null;
            }
        }

        private void gkh_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only in-memory pages respond to keys; file-based pages are turned through the
            // buttons.
            if (memArray != null)
            {
                if (e.KeyCode == System.Windows.Forms.Keys.Prior || e.KeyCode == System.Windows.Forms.Keys.Next || e.KeyCode == System.Windows.Forms.Keys.Right || e.KeyCode == System.Windows.Forms.Keys.Left || e.KeyCode == System.Windows.Forms.Keys.Escape || e.KeyCode == System.Windows.Forms.Keys.Space)
                {
                    if (e.KeyCode == System.Windows.Forms.Keys.Next || e.KeyCode == System.Windows.Forms.Keys.Right || e.KeyCode == System.Windows.Forms.Keys.Space)
                    {
                        // Clamped at the last page, so Next on the final page stays put.
                        imgindex = imgindex < memArray.Count - 1 ? imgindex + 1 : imgindex;
                        // Moving from index 9 to 10 takes section 0 to 1; loadMemImage below
                        // recomputes the section from the index anyway and rebuilds the buttons.
                        if (imgindex >= (_currentSection + 1) * _pageSize)
                        {
                            _currentSection++;
                        }
                    }
                    else if (e.KeyCode == System.Windows.Forms.Keys.Prior || e.KeyCode == System.Windows.Forms.Keys.Left)
                    {
                        imgindex = imgindex > 0 ? imgindex - 1 : imgindex;
                        if (imgindex < _currentSection * _pageSize)
                        {
                            _currentSection--;
                        }
                    }
                    else if (e.KeyCode == System.Windows.Forms.Keys.Escape)
                    {
                        // The blank image replaces the displayed page before the streams are
                        // dropped and the hosting window closes; once memArray is null, the
                        // loadMemImage call below does nothing.
                        Release();
                        var pw = GetParentWindow();
                        if (pw != null)
                        {
                            memArray.Clear();
                            memArray = null;
                            pw.Close();
                        }
                    }
                    loadMemImage(imgindex);


                    
                }
            }
        }
        /// <summary>
        /// Errors while loading, such as a missing or unreadable file, are swallowed and leave the
        /// previous image shown.
        /// </summary>
        public void loadImage(int imageindex)
        {
            try
            {
                if (imagearray != null)
                {
                    _totalPages = imagearray.Count;
                    imgindex = imageindex;
                    // Integer division picks the section: index 23 gives section 2, pages 21 to
                    // 30.
                    _currentSection = imageindex / _pageSize;
                    UpdatePagination();
                    UpdateImage(imageindex);
                }
                
            }
            catch (Exception)
            {
                
            }
        }

        private void UpdatePagination()
        {
            PageNumbers = new List<int>();
            // Pages are one-based: section 2 gives startPage 21, and with 25 pages endPage is
            // min(30, 25) = 25, so the last section can hold fewer than ten buttons.
            int startPage = _currentSection * _pageSize + 1;
            int endPage = Math.Min(startPage + _pageSize - 1, _totalPages);
            for (int i = startPage; i <= endPage; i++)
            {
                PageNumbers.Add(i);
            }
            // Assigning a new list replaces all buttons with those of the current section.
            paginationControl.ItemsSource = PageNumbers;
        }

        private void UpdateImage(int imageindex)
        {
            // Out-of-range indexes leave the current image and labels untouched.
            if (imageindex >= 0 && imageindex < imagearray.Count)
            {
                using (FileStream fs = new FileStream(imagearray[imageindex], FileMode.Open, FileAccess.Read))
                {
                    BitmapImage myBitmapImage = new BitmapImage();
                    myBitmapImage.BeginInit();
                    // OnLoad decodes the whole file during EndInit, so the image stays valid after
                    // the using block closes the stream and the file is not left open.
                    myBitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                    myBitmapImage.StreamSource = fs;
                    myBitmapImage.EndInit();
                    imageV.Source = myBitmapImage;
                }
                currentPageIndex.Text = (imgindex + 1).ToString();
                SelectButton();
                totalPages.Text = _totalPages.ToString();
                paginationpanel.Visibility = Visibility.Visible;
            }
        }

        private void UpdateMemImage(int imageindex)
        {
            try
            {
                if (imageindex >= 0 && imageindex < memArray.Count)
                {
                    // Rewinding is needed because a stream shown earlier is left at its end after
                    // decoding; without it a second visit to the page would read nothing.
                    memArray[imageindex].Position = 0;
                    var image = new BitmapImage();
                    image.BeginInit();
                    image.StreamSource = memArray[imageindex];
                    // With OnLoad the bitmap takes its data at EndInit, so the same stream can be
                    // rewound and decoded again on a later visit.
                    image.CacheOption = BitmapCacheOption.OnLoad;
                    image.EndInit();
                    imageV.Source = image;

                    currentPageIndex.Text = (imgindex + 1).ToString();
                    SelectButton();
                    totalPages.Text = _totalPages.ToString();
                    paginationpanel.Visibility = Visibility.Visible;
                }

            }
            catch (Exception)
            {

                
            }
        }

        private void BtnPrevious_Click(object sender, RoutedEventArgs e)
        {
            // Stops at the first page; dropping below the section's first index moves back one
            // section and rebuilds the buttons, e.g. index 10 to 9 takes section 1 to 0.
            if (imgindex > 0)
            {
                imgindex--;
                if (imgindex < _currentSection * _pageSize)
                {
                    _currentSection--;
                    UpdatePagination();
                }
                // memArray wins when set; otherwise the file list is used.
                if (memArray != null) UpdateMemImage(imgindex); else UpdateImage(imgindex);
            }
        }

        private void SelectButton()
        {
            // The button's position within the section is the index modulo ten: index 23 is the
            // fourth button, page 24.
            var container = paginationControl.ItemContainerGenerator.ContainerFromIndex(imgindex % _pageSize) as ContentPresenter;
            if (container != null)
            {
                container.ApplyTemplate();
                var button = FindVisualChild<Button>(container);
                if (button != null)
                {
                    // Reset the background color of the last clicked button
                    if (_lastClickedButton != null)
                    {
                        _lastClickedButton.Background = new SolidColorBrush(Colors.White);
                        _lastClickedButton.Foreground = new SolidColorBrush(Colors.Black);
                    }

                    // Change the background color of the current button
                    button.Background = new SolidColorBrush(Color.FromRgb(151, 71, 255));
                    button.Foreground = new SolidColorBrush(Colors.White);

                    // Remembered so the next call can put it back to white on black.
                    _lastClickedButton = button;
                }
            }
            else
            {
                // If the container is not found, try to get it after the UI has been updated
                this.Dispatcher.InvokeAsync(() => SelectButton(), System.Windows.Threading.DispatcherPriority.Background);
            }
        }

        private void BtnNext_Click(object sender, RoutedEventArgs e)
        {
            // The upper bound comes from _totalPages, which loadMemImage or loadImage sets from the
            // page count.
            if (imgindex < _totalPages - 1)
            {
                imgindex++;
                if (imgindex >= (_currentSection + 1) * _pageSize)
                {
                    _currentSection++;
                    UpdatePagination();
                }
                
                if (memArray != null) UpdateMemImage(imgindex); else UpdateImage(imgindex);
            }
        }

        /// <summary>
        /// Depth-first search that returns the first descendant of type T, or null when there is
        /// none.
        /// </summary>
        private static T FindVisualChild<T>(DependencyObject parent) where T : DependencyObject
        {
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(parent); i++)
            {
                var child = VisualTreeHelper.GetChild(parent, i);
                if (child is T result)
                    return result;

                var childOfChild = FindVisualChild<T>(child);
                if (childOfChild != null)
                    return childOfChild;
            }
            return null;
        }


        /// <summary>
        /// Walks up the visual tree and returns null when the control is not hosted in a Window.
        /// </summary>
        private Window GetParentWindow()
        {
            DependencyObject parent = this;
            while (parent != null && !(parent is Window))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }
            return parent as Window;
        }

        /// <summary>
        /// _totalPages and the page buttons are rebuilt on every call, for the group of ten that
        /// holds imageindex.
        /// </summary>
        internal void loadMemImage(int imageindex)
        {
            try
            {
                if (memArray!= null)
                {
                    _totalPages = memArray.Count;
                    imgindex = imageindex;
                    _currentSection = imageindex / _pageSize;
                    UpdatePagination();
                    UpdateMemImage(imageindex);
                }
            }
            catch (Exception)
            {
                
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
        }

        #region Pagination
        /// <summary>
        /// Mirrors paginationpanel's visibility so the timer and reset methods only touch the panel
        /// on a change.
        /// </summary>
        private bool _isPaginationVisible;
        private System.Windows.Threading.DispatcherTimer _activityTimer;
        private int _totalPages;
        /// <summary>
        /// Zero-based group of ten pages whose buttons are shown.
        /// </summary>
        private int _currentSection = 0;
        /// <summary>
        /// Button currently highlighted by SelectButton.
        /// </summary>
        private Button _lastClickedButton;
        private const int _pageSize = 10;
        private void imageV_MouseUp(object sender, MouseButtonEventArgs e)
        {
            ResetActivityTimer();

            if (System.Windows.Forms.Cursor.Position.X > System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width * 0.9)
            {
                Cursor = Cursors.ScrollE;
                // Right-edge clicks only advance through in-memory pages, and the loadMemImage
                // call at the end redraws only while memArray is set.
                imgindex = memArray != null && imgindex < memArray.Count - 1 ? imgindex + 1 : imgindex;
                if (imgindex >= (_currentSection + 1) * _pageSize)
                {
                    _currentSection++;
                    UpdatePagination();
                }
            }
            else if (System.Windows.Forms.Cursor.Position.X < System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width * 0.1)
            {
                Cursor = Cursors.ScrollW;
                imgindex = imgindex > 0 ? imgindex - 1 : imgindex;
                if (imgindex < _currentSection * _pageSize)
                {
                    _currentSection--;
                    UpdatePagination();
                }
            }
            else
            {
                Cursor = null;
            }


            // loadMemImage recomputes the section from imgindex, so the page buttons and image
            // match the index after an edge click.
            loadMemImage(imgindex);
        }

        #endregion
        /// <summary>
        /// Clearing Source first drops the displayed bitmap before the blank placeholder from the
        /// application's resources is shown.
        /// </summary>
        internal void Release()
        {
            imageV.Source = null;
            imageV.Source = new BitmapImage(new Uri("pack://application:,,,/Assets/Icons/blank.png"));
        }

        private void PageButton_Click(object sender, RoutedEventArgs e)
        {


            var button = sender as Button;
            // The button's content is its one-based page number, so page 24 selects index 23; the
            // section stays the same because only the current section's pages have buttons.
            if (button != null && int.TryParse(button.Content.ToString(), out int pageNumber))
            {
                imgindex = pageNumber - 1;
                if (memArray != null) UpdateMemImage(imgindex); else UpdateImage(imgindex);
            }
        }
    }
}
