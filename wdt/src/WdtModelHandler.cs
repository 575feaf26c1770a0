using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using KfUtil;
using WorkdayTimeline.Model;

namespace WorkdayTimeline
{
    /// <summary>
    /// Watches the foreground window once a second, assigns tasks to windows, detects idle time and
    /// records everything in the database. The events are raised from the handler's own thread.
    /// </summary>
    internal class WdtModelHandler : IDisposable
    {
        private static readonly WdtModelHandler instance = new WdtModelHandler();

        internal event Action<Exception> errorHandler;
        internal event Action<WdtModelValue> modelChangeHandler;
        internal event Action<WdtSetting> settingChangeHandler;

        private readonly object sync = new object();
        private readonly int ownProcessId = Process.GetCurrentProcess().Id;
        private readonly HashSet<IntPtr> seenHandles = new HashSet<IntPtr>();
        private readonly Dictionary<IntPtr, int> handle2TimeDeactive = new Dictionary<IntPtr, int>();
        private readonly Dictionary<string, string> key2Work = new Dictionary<string, string>();
        private WdtSetting setting;
        private List<string> queryKeyList;
        private WdtDb db;
        private WdtModelValue model = new WdtModelValue();
        private string recorded;
        private bool fixedWork;
        private string fixedCategory;
        private bool pause;
        private bool idle;
        private bool polled;
        private bool disposed;

        internal static WdtModelHandler GetInstance()
        {
            return instance;
        }

        internal WdtModelHandler()
        {
        }

        /// <summary>
        /// Reads the setting and wdt.ini, opens the database, forgets assignments older than
        /// daysSaving days, then polls about once a second.
        /// </summary>
        internal void Start(Form form)
        {
            try
            {
                Open();
            }
            catch (Exception e)
            {
                OnError(e);
                return;
            }
            Thread thread = new Thread(Run);
            thread.IsBackground = true;
            thread.Start();
        }

        internal void Open()
        {
            setting = WdtSettingManager.GetSetting(true);
            WdtIni.Web web = WdtSettingManager.GetIni().web;
            queryKeyList = web.queryKeyList;
            db = new WdtDb(true);
            db.DeleteWorkKey(DateTime.Now.AddDays(-web.daysSaving).Ticks);
            DictionaryUtil.Append(db.SelectWorkKey(), key2Work);
        }

        private void Run()
        {
            while (!disposed)
            {
                try
                {
                    Update(WindowReader.ReadForeground(), WindowReader.GetIdleSeconds());
                }
                catch (Exception e)
                {
                    // Recording stops at the first failure, rather than reporting it every second;
                    // one after Dispose (the thread aborted as the program ends) is not reported.
                    if (!disposed)
                    {
                        OnError(e);
                    }
                    return;
                }
                Thread.Sleep(1000);
            }
        }

        /// <summary>One poll: the foreground window (null where none) and the idle seconds.</summary>
        internal void Update(WindowInfo info, int idleSeconds)
        {
            WdtModelValue changed = null;
            lock (sync)
            {
                if (disposed)
                {
                    return;
                }
                // The recorder's own windows are passed over: the last other window stays current.
                bool windowChanged = info != null && info.processId != ownProcessId
                    && (info.handle != model.handle || info.title != model.title
                        || CutUrl(info.url) != model.url);
                if (windowChanged)
                {
                    ChangeWindow(info);
                }
                int limit = model.timeDeactive != -1 ? model.timeDeactive : setting.timeDeactive;
                bool nowIdle = 0 < limit && limit <= idleSeconds;
                bool idleChanged = nowIdle != idle;
                idle = nowIdle;
                SetActive();
                // The first poll hands the views the model even where no other window came forward.
                if (windowChanged || idleChanged || !polled)
                {
                    changed = model.Copy();
                }
                polled = true;
                model.newHandle = false;
                Record();
                db.UpdateLastTime(DateTime.Now.Ticks);
            }
            RaiseModelChange(changed);
        }

        private void ChangeWindow(WindowInfo info)
        {
            model.newHandle = seenHandles.Add(info.handle);
            model.handle = info.handle;
            model.title = info.title;
            model.appPath = info.appPath;
            model.url = CutUrl(info.url);
            model.timeDeactive = DictionaryUtil.GetValue(handle2TimeDeactive, info.handle, -1);
            if (!fixedWork && !IsIgnored())
            {
                string work = FindWork();
                if (work != null)
                {
                    model.work = work;
                }
            }
        }

        private string CutUrl(string url)
        {
            return url == null ? null : CutQuery(url, queryKeyList);
        }

        private bool IsIgnored()
        {
            List<string> ignoreList = setting.ignoreList;
            if (ignoreList.Contains(model.appPath))
            {
                return true;
            }
            return model.url != null
                && (ignoreList.Contains(model.url) || ignoreList.Contains(UrlUtil.GetHost(model.url)));
        }

        /// <summary>
        /// The first task remembered for this window, for its URL, for its domain, for its title;
        /// with a fixed category only a task of that category counts. null where none.
        /// </summary>
        private string FindWork()
        {
            string appName = GetAppName();
            List<string> candidates = new List<string>();
            candidates.Add(DictionaryUtil.GetValue(key2Work, WatchUtil.CreateKey(appName, model.handle)));
            if (model.url != null)
            {
                candidates.Add(DictionaryUtil.GetValue(key2Work, WatchUtil.CreateKey(model.url)));
                candidates.Add(DictionaryUtil.GetValue(setting.domain2Work, UrlUtil.GetHost(model.url)));
            }
            candidates.Add(DictionaryUtil.GetValue(key2Work, WatchUtil.CreateKey(appName, model.title)));
            return candidates.Find(work => work != null && setting.workList.Contains(work)
                && (fixedCategory == null || setting.GetWorkCategory(work) == fixedCategory));
        }

        private string GetAppName()
        {
            return Path.GetFileNameWithoutExtension(model.appPath);
        }

        /// <summary>
        /// Keeps only the query keys listed: "http://h/search?q=x&amp;hl=ja" becomes
        /// "http://h/search?q=x", and a query with none of them leaves "http://h/webhp?".
        /// </summary>
        internal static string CutQuery(string url, List<string> queryKeyList)
        {
            int index = url.IndexOf('?');
            if (index == -1)
            {
                return url;
            }
            List<string> kept = new List<string>();
            foreach (string pair in url.Substring(index + 1).Split('&'))
            {
                if (queryKeyList.Contains(pair.Split('=')[0]))
                {
                    kept.Add(pair);
                }
            }
            return url.Substring(0, index + 1) + string.Join("&", kept.ToArray());
        }

        private void SetActive()
        {
            model.active = !idle && !pause;
        }

        /// <summary>
        /// Adds a row whenever active, task or application changed; an inactive span is recorded
        /// with an empty task, category and path.
        /// </summary>
        private void Record()
        {
            string[] state = model.active
                ? new string[] { model.work, setting.GetWorkCategory(model.work), model.appPath }
                : new string[] { "", "", "" };
            string joined = string.Join("\t", state);
            if (joined == recorded)
            {
                return;
            }
            recorded = joined;
            db.InsertData(DateTime.Now.Ticks, state[0], state[1], state[2]);
        }

        private void RaiseModelChange(WdtModelValue changed)
        {
            if (changed != null && modelChangeHandler != null)
            {
                modelChangeHandler(changed);
            }
        }

        private void OnError(Exception e)
        {
            if (errorHandler != null)
            {
                errorHandler(e);
            }
        }

        internal WdtSetting GetSetting()
        {
            return WdtSettingManager.GetSetting(true);
        }

        internal void ChangeSetting(WdtSetting setting)
        {
            WdtSettingManager.SaveSetting(setting);
            // Goes on with the setting as saved: a category not in the list is "" there.
            setting = WdtSettingManager.GetSetting(true);
            lock (sync)
            {
                this.setting = new WdtSetting(setting);
            }
            if (settingChangeHandler != null)
            {
                settingChangeHandler(setting);
            }
        }

        /// <summary>
        /// The current task, remembered for the window's handle, title and URL, and recorded.
        /// </summary>
        internal void SetWork(string work)
        {
            WdtModelValue changed;
            lock (sync)
            {
                model.work = work;
                if (model.handle != IntPtr.Zero)
                {
                    string appName = GetAppName();
                    RememberWork(WatchUtil.CreateKey(appName, model.handle), work);
                    RememberWork(WatchUtil.CreateKey(appName, model.title), work);
                    if (model.url != null)
                    {
                        RememberWork(WatchUtil.CreateKey(model.url), work);
                    }
                }
                Record();
                changed = model.Copy();
            }
            RaiseModelChange(changed);
        }

        private void RememberWork(string key, string work)
        {
            if (key == "")
            {
                return;
            }
            key2Work[key] = work;
            db.ReplaceWorkKey(key, work, DateTime.Now.Ticks);
        }

        internal bool IsFixedWork()
        {
            return fixedWork;
        }

        internal void FixWork(bool fixedWork)
        {
            this.fixedWork = fixedWork;
        }

        internal string GetFixedCategory()
        {
            return fixedCategory;
        }

        internal void FixCategory(string category)
        {
            fixedCategory = category;
        }

        /// <summary>This window's own idle time in seconds (0: never).</summary>
        internal void SetDeactiveTime(WdtModelValue model, int seconds)
        {
            lock (sync)
            {
                handle2TimeDeactive[model.handle] = seconds;
                if (this.model.handle == model.handle)
                {
                    this.model.timeDeactive = seconds;
                }
            }
        }

        internal bool IsPause()
        {
            return pause;
        }

        internal void SetPause(bool pause)
        {
            WdtModelValue changed;
            lock (sync)
            {
                this.pause = pause;
                SetActive();
                Record();
                changed = model.Copy();
            }
            RaiseModelChange(changed);
        }

        /// <summary>Records the stop. Called more than once on exit.</summary>
        public void Dispose()
        {
            lock (sync)
            {
                if (disposed || db == null)
                {
                    disposed = true;
                    return;
                }
                disposed = true;
                long now = DateTime.Now.Ticks;
                db.InsertData(now, "", "", "");
                db.UpdateLastTime(now);
                db.Dispose();
            }
        }
    }
}
