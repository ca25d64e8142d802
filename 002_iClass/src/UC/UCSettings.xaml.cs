/*
 * Settings page that lists licensed packages, tracks the selected colour theme, applies theme
 * backgrounds to the main window and opens purchase links. Choosing a theme takes two steps:
 * ChooseTheme moves the tick mark and saves the theme name to application settings, then
 * ApplyTheme builds an image brush and a solid brush, passes them to MainWindow.SetTheme and saves
 * the image URI and colour. The owning MainWindow is captured on Loaded, so applying a theme or
 * activating a package from this control needs the control to be loaded inside a MainWindow first.
 * The control is its own DataContext, so XAML binds to Packages directly.
 */
using iClass.Models;
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using iClass.Properties;

namespace iClass.UC
{
    /// <summary>
    /// Interaction logic for ucSettings.xaml
    /// </summary>
    public partial class UCSettings : UserControl, INotifyPropertyChanged
    {
        /// <summary>
        /// Set only by the Loaded handler; stays null if the control's window is not a MainWindow.
        /// </summary>
        private MainWindow _mainWindow;

        /// <summary>
        /// Row shape for the package list, with one entry per distinct activation code.
        /// </summary>
        public class PackageViewModel
        {
            public string ActivationCode { get; set; }
            public string PackageName { get; set; }
            public string Validity { get; set; }
        }

        
        private ObservableCollection<PackageViewModel> _packages;
        /// <summary>
        /// Replacing the whole collection raises PropertyChanged so bindings pick up the new
        /// instance; adding or removing items inside it is reported by ObservableCollection itself.
        /// </summary>
        public ObservableCollection<PackageViewModel> Packages
        {
            get => _packages;
            set { _packages = value; OnPropertyChanged(nameof(Packages)); }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string name)
            => PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(name));

        public DataTable dtLic;
        public UCSettings()
        {
            InitializeComponent();
            // Restores the saved theme's tick at startup and falls back to Light1 when no name is
            // stored. This only sets the tick and resaves the name; it does not apply a
            // background.
            ChooseTheme(!String.IsNullOrEmpty(iClass.Properties.Settings.Default.ThemeName) ? iClass.Properties.Settings.Default.ThemeName : "Light1");
            this.Loaded += (s, e) =>
            {
                // Window.GetWindow returns the hosting window, or null if there is none; the `as`
                // cast means any other window type leaves _mainWindow unchanged.
                var mw = Window.GetWindow(this) as MainWindow;
                if (mw != null)
                {
                    _mainWindow = mw;
                }
            };
            this.DataContext = this;
        }

        /// <summary>
        /// Rebuilds Packages from Settings.Default.DKLic and keeps the first license seen for each
        /// OrderId. For example, licenses with order ids A, B, A give two rows, with A taken from
        /// the first. A null or empty list leaves an empty collection.
        /// </summary>
        public void loadPackages()
        {
            var lic = Settings.Default.DKLic;
            Packages = new ObservableCollection<PackageViewModel>();

            if (lic != null && lic.Any())
            {
                foreach (var license in lic)
                {
                    if (!Packages.Any(t => t.ActivationCode == license.OrderId))
                    {
                        Packages.Add(new PackageViewModel
                        {
                            ActivationCode = license.OrderId,
                            PackageName = license.LicDescription,
                            Validity = license.ExpiryDate.ToShortDateString() ?? ""
                        });
                    }
                }
            }
        }

        public void HideThemeTicks()
        {
            Light1Tick.Visibility = Visibility.Collapsed;
            Light2Tick.Visibility = Visibility.Collapsed;
            Dark1Tick.Visibility = Visibility.Collapsed;
            Dark2Tick.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// Shows the tick for one of the four known names and saves the name. An unknown name hides
        /// every tick but is still saved.
        /// </summary>
        public void ChooseTheme(String name)
        {
            HideThemeTicks();
            switch (name)
            {
                case "Light1":
                    Light1Tick.Visibility = Visibility.Visible;
                    break;
                case "Light2":
                    Light2Tick.Visibility = Visibility.Visible;
                    break;
                case "Dark1":
                    Dark1Tick.Visibility = Visibility.Visible;
                    break;
                case "Dark2":
                    Dark2Tick.Visibility = Visibility.Visible;
                    break;
            }
            iClass.Properties.Settings.Default.ThemeName = name;
            iClass.Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Each handler pairs a theme name with its background pattern image and an opaque ARGB
        /// fill colour, which ApplyTheme hands to the main window.
        /// </summary>
        private void chooseLight1(object sender, MouseButtonEventArgs e)
        {
            ChooseTheme("Light1");
            ApplyTheme("pack://application:,,,/Assets/Theme/LightPattern1.png", Color.FromArgb(255, 255, 253, 212));
        }

        private void chooseLight2(object sender, MouseButtonEventArgs e)
        {
            ChooseTheme("Light2");
            ApplyTheme("pack://application:,,,/Assets/Theme/LightPattern2.png", Color.FromArgb(255, 212, 221, 255));
        }

        private void chooseDark1(object sender, MouseButtonEventArgs e)
        {
            ChooseTheme("Dark1");
            ApplyTheme("pack://application:,,,/Assets/Theme/DarkPattern1.png", Color.FromArgb(255, 54, 27, 4));
        }

        private void chooseDark2(object sender, MouseButtonEventArgs e)
        {
            ChooseTheme("Dark2");
            ApplyTheme("pack://application:,,,/Assets/Theme/DarkPattern2.png", Color.FromArgb(255, 26, 23, 64));
        }

        /// <summary>
        /// Does nothing, including saving, until Loaded has captured a MainWindow. Color.ToString()
        /// stores the colour as a #AARRGGBB hex string; for example, FromArgb(255, 212, 221, 255)
        /// becomes #FFD4DDFF.
        /// </summary>
        private void ApplyTheme(string imageUri, Color backgroundColor)
        {
            if (_mainWindow != null)
            {
                var backgroundBrush = new ImageBrush
                {
                    ImageSource = new BitmapImage(new Uri(imageUri))
                };

                _mainWindow.SetTheme(backgroundBrush, new SolidColorBrush(backgroundColor));


                Properties.Settings.Default.backgroundImage = imageUri;
                Properties.Settings.Default.BackgroundColor = backgroundColor.ToString();
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Same steps as ApplyTheme, but the window is passed in, so a caller can apply a saved
        /// theme without waiting for this control's Loaded event.
        /// </summary>
        public void ApplyThemeFromParent(MainWindow mw, string imageUri, Color backgroundColor)
        {

            if (mw != null)
            {
                var backgroundBrush = new ImageBrush
                {
                    ImageSource = new BitmapImage(new Uri(imageUri))
                };

                mw.SetTheme(backgroundBrush, new SolidColorBrush(backgroundColor));

                Properties.Settings.Default.backgroundImage = imageUri;
                Properties.Settings.Default.BackgroundColor = backgroundColor.ToString();
                Properties.Settings.Default.Save();
            }
        }

        private void activatePackageClick(object sender, RoutedEventArgs e)
        {
            // Delegates to the main window's license handler with null arguments, and needs
            // _mainWindow to have been set by Loaded.
            _mainWindow.AddLicense_Click(null, null);
        }

        private void buyPackageClick(object sender, RoutedEventArgs e)
        {
            OpenUrl("https://www.learningportal.example/");
        }

        private void buyDataPackageClick(object sender, RoutedEventArgs e)
        {
            OpenUrl("https://forms.zohopublic.in/learningportal/form/DataPendriveOrderForm2/formperma/FORM_ID_PLACEHOLDER");
        }

        /// <summary>
        /// UseShellExecute = true lets the shell open the URL in the default browser, because a URL
        /// is not an executable. Any failure is shown in a message box instead of being thrown.
        /// </summary>
        private void OpenUrl(string url)
        {
            try
            {
                System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo
                {
                    FileName = url,
                    UseShellExecute = true
                });
            }
            catch (Exception ex)
            {
                MessageBox.Show("Unable to open link: " + ex.Message);
            }
        }

    }
}
