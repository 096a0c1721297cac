// Stand-in for the Silverlight XAML parser: builds a page or the application from its XAML, which
// the app assembly embeds under the file's path.
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml.Linq;

namespace System.Windows
{
    internal static class XamlLoader
    {
        internal static readonly XNamespace X = "http://schemas.microsoft.com/winfx/2006/xaml";
        private const string Presentation = "http://schemas.microsoft.com/winfx/2006/xaml/presentation";

        /// <summary>
        /// "/NineMens7;component/gui/GamePage.xaml" names gui/GamePage.xaml in the assembly NineMens7.
        /// </summary>
        internal static void Load(object component, string uri)
        {
            string[] parts = uri.TrimStart('/').Split(new[] { ";component/" }, StringSplitOptions.None);
            Fill(component, Read(Assembly.Load(parts[0]), parts[1]), component);
        }

        /// <summary>
        /// The XAML at path in the assembly, or null where there is none.
        /// </summary>
        internal static XElement Read(Assembly assembly, string path)
        {
            using (Stream s = assembly.GetManifestResourceStream(path))
            {
                return s == null ? null : XElement.Load(s);
            }
        }

        /// <summary>
        /// Sets the attributes of element on target and adds its children; events go to the named
        /// methods of owner, the page or App that the XAML belongs to.
        /// </summary>
        private static void Fill(object target, XElement element, object owner)
        {
            foreach (XAttribute a in element.Attributes())
                Set(target, a, owner);
            foreach (XElement child in element.Elements())
            {
                string name = child.Name.LocalName;
                if (name.EndsWith(".ApplicationLifetimeObjects"))
                {
                    foreach (XElement o in child.Elements())
                        ((Application)target).ApplicationLifetimeObjects.Add(Create(o, owner));
                }
                else if (!name.Contains("."))
                {
                    // Property elements such as Grid.RowDefinitions only lay out or style.
                    object created = Create(child, owner);
                    if (target is Panel panel)
                        panel.Children.Add((UIElement)created);
                    else
                        ((ContentControl)target).Content = created;
                }
            }
        }

        private static object Create(XElement element, object owner)
        {
            string ns = element.Name.NamespaceName;
            string typeName = ns == Presentation ? "System.Windows.Controls"
                : ns.Substring("clr-namespace:".Length).Split(';')[0];
            object created = Activator.CreateInstance(typeof(XamlLoader).Assembly.GetType(typeName + "." + element.Name.LocalName, true));
            Fill(created, element, owner);
            return created;
        }

        private static void Set(object target, XAttribute a, object owner)
        {
            if (a.Name == X + "Name")
            {
                ((FrameworkElement)target).Name = a.Value;
                return;
            }
            // Namespaced and attached attributes (x:Class, Grid.Row) and resources are skipped.
            if (a.Name.Namespace != XNamespace.None || a.Name.LocalName.Contains(".") || a.Value.StartsWith("{"))
                return;
            EventInfo ev = target.GetType().GetEvent(a.Name.LocalName);
            if (ev != null)
            {
                ev.AddEventHandler(target, Delegate.CreateDelegate(ev.EventHandlerType, owner, a.Value));
                return;
            }
            PropertyInfo p = target.GetType().GetProperty(a.Name.LocalName);
            object value = p == null || !p.CanWrite ? null : Convert(a.Value, p.PropertyType);
            if (value != null)
                p.SetValue(target, value);
        }

        private static object Convert(string s, Type type)
        {
            if (type == typeof(string) || type == typeof(object))
                return s;
            if (type == typeof(double))
                return double.Parse(s, CultureInfo.InvariantCulture);
            if (type.IsEnum)
                return Enum.Parse(type, s);
            if (type == typeof(ImageSource))
                return new BitmapImage(new Uri(s, UriKind.Relative));
            if (type != typeof(Thickness))
                return null;
            double[] v = s.Split(',').Select(x => double.Parse(x, CultureInfo.InvariantCulture)).ToArray();
            return v.Length == 1 ? new Thickness(v[0]) : new Thickness(v[0], v[1], v[2], v[3]);
        }
    }
}
