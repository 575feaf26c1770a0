// Stand-in for the KfUtil utility library, which can't be had here: only the members that
// Workday Timeline calls, written from their callers.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace KfUtil
{
    public class Pair<T1, T2>
    {
        public T1 value1;
        public T2 value2;

        public Pair(T1 value1, T2 value2)
        {
            this.value1 = value1;
            this.value2 = value2;
        }
    }

    public static class DialogUtil
    {
        public static void HandleError(string message, Exception e)
        {
            Show(message, e, "エラー", MessageBoxIcon.Error);
        }

        public static void HandleFailure(string message, Exception e)
        {
            Show(message, e, "失敗", MessageBoxIcon.Warning);
        }

        private static void Show(string message, Exception e, string caption, MessageBoxIcon icon)
        {
            string text = message == "" ? e.Message : message + "\n" + e.Message;
            MessageBox.Show(text, caption, MessageBoxButtons.OK, icon);
        }
    }

    public static class ListUtil
    {
        public static bool Equals<T>(List<T> list1, List<T> list2)
        {
            if (list1.Count != list2.Count) {
                return false;
            }
            EqualityComparer<T> comparer = EqualityComparer<T>.Default;
            for (int i = 0; i < list1.Count; i++) {
                if (!comparer.Equals(list1[i], list2[i])) {
                    return false;
                }
            }
            return true;
        }

        public static void AddIfNotExists<T>(List<T> list, T item)
        {
            if (!list.Contains(item)) {
                list.Add(item);
            }
        }
    }

    public static class DictionaryUtil
    {
        public static V GetValue<K, V>(IDictionary<K, V> dict, K key)
        {
            return GetValue(dict, key, default(V));
        }

        public static V GetValue<K, V>(IDictionary<K, V> dict, K key, V defaultValue)
        {
            V value;
            return dict.TryGetValue(key, out value) ? value : defaultValue;
        }

        public static void Append<K, V>(IDictionary<K, V> from, IDictionary<K, V> to)
        {
            foreach (KeyValuePair<K, V> entry in from) {
                to[entry.Key] = entry.Value;
            }
        }
    }

    public static class UrlUtil
    {
        public static string GetHost(string url)
        {
            Uri uri;
            return Uri.TryCreate(url, UriKind.Absolute, out uri) ? uri.Host : "";
        }
    }

    public static class WinAppUtil
    {
        public static string GetAppName(string path)
        {
            if (path == "") {
                return "";
            }
            if (File.Exists(path)) {
                string description = FileVersionInfo.GetVersionInfo(path).FileDescription;
                if (!string.IsNullOrEmpty(description)) {
                    return description;
                }
            }
            return Path.GetFileNameWithoutExtension(path);
        }

        public static Image GetAppIcon16(string path)
        {
            if (!File.Exists(path)) {
                return null;
            }
            using (Icon icon = Icon.ExtractAssociatedIcon(path)) {
                return icon == null ? null : new Bitmap(icon.ToBitmap(), 16, 16);
            }
        }
    }

    public static class SerializeUtil
    {
        public static object DeserializeXml(Type type, string path)
        {
            if (!File.Exists(path)) {
                return null;
            }
            using (StreamReader reader = new StreamReader(path, Encoding.UTF8)) {
                return new XmlSerializer(type).Deserialize(reader);
            }
        }

        public static void SerializeXml(object obj, string path)
        {
            using (StreamWriter writer = new StreamWriter(path, false, Encoding.UTF8)) {
                new XmlSerializer(obj.GetType()).Serialize(writer, obj);
            }
        }
    }

    /// <summary>
    /// Disposes what was registered when the application exits.
    /// </summary>
    public static class Terminater
    {
        private static readonly List<IDisposable> disposables = new List<IDisposable>();

        static Terminater()
        {
            Application.ApplicationExit += delegate {
                foreach (IDisposable disposable in disposables) {
                    disposable.Dispose();
                }
                disposables.Clear();
            };
        }

        public static void AddDisposable(IDisposable disposable)
        {
            disposables.Add(disposable);
        }
    }
}
