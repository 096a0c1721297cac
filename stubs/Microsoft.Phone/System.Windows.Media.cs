// Stand-in for the media, input, ink and animation parts of the Windows Phone Silverlight runtime:
// only what NineMens7 and the host call. An image only names its file; nothing is drawn.
namespace System.Windows.Media
{
    public abstract class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    public sealed class BitmapImage : ImageSource
    {
        public BitmapImage(Uri uriSource)
        {
            UriSource = uriSource;
        }

        public Uri UriSource { get; set; }
    }
}

namespace System.Windows.Input
{
    public class GestureEventArgs : RoutedEventArgs
    {
        private readonly Point point;

        /// <summary>
        /// A touch at point, in page coordinates.
        /// </summary>
        internal GestureEventArgs(Point point)
        {
            this.point = point;
        }

        /// <summary>
        /// The touch relative to the box of relativeTo, whose top left corner is its margin.
        /// </summary>
        public Point GetPosition(UIElement relativeTo)
        {
            Thickness m = ((FrameworkElement)relativeTo).Margin;
            return new Point(point.X - m.Left, point.Y - m.Top);
        }
    }
}

// The pages import these two namespaces and use nothing of them.
namespace System.Windows.Ink
{
    internal static class Unused
    {
    }
}

namespace System.Windows.Media.Animation
{
    internal static class Unused
    {
    }
}
