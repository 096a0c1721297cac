// Stand-in for the phone that runs NineMens7: it starts the app as the phone does from
// WMAppManifest.xml, passes it clicks, touches and the Back key, and prints what the page shows.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Xml.Linq;
using Microsoft.Phone.Controls;
using Microsoft.Phone.Shell;
using NineMens7;
using CheckBox = System.Windows.Controls.CheckBox;

namespace PhoneHost
{
    public class Phone
    {
        private PhoneApplicationService service;

        public App App { get; private set; }

        public PhoneApplicationPage Page
        {
            get { return (PhoneApplicationPage)App.RootFrame.Content; }
        }

        /// <summary>
        /// Creates the app, raises Launching and opens the manifest's default page.
        /// </summary>
        public void Start()
        {
            App = new App();
            service = App.ApplicationLifetimeObjects.OfType<PhoneApplicationService>().Single();
            XElement task = XElement.Load(Path.Combine(AppContext.BaseDirectory, "Properties", "WMAppManifest.xml"))
                .Descendants("DefaultTask").Single();
            Guard(() =>
            {
                service.RaiseLaunching();
                App.RootFrame.Navigate(new Uri("/" + task.Attribute("NavigationPage").Value, UriKind.Relative));
            });
        }

        /// <summary>
        /// Runs one command: "click NAME", "tap X Y" or "back". False once the app has closed.
        /// </summary>
        public bool Run(string command)
        {
            string[] w = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            double x = 0, y = 0;
            if (w.Length == 2 && w[0] == "click")
                Guard(() => Click(w[1]));
            else if (w.Length == 3 && w[0] == "tap" && double.TryParse(w[1], NumberStyles.Float, CultureInfo.InvariantCulture, out x)
                && double.TryParse(w[2], NumberStyles.Float, CultureInfo.InvariantCulture, out y))
                Guard(() => Tap(new Point(x, y)));
            else if (w.Length == 1 && w[0] == "back")
            {
                bool open = true;
                Guard(() => open = App.RootFrame.BackKeyPress());
                if (!open)
                    service.RaiseClosing();
                return open;
            }
            else
                Console.Error.WriteLine("commands: click NAME, tap X Y, back");
            return true;
        }

        /// <summary>
        /// Button raises Click; RadioButton is checked; CheckBox is toggled.
        /// </summary>
        private void Click(string name)
        {
            object element = Page.FindName(name);
            if (element is Button button)
                button.RaiseClick();
            else if (element is RadioButton radio)
                radio.IsChecked = true;
            else if (element is CheckBox check)
                check.IsChecked = check.IsChecked != true;
            else
                Console.Error.WriteLine("no button named " + name);
        }

        /// <summary>
        /// The touch goes to the topmost element with a Tap handler whose box holds the point.
        /// </summary>
        private void Tap(Point p)
        {
            FrameworkElement target = Page.Descendants().OfType<FrameworkElement>().LastOrDefault(e => e.HasTap
                && e.Margin.Left <= p.X && p.X <= e.Margin.Left + e.Width && e.Margin.Top <= p.Y && p.Y <= e.Margin.Top + e.Height);
            if (target != null)
                target.RaiseTap(new GestureEventArgs(p));
        }

        /// <summary>
        /// An exception goes to Application.UnhandledException; unhandled, it ends the host.
        /// </summary>
        private void Guard(Action action)
        {
            try
            {
                action();
            }
            catch (Exception) when (App.RaiseUnhandledException())
            {
            }
        }

        /// <summary>
        /// The current page's path, then a line for each element that shows something.
        /// </summary>
        public string Print()
        {
            var s = new StringBuilder(App.RootFrame.CurrentSource.OriginalString).AppendLine();
            foreach (FrameworkElement e in Page.Descendants().OfType<FrameworkElement>())
            {
                string shown = e is TextBlock block ? block.Text
                    : e is TextBox box ? box.Text
                    : e is Button button ? "[" + button.Content + "]"
                    : e is RadioButton radio ? (radio.IsChecked == true ? "(o) " : "( ) ") + radio.Content
                    : e is CheckBox check ? (check.IsChecked == true ? "[x] " : "[ ] ") + check.Content
                    : e is Image image ? Describe(image)
                    : null;
                if (shown != null)
                    s.AppendLine("  " + e.GetType().Name + (e.Name == null ? "" : " " + e.Name) + ": " + shown);
            }
            return s.ToString();
        }

        private static string Describe(Image image)
        {
            string shown = image.Source == null ? "" : ((BitmapImage)image.Source).UriSource.OriginalString;
            if (image.HorizontalAlignment == HorizontalAlignment.Left && image.VerticalAlignment == VerticalAlignment.Top)
                shown += string.Format(CultureInfo.InvariantCulture, " at {0},{1} size {2}x{3}", image.Margin.Left, image.Margin.Top, image.Width, image.Height);
            return shown;
        }
    }
}
