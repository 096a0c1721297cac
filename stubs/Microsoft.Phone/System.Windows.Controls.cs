// Stand-in for the controls of the Windows Phone Silverlight runtime: only the types and members
// that NineMens7, its XAML and the host call.
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using System.Windows.Navigation;

namespace System.Windows.Controls
{
    public sealed class UIElementCollection : Collection<UIElement>
    {
        private readonly UIElement owner;

        internal UIElementCollection(UIElement owner)
        {
            this.owner = owner;
        }

        protected override void InsertItem(int index, UIElement item)
        {
            item.Parent = owner;
            base.InsertItem(index, item);
        }
    }

    public class Panel : FrameworkElement
    {
        public Panel()
        {
            Children = new UIElementCollection(this);
        }

        public UIElementCollection Children { get; private set; }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get { return Children; }
        }
    }

    public class Grid : Panel
    {
    }

    public class StackPanel : Panel
    {
    }

    public class ContentControl : FrameworkElement
    {
        private object content;

        public object Content
        {
            get { return content; }
            set
            {
                content = value;
                if (value is UIElement element)
                    element.Parent = this;
            }
        }

        internal override IEnumerable<UIElement> LogicalChildren
        {
            get { return content is UIElement element ? new[] { element } : Enumerable.Empty<UIElement>(); }
        }
    }

    public class ScrollViewer : ContentControl
    {
    }

    public class TextBlock : FrameworkElement
    {
        /// <summary>
        /// Text starts null here, while Silverlight's TextBlock and TextBox start with an empty
        /// string.
        /// </summary>
        public string Text { get; set; }
    }

    public class TextBox : FrameworkElement
    {
        public string Text { get; set; }
    }

    public class Image : FrameworkElement
    {
        public ImageSource Source { get; set; }
    }

    public class Button : ContentControl
    {
        public event RoutedEventHandler Click;

        internal void RaiseClick()
        {
            if (Click != null)
                Click(this, new RoutedEventArgs());
        }
    }

    public class CheckBox : ToggleButton
    {
    }

    public class RadioButton : ToggleButton
    {
        public string GroupName { get; set; }

        /// <summary>
        /// Checking a radio button unchecks the others of its group on the same page.
        /// </summary>
        protected override void OnChecked()
        {
            UIElement root = this;
            while (root.Parent != null)
                root = root.Parent;
            foreach (RadioButton other in root.Descendants().OfType<RadioButton>())
            {
                // A null GroupName here joins every other null one on the page, whereas
                // Silverlight groups ungrouped radio buttons by their parent.
                if (other != this && other.GroupName == GroupName)
                    other.IsChecked = false;
            }
            base.OnChecked();
        }
    }

    public class Page : ContentControl
    {
        public NavigationService NavigationService { get; internal set; }
        public NavigationContext NavigationContext { get; internal set; }

        protected internal virtual void OnNavigatedTo(NavigationEventArgs e)
        {
        }

        protected internal virtual void OnNavigatedFrom(NavigationEventArgs e)
        {
        }
    }
}

namespace System.Windows.Controls.Primitives
{
    public class ToggleButton : ContentControl
    {
        private bool? isChecked = false;

        /// <summary>
        /// Raised when IsChecked turns true.
        /// </summary>
        public event RoutedEventHandler Checked;

        public bool? IsChecked
        {
            get { return isChecked; }
            set
            {
                // Only a change to true raises anything here; Silverlight's ToggleButton also
                // raises Unchecked and Indeterminate.
                bool turnsOn = value == true && isChecked != true;
                isChecked = value;
                if (turnsOn)
                    OnChecked();
            }
        }

        protected virtual void OnChecked()
        {
            if (Checked != null)
                Checked(this, new RoutedEventArgs());
        }
    }
}
