// Stand-in for the phone's IsolatedStorageSettings: the app's settings, kept in a file of its
// isolated store (one line a setting: key, type, value) so that they outlive the process.
using System.Collections.Generic;
using System.Globalization;

namespace System.IO.IsolatedStorage
{
    public sealed class IsolatedStorageSettings
    {
        private const string FileName = "__ApplicationSettings";
        private static IsolatedStorageSettings applicationSettings;
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();

        private IsolatedStorageSettings()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            {
                if (!store.FileExists(FileName))
                    return;
                using (var reader = new StreamReader(store.OpenFile(FileName, FileMode.Open)))
                {
                    string line;
                    while ((line = reader.ReadLine()) != null)
                    {
                        string[] f = line.Split('\t');
                        Type type = Type.GetType(f[1], true);
                        // Only values that Convert.ChangeType or Enum.Parse can rebuild from their
                        // invariant text survive a reload here, whereas the phone's class keeps
                        // any value that DataContractSerializer can write.
                        values[f[0]] = type.IsEnum ? Enum.Parse(type, f[2]) : Convert.ChangeType(f[2], type, CultureInfo.InvariantCulture);
                    }
                }
            }
        }

        public static IsolatedStorageSettings ApplicationSettings
        {
            get { return applicationSettings ?? (applicationSettings = new IsolatedStorageSettings()); }
        }

        public object this[string key]
        {
            get { return values[key]; }
            set { values[key] = value; }
        }

        public bool Contains(string key)
        {
            return values.ContainsKey(key);
        }

        public void Add(string key, object value)
        {
            values.Add(key, value);
        }

        public void Save()
        {
            using (IsolatedStorageFile store = IsolatedStorageFile.GetUserStoreForApplication())
            using (var writer = new StreamWriter(store.OpenFile(FileName, FileMode.Create)))
            {
                foreach (KeyValuePair<string, object> v in values)
                    writer.WriteLine(v.Key + "\t" + v.Value.GetType().AssemblyQualifiedName + "\t" + Convert.ToString(v.Value, CultureInfo.InvariantCulture));
            }
        }
    }
}
