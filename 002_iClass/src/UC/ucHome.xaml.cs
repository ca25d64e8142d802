/*
 * Runs a WPF home screen with three parts: a carousel of three digital products that moves on
 * every five seconds, and bindable lists of new book arrivals and update notes. The constructor
 * builds the carousel items and navigation dots in code, starts a DispatcherTimer, fills the two
 * collections, then makes the control its own DataContext. Timer ticks and dot clicks both set
 * currentIndex and call UpdateCarouselUI. UpdateCarouselUI copies the current entry into the
 * carousel items, records its link and recolours the dots. A dot click stops the timer for ten
 * seconds, and clicks on carousel images or on URL-tagged images open a link through the system
 * shell.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Net.Http;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Windows.Markup;
using Newtonsoft.Json;


namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for ucHome.xaml
    /// </summary>
    public partial class ucHome : UserControl
    {
        /// <summary>
        /// Ticks every five seconds while enabled. It is created and started in StartCarouselTimer,
        /// stopped by PauseTimer, and started again by ResumeTimer and UserControl_Loaded.
        /// </summary>
        private DispatcherTimer timer;
        /// <summary>
        /// Index into digitalSolutions of the entry on show. The modulo in Timer_Tick and the dot
        /// tags, which run from 0 to Count - 1, keep it in range.
        /// </summary>
        private int currentIndex = 0;
        private ObservableCollection<DigitalSolution> digitalSolutions;
        private Dictionary<int, int> countToMarginCollapsed = new Dictionary<int, int>
        {
            { 4, -105 },
            { 5, -120 }
        };
        /// <summary>
        /// Link of the entry on show, rewritten by UpdateCarouselUI. Every carousel image's click
        /// handler reads this field rather than its own item's link, so any carousel image opens
        /// the link of the current entry.
        /// </summary>
        private string currentProductLink = string.Empty;
        /// <summary>
        /// Set only when PauseTimer actually stops a running timer. ResumeTimer therefore restarts
        /// only a timer that PauseTimer stopped, and a second resume does nothing.
        /// </summary>
        private bool isTimerPaused = false;
        /// <summary>
        /// Plain auto-property with no change notification, so XAML bindings see the collection
        /// assigned before DataContext is set.
        /// </summary>
        public ObservableCollection<NewArrival> NewArrivals { get; set; }
        public ObservableCollection<UpdatePoint> UpdatePoints { get; set; }
        public ucHome()
        {
            // Must run first, because InitializeCarousel adds children to carouselPanel and
            // navigationDotsPanel, which are created from the XAML.
            InitializeComponent();
            InitializeCarousel();
            StartCarouselTimer();

            InitializeNewArrivalData();


            UpdatePoints = new ObservableCollection<UpdatePoint>
            {
                new UpdatePoint { Heading = "Enhanced Design", Content = "Streamlined interface with a modern look and feel for improved user experience." },
                new UpdatePoint { Heading = "Board Work", Content = "Designed to help teachers present complex concepts systematically and efficiently, saving valuable time on drawing." },
                new UpdatePoint { Heading = "Expanded Content", Content = "Addition of sample test papers to aid in student assessment and preparation." },
                new UpdatePoint { Heading = "Subject-wise Planner", Content = "Comprehensive planner offering subject-wise content organization for effective lesson planning." },
                new UpdatePoint { Heading = "E-Version of Brightway's book", Content = "Access to digital versions of Brightway's INotebook and I Mentor Series for convenient reference and teaching." }
            };


            // Set last, after NewArrivals and UpdatePoints are filled, because those properties
            // raise no change notification and bindings read the values present when the context
            // is set.
            this.DataContext = this;

        }

        /// <summary>
        /// A DispatcherTimer runs on the dispatcher of the thread that creates it, so ticks arrive
        /// on the UI thread, where UpdateCarouselUI may touch controls.
        /// </summary>
        private void StartCarouselTimer()
        {
            timer = new DispatcherTimer();
            timer.Interval = TimeSpan.FromSeconds(5); // Change image every 5 seconds
            timer.Tick += Timer_Tick;
            timer.Start();
        }
        /// <summary>
        /// Heading and body text for one entry in UpdatePoints, read through XAML bindings.
        /// </summary>
        public class UpdatePoint
        {
            public string Heading { get; set; }
            public string Content { get; set; }
        }


        /// <summary>
        /// One carousel slide: an image path loaded as a relative Uri, its caption, and the link
        /// opened when its image is clicked.
        /// </summary>
        public class DigitalSolution
        {
            public string ImagePath { get; set; }
            public string Description { get; set; }
            public string ProductLink { get; set; }
        }

        /// <summary>
        /// Same shape as DigitalSolution, used for the items of NewArrivals.
        /// </summary>
        public class NewArrival
        {
            public string ImagePath { get; set; }
            public string Description { get; set; }
            public string ProductLink { get; set; }
        }




        /// <summary>
        /// Replaces NewArrivals with a new collection of book covers and captions. The constructor
        /// calls it before setting DataContext so that bindings pick up the filled list.
        /// </summary>
        public void InitializeNewArrivalData()
        {
            NewArrivals = new ObservableCollection<NewArrival>
            {
                new NewArrival { ImagePath = "./../Assets/BookCovers/IC-3.png", Description = "I-Class Buddy (STD-3)", ProductLink = "https://brightway.example/app/pages/product-inotebook.html" },
                new NewArrival { ImagePath = "./../Assets/BookCovers/IC-4.png", Description = "I-Class Buddy (STD-4)", ProductLink = "https://brightway.example/app/pages/product-inotebook.html" },
                new NewArrival { ImagePath = "./../Assets/BookCovers/IC-5.png", Description = "I-Class Buddy (STD-5)", ProductLink = "https://brightway.example/app/pages/product-inotebook.html" },
                new NewArrival { ImagePath = "./../Assets/BookCovers/IC-6.png", Description = "I-Class Buddy (STD-6)", ProductLink = "https://brightway.example/app/pages/product-inotebook.html" },
                new NewArrival { ImagePath = "./../Assets/BookCovers/IC-7.png", Description = "I-Class Buddy (STD-7)", ProductLink = "https://brightway.example/app/pages/product-inotebook.html" },
                new NewArrival { ImagePath = "./../Assets/BookCovers/IMQ-MATHS-6-7-8.png", Description = "ગણિત - I Mentor Series (STD - 6-7-8) કલરફુલ એડિશન", ProductLink = "https://brightway.example/app/pages/product-inotebook.html" },
                new NewArrival { ImagePath = "./../Assets/BookCovers/IMQ-SCIENCE-6-7-8.png", Description = "વિજ્ઞાન - I Mentor Series (STD - 6-7-8) કલરફુલ એડિશન", ProductLink = "https://brightway.example/app/pages/product-inotebook.html" },
                new NewArrival { ImagePath = "./../Assets/BookCovers/ગ્રાફબુક-6-7-8.png", Description = "ગ્રાફબુક (ધોરણ 6-7-8)", ProductLink = "https://brightway.example/app/pages/product-inotebook.html" },
                new NewArrival { ImagePath = "./../Assets/BookCovers/નકશાપોથી-6-7-8.png", Description = "નકશાપોથી (ધોરણ 6-7-8)", ProductLink = "https://brightway.example/app/pages/product-inotebook.html" },
                new NewArrival { ImagePath = "./../Assets/BookCovers/પ્રયોગપોથી-6-7-8.png", Description = "પ્રયોગપોથી (ધોરણ 6-7-8)", ProductLink = "https://brightway.example/app/pages/product-inotebook.html" },
                new NewArrival { ImagePath = "./../Assets/BookCovers/લેખનકળા-3-4-5.png", Description = "લેખનકળા (ધોરણ 3-4-5)", ProductLink = "https://brightway.example/app/pages/product-inotebook.html" },
                new NewArrival { ImagePath = "./../Assets/BookCovers/EM_GK.png", Description = "GENERAL KNOWLEDGE (STD. 1 TO 8) ENGLISH MEDIUM", ProductLink = "https://brightway.example/app/pages/product-inotebook.html" },


            };
        }

        /// <summary>
        /// UseShellExecute hands the URL to the operating system's default handler, which is needed
        /// on .NET Core and later, where the default is false. A failed launch is shown in a
        /// message box instead of escaping the click handler.
        /// </summary>
        private void OpenUrl(string url)
        {
            try
            {
                Process.Start(new ProcessStartInfo { FileName = url, UseShellExecute = true });
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to open link: " + ex.Message);
            }
        }

        /// <summary>
        /// Handles any Image whose Tag holds a URL string. A sender that is not an Image, or a Tag
        /// that is null or not a string, is ignored.
        /// </summary>
        private void Image_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Image clickedImage && clickedImage.Tag is string url)
            {
                OpenUrl(url);
            }
        }


        /// <summary>
        /// For each solution it builds a Border holding a StackPanel with an Image and a TextBlock
        /// inside carouselPanel, plus one dot in navigationDotsPanel. UpdateCarouselUI relies on
        /// that exact two-child shape.
        /// </summary>
        private void InitializeCarousel()
        {
            // Populate the ObservableCollection with images and descriptions
            digitalSolutions = new ObservableCollection<DigitalSolution>
        {
            new DigitalSolution { ImagePath = "./../Assets/Theme/ideal_student_app2 1.png", Description = "Stay ahead in your studies with the Brightway Student App, featuring interactive learning modules, MCQs, and detailed progress reports.",ProductLink="https://play.google.com/store/apps/details?id=com.brightway.studentapp&pli=1" },
            new DigitalSolution { ImagePath = "./../Assets/Theme/i-notebook 1.png", Description = "Access comprehensive answer keys, exam papers, and planning tools on the I Notebook Portal, simplifying school operations.", ProductLink="https://brightway.example/app/pages/product-inotebook.html" },
            new DigitalSolution { ImagePath = "./../Assets/Theme/IPaperset 1.png", Description = "Effortlessly create customized exam papers tailored to your school's curriculum with I Paperset Generation.",ProductLink="https://brightway.example/app/pages/paperset.html" }

        };
            // Seeds the link so a click before the first tick opens the first entry's link,
            // matching the first dot, which starts highlighted.
            if (digitalSolutions.Count > 0)
            {
                currentProductLink = digitalSolutions[0].ProductLink;
            }

            // Create carousel items with an image and description
            foreach (var item in digitalSolutions)
            {
                // Create a container for the image and description
                var itemContainer = new Border
                {
                    Width = 900,
                    Margin = new Thickness(10, 20, 10, 20),
                    Background = Brushes.Transparent
                };

                var contentPanel = new StackPanel
                {
                    Orientation = Orientation.Vertical
                };

                // Image
                var image = new Image
                {
                    Source = new BitmapImage(new Uri(item.ImagePath, UriKind.Relative)),
                    Width = 120,
                    Height = 120,
                    Stretch = Stretch.Uniform,
                    Cursor = Cursors.Hand

                };

                // The lambda reads currentProductLink at click time, not when it is attached, so
                // it follows whatever entry the timer or a dot has selected.
                image.MouseLeftButtonDown += (sender, e) =>
                {
                    if (!string.IsNullOrEmpty(currentProductLink))
                    {
                        OpenUrl(currentProductLink);
                    }
                };

                // Description
                var description = new TextBlock
                {
                    Text = item.Description,
                    HorizontalAlignment = HorizontalAlignment.Center,
                    TextAlignment = TextAlignment.Center,
                    TextWrapping = TextWrapping.Wrap,
                    Width = 700,
                    Margin = new Thickness(0, 40, 0, 0)
                };

                // Add the image and description to the content panel
                contentPanel.Children.Add(image);
                // The order matters: UpdateCarouselUI expects the Image at child index 0 and the
                // TextBlock at index 1.
                contentPanel.Children.Add(description);

                // Add the content panel to the item container
                itemContainer.Child = contentPanel;

                // Add the item container to the carousel
                carouselPanel.Children.Add(itemContainer);
            }

            // Create navigation dots
            for (int i = 0; i < digitalSolutions.Count; i++)
            {
                // Tag stores the slide index as a boxed int, which Dot_MouseDown unboxes. The
                // first dot starts blue to match currentIndex 0.
                var dot = new Ellipse
                {
                    Width = 10,
                    Height = 10,
                    Fill = i == 0 ? Brushes.DodgerBlue : Brushes.LightGray,
                    Margin = new Thickness(10, 10, 10, 20),
                    Tag = i,
                    Cursor = Cursors.Hand
                };
                dot.MouseDown += Dot_MouseDown;
                navigationDotsPanel.Children.Add(dot);
            }
        }
        private void Dot_MouseDown(object sender, MouseButtonEventArgs e)
        {
            if (sender is Ellipse dot)
            {
                // This unboxing works only because InitializeCarousel stored an int in every dot's
                // Tag.
                int clickedIndex = (int)dot.Tag;

                // Update images and descriptions
                currentIndex = clickedIndex;
                UpdateCarouselUI();

                // Pause the timer temporarily if needed
                PauseTimer();
                // Worked example: a click at 0 s stops the timer and schedules a resume at 10 s. A
                // second click at 4 s finds the timer already stopped, so PauseTimer changes
                // nothing. At 10 s the first resume restarts the timer, and at 14 s the second
                // finds the flag cleared and does nothing. A burst of clicks therefore pauses the
                // carousel for ten seconds from its first click.
                Task.Delay(TimeSpan.FromSeconds(10)).ContinueWith(_ =>
                {
                    // The Task.Delay continuation runs on a thread-pool thread, so it marshals
                    // back to the application's UI dispatcher before touching the timer and the
                    // flag.
                    Application.Current.Dispatcher.Invoke(() =>
                    {
                        ResumeTimer();
                    });
                });
            }
        }

        /// <summary>
        /// A timer that is null or already stopped is left alone, and isTimerPaused keeps its
        /// previous value.
        /// </summary>
        private void PauseTimer()
        {
            if (timer != null && timer.IsEnabled)
            {
                timer.Stop();
                isTimerPaused = true;
            }
        }

        private void ResumeTimer()
        {
            if (isTimerPaused)
            {
                timer.Start();
                isTimerPaused = false;
            }
        }
        /// <summary>
        /// Walks every carousel container. Any child that is not a Border with a StackPanel of
        /// exactly an Image and a TextBlock is skipped.
        /// </summary>
        private void UpdateCarouselUI()
        {
            for (int i = 0; i < carouselPanel.Children.Count; i++)
            {
                if (carouselPanel.Children[i] is Border border)
                {
                    if (border.Child is StackPanel contentPanel && contentPanel.Children.Count == 2)
                    {
                        var image = contentPanel.Children[0] as Image;
                        var description = contentPanel.Children[1] as TextBlock;

                        if (image != null && description != null)
                        {
                            // Each matching container gets the image, caption and link of
                            // digitalSolutions[currentIndex]. The index itself is not taken from
                            // the loop counter i.
                            image.Source = new BitmapImage(new Uri(digitalSolutions[currentIndex].ImagePath, UriKind.Relative));
                            description.Text = digitalSolutions[currentIndex].Description;
                            currentProductLink = digitalSolutions[currentIndex].ProductLink;
                        }
                    }
                }
            }

            // The dots are recoloured after the content so that the highlighted dot matches
            // currentIndex.
            UpdateNavigationDots();
        }

        private void UpdateNavigationDots()
        {
            // Update the navigation dots based on the current index
            for (int i = 0; i < navigationDotsPanel.Children.Count; i++)
            {
                // Ensure the child is of type Ellipse before casting
                if (navigationDotsPanel.Children[i] is Ellipse dot)
                {
                    // Only the dot at currentIndex is blue, so clicking a dot or a tick moves the
                    // highlight.
                    dot.Fill = i == currentIndex ? Brushes.DodgerBlue : Brushes.LightGray;
                }
            }
        }


        /// <summary>
        /// Example with the three entries: the index runs 0, 1, 2, then wraps to 0, because (2 + 1)
        /// % 3 is 0.
        /// </summary>
        private void Timer_Tick(object sender, EventArgs e)
        {
            // Change to the next image in the carousel
            currentIndex = (currentIndex + 1) % digitalSolutions.Count;
            UpdateCarouselUI();
        }

        /// <summary>
        /// BeginAnimation replaces any running Opacity animation. By default the animation then
        /// holds its end value, so a later local Opacity setting stays hidden until another
        /// animation replaces it.
        /// </summary>
        private void AnimateImageOut(Image image)
        {
            // Simple fade out animation
            DoubleAnimation fadeOut = new DoubleAnimation(0, TimeSpan.FromSeconds(1));
            image.BeginAnimation(OpacityProperty, fadeOut);
        }

        /// <summary>
        /// Same mechanism as AnimateImageOut, but it returns Opacity to 1 over two seconds, twice
        /// the fade-out time.
        /// </summary>
        private void AnimateImageIn(Image image)
        {
            // Simple fade in animation
            DoubleAnimation fadeIn = new DoubleAnimation(1, TimeSpan.FromSeconds(2));
            image.BeginAnimation(OpacityProperty, fadeIn);

        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The constructor has already started the timer, so this starts ticking again when the
            // timer has been stopped.
            timer.Start(); // Start the timer when the control is loaded
        }

        public void ExpandComponent()
        {
            // The resource must exist under this key in this control's Resources and be a
            // Storyboard, or the cast or Begin call throws.
            Storyboard storyboard = (Storyboard)this.Resources["ExpandComponentStoryboard"];
            storyboard.Begin();
        }

        public void CollapseComponent()
        {
            // Same rules as ExpandComponent, for the key "CollapseComponentStoryboard".
            Storyboard storyboard = (Storyboard)this.Resources["CollapseComponentStoryboard"];
            storyboard.Begin();
        }


        
    }


}
