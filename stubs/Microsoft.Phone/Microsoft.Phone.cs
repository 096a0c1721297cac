// Stand-in for Microsoft.Phone.Controls and Microsoft.Phone.Shell of the Windows Phone 7.1 runtime:
// only what NineMens7 and the host call.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Xml.Linq;

namespace Microsoft.Phone.Controls
{
    public class PhoneApplicationPage : Page
    {
        protected internal virtual void OnBackKeyPress(CancelEventArgs e)
        {
        }
    }

    /// <summary>
    /// Shows one page at a time and keeps the pages left behind on a back stack.
    /// </summary>
    public class PhoneApplicationFrame : ContentControl
    {
        private readonly NavigationService navigationService;
        private readonly Stack<KeyValuePair<PhoneApplicationPage, Uri>> backStack = new Stack<KeyValuePair<PhoneApplicationPage, Uri>>();

        public PhoneApplicationFrame()
        {
            navigationService = new NavigationService(this);
        }

        public event EventHandler<NavigationEventArgs> Navigated;
        public event EventHandler<NavigationFailedEventArgs> NavigationFailed;

        public Uri CurrentSource { get; private set; }

        public bool CanGoBack
        {
            get { return backStack.Count > 0; }
        }

        /// <summary>
        /// Opens the page of the app's XAML at the path of source, say "/gui/WinPage.xaml?red=True",
        /// with the query string in its NavigationContext.
        /// </summary>
        public bool Navigate(Uri source)
        {
            string[] parts = source.OriginalString.Split('?');
            var app = Application.Current.GetType().Assembly;
            XElement xaml = XamlLoader.Read(app, parts[0].TrimStart('/'));
            if (xaml == null)
            {
                if (NavigationFailed != null)
                    NavigationFailed(this, new NavigationFailedEventArgs());
                return false;
            }
            var page = (PhoneApplicationPage)Activator.CreateInstance(app.GetType(xaml.Attribute(XamlLoader.X + "Class").Value, true));
            page.NavigationService = navigationService;
            page.NavigationContext = new NavigationContext((parts.Length > 1 ? parts[1] : "")
                .Split('&', StringSplitOptions.RemoveEmptyEntries).Select(p => p.Split('='))
                .ToDictionary(p => Uri.UnescapeDataString(p[0]), p => p.Length > 1 ? Uri.UnescapeDataString(p[1]) : ""));
            if (Content != null)
                backStack.Push(new KeyValuePair<PhoneApplicationPage, Uri>((PhoneApplicationPage)Content, CurrentSource));
            Show(page, source);
            return true;
        }

        public void GoBack()
        {
            KeyValuePair<PhoneApplicationPage, Uri> previous = backStack.Pop();
            Show(previous.Key, previous.Value);
        }

        /// <summary>
        /// Drops the newest page of the back stack.
        /// </summary>
        internal void RemoveBackEntry()
        {
            backStack.Pop();
        }

        /// <summary>
        /// The Back key: the page may cancel it, else the frame goes back. False when there is no
        /// page to go back to, and the app closes.
        /// </summary>
        internal bool BackKeyPress()
        {
            var e = new CancelEventArgs();
            ((PhoneApplicationPage)Content).OnBackKeyPress(e);
            if (e.Cancel)
                return true;
            if (!CanGoBack)
                return false;
            GoBack();
            return true;
        }

        private void Show(PhoneApplicationPage page, Uri source)
        {
            var e = new NavigationEventArgs();
            if (Content != null)
                ((Page)Content).OnNavigatedFrom(e);
            Content = page;
            CurrentSource = source;
            page.OnNavigatedTo(e);
            if (Navigated != null)
                Navigated(this, e);
        }
    }
}

namespace Microsoft.Phone.Shell
{
    public class LaunchingEventArgs : EventArgs
    {
    }

    public class ClosingEventArgs : EventArgs
    {
    }

    public class ActivatedEventArgs : EventArgs
    {
    }

    public class DeactivatedEventArgs : EventArgs
    {
    }

    /// <summary>
    /// Raises the app's lifetime events; this stand-in's host launches and closes the app and never
    /// sends it to the background, so Activated and Deactivated are not raised.
    /// </summary>
    public class PhoneApplicationService
    {
        public event EventHandler<LaunchingEventArgs> Launching;
        public event EventHandler<ClosingEventArgs> Closing;
        public event EventHandler<ActivatedEventArgs> Activated;
        public event EventHandler<DeactivatedEventArgs> Deactivated;

        internal void RaiseLaunching()
        {
            if (Launching != null)
                Launching(this, new LaunchingEventArgs());
        }

        internal void RaiseClosing()
        {
            if (Closing != null)
                Closing(this, new ClosingEventArgs());
        }
    }
}
