// Stand-in for System.Windows of the Windows Phone Silverlight runtime, which can't be had here:
// only the types and members that NineMens7, its XAML and the host call.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;

namespace System.Windows
{
    public delegate void RoutedEventHandler(object sender, RoutedEventArgs e);

    public class RoutedEventArgs : EventArgs
    {
    }

    public class ApplicationUnhandledExceptionEventArgs : EventArgs
    {
        public bool Handled { get; set; }
    }

    public enum HorizontalAlignment { Left, Center, Right, Stretch }

    public enum VerticalAlignment { Top, Center, Bottom, Stretch }

    public struct Point
    {
        public Point(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }
    }

    public struct Thickness
    {
        public Thickness(double uniformLength) : this(uniformLength, uniformLength, uniformLength, uniformLength)
        {
        }

        public Thickness(double left, double top, double right, double bottom)
        {
            Left = left;
            Top = top;
            Right = right;
            Bottom = bottom;
        }

        public double Left { get; set; }
        public double Top { get; set; }
        public double Right { get; set; }
        public double Bottom { get; set; }
    }

    public class UIElement
    {
        public event EventHandler<GestureEventArgs> Tap;

        /// <summary>
        /// The element that holds this one: a panel, a content control, or the frame for a page.
        /// </summary>
        internal UIElement Parent { get; set; }

        internal bool HasTap
        {
            get { return Tap != null; }
        }

        internal void RaiseTap(GestureEventArgs e)
        {
            Tap(this, e);
        }

        internal virtual IEnumerable<UIElement> LogicalChildren
        {
            get { yield break; }
        }

        /// <summary>
        /// Every element below this one, each before its own children, so later ones lie on top.
        /// </summary>
        internal IEnumerable<UIElement> Descendants()
        {
            foreach (UIElement child in LogicalChildren)
            {
                yield return child;
                foreach (UIElement d in child.Descendants())
                    yield return d;
            }
        }
    }

    public class FrameworkElement : UIElement
    {
        public FrameworkElement()
        {
            Width = double.NaN;
            Height = double.NaN;
            HorizontalAlignment = HorizontalAlignment.Stretch;
            VerticalAlignment = VerticalAlignment.Stretch;
        }

        public string Name { get; set; }
        public Thickness Margin { get; set; }
        public double Width { get; set; }
        public double Height { get; set; }
        public HorizontalAlignment HorizontalAlignment { get; set; }
        public VerticalAlignment VerticalAlignment { get; set; }

        public object FindName(string name)
        {
            return Descendants().OfType<FrameworkElement>().FirstOrDefault(e => e.Name == name);
        }
    }

    public class Application
    {
        public Application()
        {
            Current = this;
            ApplicationLifetimeObjects = new List<object>();
        }

        public static Application Current { get; private set; }

        public UIElement RootVisual { get; set; }

        public IList ApplicationLifetimeObjects { get; private set; }

        public event EventHandler<ApplicationUnhandledExceptionEventArgs> UnhandledException;

        /// <summary>
        /// Tells UnhandledException of an exception; true when a handler marked it handled.
        /// </summary>
        internal bool RaiseUnhandledException()
        {
            var e = new ApplicationUnhandledExceptionEventArgs();
            if (UnhandledException != null)
                UnhandledException(this, e);
            return e.Handled;
        }

        public static void LoadComponent(object component, Uri resourceLocator)
        {
            XamlLoader.Load(component, resourceLocator.OriginalString);
        }
    }
}
