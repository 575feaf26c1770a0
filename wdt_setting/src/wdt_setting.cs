/*
 * Loads and saves the program's settings: an INI file read through the Win32 profile API supplies
 * web options, and two XML files hold the main settings and the graph settings. Setting,
 * SettingGraph and Work are the stored shapes, while WdtSetting and WdtSettingGraph are the shapes
 * handed to callers; each pair converts through constructors in both directions. WdtSettingManager
 * keeps the last stored objects in static fields, fills gaps with defaults on load and upgrades
 * older ignore lists by version. It returns a fresh working copy on every call, so callers' edits
 * reach the cache and the disk only through the Save methods.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Drawing;
using KfUtil;

namespace WorkdayTimeline
{
    /// <summary>
    /// Wraps an INI file; the nested Web section is read once at construction and exposed
    /// read-only.
    /// </summary>
    public class WdtIni
    {
        [DllImport("KERNEL32.DLL")]
        private static extern uint GetPrivateProfileString(
            string lpAppName, string lpKeyName,
            string lpDefault, StringBuilder lpReturnedString,
            uint nSize, string lpFileName);

        [DllImport("KERNEL32.DLL")]
        private static extern uint GetPrivateProfileInt(
            string lpAppName, string lpKeyName,
            int nDefault, string lpFileName);

        public readonly Web web;

        internal WdtIni()
        {
            web = new Web();
        }

        internal WdtIni(string path)
        {
            web = new Web(path);
        }

        /// <summary>
        /// Reads into a 1024-character buffer, so longer values come back cut short; when the key
        /// or file is missing, the API copies defaultValue instead.
        /// </summary>
        internal static string GetProfileStr(
            string appName, string key, string defaultValue, string path)
        {
            StringBuilder buf = new StringBuilder(1024);
            GetPrivateProfileString(appName, key, defaultValue, buf, 1024, path);
            return buf.ToString();
        }

        /// <summary>
        /// The API's unsigned result is cast back to int; defaultValue comes back when the key is
        /// absent.
        /// </summary>
        internal static int GetProfileInt(
            string appName, string key, int defaultValue, string path)
        {
            return (int)GetPrivateProfileInt(appName, key, defaultValue, path);
        }

        public class Web
        {
            private static string APP_NAME = "Web";
            private static int DEFAULT_DAYS_SAVING = 10;
            private static string DEFAULT_QUERY_KEY_LIST = "q,p,MT,wd,search";
            public readonly int daysSaving;
            public readonly List<string> queryKeyList;

            /// <summary>
            /// Used when the INI path could not be resolved; gives 10 days and the five default
            /// query keys.
            /// </summary>
            internal Web()
            {
                this.daysSaving = DEFAULT_DAYS_SAVING;
                this.queryKeyList = SplitQueryKeyStr(DEFAULT_QUERY_KEY_LIST);
            }

            /// <summary>
            /// Each value falls back on its own, so a file with only DaysSaving still gets the
            /// default key list.
            /// </summary>
            internal Web(string path)
            {
                this.daysSaving = WdtIni.GetProfileInt(
                    APP_NAME, "DaysSaving", DEFAULT_DAYS_SAVING, path);
                string queryKeyStr = WdtIni.GetProfileStr(
                    APP_NAME, "QueryKeyList", DEFAULT_QUERY_KEY_LIST, path);
                this.queryKeyList = SplitQueryKeyStr(queryKeyStr);
            }

            /// <summary>
            /// Splits on commas and trims each piece without dropping empties or duplicates, e.g. "
            /// q, p,,q" gives ["q","p","","q"]; an empty string yields one empty entry.
            /// </summary>
            private static List<string> SplitQueryKeyStr(string queryKeyStr)
            {
                List<string> result = new List<string>();
                string[] parts = queryKeyStr.Split(',');
                foreach (string part in parts) {
                    result.Add(part.Trim());
                }
                return result;
            }
        }
    }

    /// <summary>
    /// Caller-side graph settings with Color values; SettingGraph holds the same data as ARGB ints
    /// for storage.
    /// </summary>
    public class WdtSettingGraph
    {
        public readonly List<Color> colorList = new List<Color>();
        public Point viewPosition = new Point(0, 0);
        public Size viewSize = new Size(0, 0);

        internal WdtSettingGraph()
        {
        }

        /// <summary>
        /// Converts each stored int with Color.FromArgb, keeping list order.
        /// </summary>
        internal WdtSettingGraph(SettingGraph setting)
        {
            this.viewPosition = setting.viewPosition;
            this.viewSize = setting.viewSize;
            foreach (int argb in setting.colorList) {
                this.colorList.Add(Color.FromArgb(argb));
            }
        }

        /// <summary>
        /// Point and Size are structs, so assignment copies them; the color list is a new list
        /// holding the same Color values.
        /// </summary>
        public WdtSettingGraph(WdtSettingGraph wdtSetting)
        {
            this.colorList.AddRange(wdtSetting.colorList);
            this.viewPosition = wdtSetting.viewPosition;
            this.viewSize = wdtSetting.viewSize;
        }
    }

    /// <summary>
    /// Stored form of the main settings, read from and written to XML, which is why it has public
    /// fields and a public parameterless constructor.
    /// </summary>
    public class Setting
    {
        internal const string VERSION = "1.0.14";
        public bool folding;
        public bool pinning;
        /// <summary>
        /// Null in files written without this field; GetSetting treats null as older than 1.0.13.
        /// </summary>
        public string version;
        public List<Work> workList = new List<Work>();
        public List<string> categoryList = new List<string>();
        public List<string> ignoreList = new List<string>();
        public Point viewPosition = new Point(0, 0);
        public Size viewSize = new Size(141, 79);
        public int timeDeactive = 100;

        public Setting()
        {
        }

        /// <summary>
        /// Builds the fallback used when no file is read, and also the source of defaults that
        /// GetSetting merges into loaded data; the category names and ignore entries are fixed
        /// here.
        /// </summary>
        internal static Setting CreateDefault()
        {
            Setting setting = new Setting();
            setting.categoryList.AddRange(new string[] {
                "仕事", "遊び", "勉強", "趣味", "その他"
            });
            setting.ignoreList.AddRange(new string[] {
                @"c:\windows\explorer.exe"
                , @"http://www.google.co.jp/"
                , @"http://www.google.co.jp/index.html"
                , @"http://www.google.co.jp/webhp?"
            });
            return setting;
        }

        /// <summary>
        /// Stamps the current VERSION, so a file saved from here skips the upgrade steps on the
        /// next load.
        /// </summary>
        internal Setting(WdtSetting wdtSetting)
        {
            this.version = VERSION;
            this.viewPosition.X = wdtSetting.viewPosition.X;
            this.viewPosition.Y = wdtSetting.viewPosition.Y;
            this.viewSize.Width = wdtSetting.viewSize.Width;
            this.viewSize.Height = wdtSetting.viewSize.Height;
            this.timeDeactive = wdtSetting.timeDeactive;
            this.folding = wdtSetting.folding;
            this.pinning = wdtSetting.pinning;
            this.categoryList.AddRange(wdtSetting.categoryList);
            this.ignoreList.AddRange(wdtSetting.ignoreList);

            // Precondition: every name in workList needs an entry in work2Category, or the indexer
            // throws KeyNotFoundException. A category missing from categoryList is stored as "",
            // and a repeated name keeps only the last Work.
            IDictionary<string, Work> name2Work = new Dictionary<string, Work>();
            foreach (string name in wdtSetting.workList) {
                string category = wdtSetting.work2Category[name];
                if (!this.categoryList.Contains(category)) {
                    category = "";
                }
                Work work = new Work(name, category);
                name2Work[name] = work;
            }

            // Regroups the flat domain-to-name map under each Work; a domain whose name isn't in
            // workList is dropped.
            foreach (KeyValuePair<string, string> entry in wdtSetting.domain2Work) {
                string domain = entry.Key;
                string name = entry.Value;
                if (name2Work.ContainsKey(name)) {
                    Work work = name2Work[name];
                    work.domainList.Add(domain);
                }
            }

            // The order of workList is taken from the dictionary's enumeration.
            foreach (Work work in name2Work.Values) {
                this.workList.Add(work);
            }
        }
    }

    /// <summary>
    /// Caller-side form of Setting: works are plain names, with categories and domains held in maps
    /// keyed by name and by domain.
    /// </summary>
    public class WdtSetting
    {
        public readonly List<string> workList = new List<string>();
        public readonly List<string> categoryList = new List<string>();
        internal readonly Dictionary<string, string> work2Category
            = new Dictionary<string, string>();
        public int timeDeactive;
        public readonly List<string> ignoreList = new List<string>();
        public bool folding;
        public bool pinning;
        public readonly Dictionary<string, string> domain2Work
            = new Dictionary<string, string>();
        public Point viewPosition = new Point(0, 0);
        public Size viewSize = new Size(0, 0);

        public WdtSetting()
        {
        }

        /// <summary>
        /// Flattens Setting: a null or unknown category becomes "", and if two works list the same
        /// domain, the later work wins in domain2Work.
        /// </summary>
        internal WdtSetting(Setting setting)
        {
            this.viewPosition = setting.viewPosition;
            this.viewSize = setting.viewSize;
            this.timeDeactive = setting.timeDeactive;
            this.folding = setting.folding;
            this.pinning = setting.pinning;
            this.categoryList.AddRange(setting.categoryList);
            this.ignoreList.AddRange(setting.ignoreList);
            foreach (Work work in setting.workList) {
                string name = work.name;
                string category = work.category != null ? work.category : "";
                if (!this.categoryList.Contains(category)) {
                    category = "";
                }
                this.workList.Add(name);
                this.work2Category[name] = category;
                foreach (string domain in work.domainList) {
                    this.domain2Work[domain] = name;
                }
            }
        }

        /// <summary>
        /// Copy constructor; the lists are new instances, so edits to the copy leave the source
        /// alone.
        /// </summary>
        public WdtSetting(WdtSetting setting)
        {
            this.workList.AddRange(setting.workList);
            this.categoryList.AddRange(setting.categoryList);
            this.ignoreList.AddRange(setting.ignoreList);
            DictionaryUtil.Append(setting.work2Category, this.work2Category);
            DictionaryUtil.Append(setting.domain2Work, this.domain2Work);
            this.viewPosition = setting.viewPosition;
            this.viewSize = setting.viewSize;
            this.timeDeactive = setting.timeDeactive;
            this.folding = setting.folding;
            this.pinning = setting.pinning;
        }

        /// <summary>
        /// Replaces works and categories wholesale, then drops domain2Work entries that point at
        /// works no longer present. Categories are taken as given here and are only checked against
        /// categoryList when converted to Setting for saving. Keys are collected before removal
        /// because removing from a Dictionary while enumerating it throws
        /// InvalidOperationException.
        /// </summary>
        public void SetWorkList(List<Pair<string, string>> nameAndCategoryList, List<string> cateList)
        {
            this.workList.Clear();
            this.categoryList.Clear();
            this.work2Category.Clear();
            this.categoryList.AddRange(cateList);
            foreach (Pair<string,string> nameAndCategory in nameAndCategoryList) {
                string name = nameAndCategory.value1;
                string category = nameAndCategory.value2;
                this.workList.Add(name);
                this.work2Category[name] = category;
            }
            List<string> removeKeys = CollectRemoveKeys(this.domain2Work);
            RemoveKeys(removeKeys, this.domain2Work);
        }

        /// <summary>
        /// An empty name short-circuits to "" without a lookup.
        /// </summary>
        public string GetWorkCategory(string work)
        {
            if (work == "") {
                return "";
            }
            return DictionaryUtil.GetValue(work2Category, work, "");
        }

        /// <summary>
        /// A null category returns the live workList itself, so changing the result changes this
        /// setting. Any other value returns a new list, and "" selects works whose looked-up
        /// category is "".
        /// </summary>
        public List<string> FilterWorkList(string category)
        {
            if (category == null) {
                return this.workList;
            }
            return this.workList.FindAll(
                delegate(string work)
                {
                    return GetWorkCategory(work) == category;
                });
        }

        private List<string> CollectRemoveKeys(Dictionary<string, string> key2Work)
        {
            List<string> removeKeys = new List<string>();
            foreach (KeyValuePair<string, string> entry in key2Work) {
                string key = entry.Key;
                string value = entry.Value;
                if (!this.workList.Contains(value)) {
                    removeKeys.Add(key);
                }
            }
            return removeKeys;
        }

        private void RemoveKeys(List<string> keys, Dictionary<string, string> key2Work)
        {
            foreach (string key in keys) {
                key2Work.Remove(key);
            }
        }
    }

    /// <summary>
    /// Stored graph settings, with colors kept as ARGB ints.
    /// </summary>
    public class SettingGraph
    {
        public List<int> colorList = new List<int>();
        public Point viewPosition = new Point(0,0);
        public Size viewSize = new Size(839, 511);

        public SettingGraph()
        {
        }

        /// <summary>
        /// Twenty default colors in a fixed order.
        /// </summary>
        internal static SettingGraph CreateDefault()
        {
            SettingGraph result = new SettingGraph();
            result.colorList.AddRange(new int[] {
                -16776961, -65536, -1250304, -16711936, -32513,
                -16711681, -8388480, -8372224, -8355776, -8355648,
                -32640, -7996742, -10624, -16744256, -12550016,
                -10330530, -3483258, -2610846, -14313383, -4144960
            });
            return result;
        }

        /// <summary>
        /// Converts each Color with ToArgb, keeping list order.
        /// </summary>
        internal SettingGraph(WdtSettingGraph wdtSetting)
        {
            this.viewPosition = wdtSetting.viewPosition;
            this.viewSize = wdtSetting.viewSize;
            foreach (Color color in wdtSetting.colorList) {
                this.colorList.Add(color.ToArgb());
            }
        }
    }

    /// <summary>
    /// One stored work: its category and the domains assigned to it.
    /// </summary>
    public class Work
    {
        public string name;
        public string category;
        public List<string> domainList = new List<string>();

        public Work()
        {
        }

        internal Work(string name, string category)
        {
            this.name = name;
            this.category = category;
        }
    }

    /// <summary>
    /// The static caches keep the last loaded or saved objects for the life of the process; the
    /// file names are relative.
    /// </summary>
    public class WdtSettingManager
    {
        private const string FILE_INI = "wdt.ini";
        private const string FILE_SETTING = "wdt_setting.xml";
        private const string FILE_SETTING_GRAPH = "wdt_setting_graph.xml";
        private static Setting cache;
        private static SettingGraph cacheGraph;

        /// <summary>
        /// A bare file name passed to the profile API is looked up in the Windows directory, so the
        /// name is first resolved against the current directory. Any exception falls back to the
        /// built-in defaults.
        /// </summary>
        public static WdtIni GetIni()
        {
            try {
                return new WdtIni(Path.GetFullPath(FILE_INI));
            } catch {
                return new WdtIni();
            }
        }

        /// <summary>
        /// With useCache false or an empty cache, the file is read again. A null result from
        /// DeserializeXml becomes the default setting, and an empty category list is refilled with
        /// the defaults. These upgrades change only the cached object; the file keeps its old
        /// contents until SaveSetting writes it.
        /// </summary>
        public static WdtSetting GetSetting(bool useCache)
        {
            if (useCache && cache != null) {
                return new WdtSetting(cache);
            }
            cache = (Setting)SerializeUtil.DeserializeXml(
                typeof(Setting), FILE_SETTING);
            if (cache == null) {
                cache = Setting.CreateDefault();
            }
            if (cache.categoryList.Count == 0) {
                cache.categoryList.AddRange(Setting.CreateDefault().categoryList);
            }
            // Versions are compared by number, so "1.0.9" comes before "1.0.13"; a file with no
            // version, or one saved before 1.0.13, gets the default ignore entries appended to
            // whatever it already holds.
            Version version;
            if (cache.version == null
                || (Version.TryParse(cache.version, out version) && version < new Version(1, 0, 13)))
            {
                cache.ignoreList.AddRange(Setting.CreateDefault().ignoreList);
            }
            // A file stamped exactly "1.0.13" has its bare host entry replaced by the three full
            // URL entries, each added only if absent; older files already got those entries from
            // the block above.
            if (cache.version != null && cache.version.CompareTo("1.0.13") == 0)
            {
                cache.ignoreList.Remove("www.google.co.jp");
                ListUtil.AddIfNotExists(cache.ignoreList, @"http://www.google.co.jp/");
                ListUtil.AddIfNotExists(cache.ignoreList, @"http://www.google.co.jp/index.html");
                ListUtil.AddIfNotExists(cache.ignoreList, @"http://www.google.co.jp/webhp?");
            }
            return new WdtSetting(cache);
        }

        /// <summary>
        /// Follows the same caching pattern as GetSetting, without any upgrade steps.
        /// </summary>
        public static WdtSettingGraph GetSettingGraph(bool useCache)
        {
            if (useCache && cacheGraph != null) {
                return new WdtSettingGraph(cacheGraph);
            }
            cacheGraph = (SettingGraph)SerializeUtil.DeserializeXml(
                typeof(SettingGraph), FILE_SETTING_GRAPH);
            if (cacheGraph == null) {
                cacheGraph = SettingGraph.CreateDefault();
            }
            return new WdtSettingGraph(cacheGraph);
        }

        /// <summary>
        /// The cache is replaced only after SerializeXml returns, so if writing throws, the
        /// previous cache stays; after a save, GetSetting(true) returns the saved data.
        /// </summary>
        public static void SaveSetting(WdtSetting wdtSetting)
        {
            Setting setting = new Setting(wdtSetting);
            SerializeUtil.SerializeXml(setting, FILE_SETTING);
            cache = setting;
        }

        /// <summary>
        /// As with SaveSetting, the graph cache changes only after the write succeeds.
        /// </summary>
        public static void SaveSettingGraph(WdtSettingGraph wdtSetting)
        {
            SettingGraph setting = new SettingGraph(wdtSetting);
            SerializeUtil.SerializeXml(setting, FILE_SETTING_GRAPH);
            cacheGraph = setting;
        }
    }
}
