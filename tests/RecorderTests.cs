using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using KfUtil;
using WorkdayTimeline.Model;
using Xunit;

namespace WorkdayTimeline.Tests
{
    public class RecorderTests : TempFolder
    {
        private readonly WdtModelHandler handler = new WdtModelHandler();
        private readonly List<WdtModelValue> changes = new List<WdtModelValue>();

        public RecorderTests()
        {
            WdtSetting setting = WdtSettingManager.GetSetting(false);
            setting.SetWorkList(new List<Pair<string, string>> {
                new Pair<string, string>("design", "work"),
                new Pair<string, string>("reading", "study"),
                new Pair<string, string>("play", "hobby"),
            }, new List<string> { "work", "study", "hobby" });
            setting.domain2Work["example.com"] = "reading";
            setting.ignoreList.Add("/usr/bin/ignored");
            setting.timeDeactive = 100;
            WdtSettingManager.SaveSetting(setting);
            // Every model value the handler hands on is kept here; Last is the newest.
            handler.modelChangeHandler += changes.Add;
        }

        public override void Dispose()
        {
            handler.Dispose();
            base.Dispose();
        }

        private static WindowInfo Window(int handle, string title, string url = null,
            string appPath = "/usr/bin/xterm")
        {
            return new WindowInfo(new IntPtr(handle), title, 100, appPath, url);
        }

        private WdtModelValue Last
        {
            get { return changes[changes.Count - 1]; }
        }

        /// <summary>
        /// Reads every row from tick 0 to the largest DateTime.
        /// </summary>
        private static List<WdtRecordData> Rows()
        {
            using (WdtDb db = new WdtDb(false)) {
                long lastTime;
                return db.SelectDataEx(0, DateTime.MaxValue.Ticks, out lastTime);
            }
        }

        [Fact]
        public void ATaskChosenForAWindowComesBackWithIt()
        {
            handler.Open();
            handler.Update(Window(1, "A"), 0);
            Assert.True(Last.newHandle);
            handler.SetWork("design");
            handler.Update(Window(2, "B"), 0);
            Assert.Equal("design", Last.work);
            handler.SetWork("reading");
            handler.Update(Window(1, "A"), 0);
            Assert.Equal("design", Last.work);
            Assert.False(Last.newHandle);
            handler.Dispose();

            // The rows are window 1 with no task, then design, reading and design as the task
            // changes, and an empty row from Dispose; moving to window 2 with the same task and
            // application writes none.
            List<WdtRecordData> rows = Rows();
            Assert.Equal(new[] { "", "design", "reading", "design", "" }, rows.ConvertAll(r => r.workName));
            Assert.Equal(new[] { "", "work", "study", "work", "" }, rows.ConvertAll(r => r.workCategory));
            Assert.Equal("/usr/bin/xterm", rows[1].appPath);
        }

        [Fact]
        public void AssignmentSourcesInOrder()
        {
            handler.Open();
            handler.Update(Window(1, "T", "http://x.com/a"), 0);
            handler.SetWork("design");
            // Title remembered for the application.
            handler.Update(Window(2, "T"), 0);
            Assert.Equal("design", Last.work);
            handler.SetWork("play");
            // URL before title.
            handler.Update(Window(3, "T", "http://x.com/a"), 0);
            Assert.Equal("design", Last.work);
            // Domain before title.
            handler.Update(Window(4, "T", "http://example.com/b"), 0);
            Assert.Equal("reading", Last.work);
            // The window itself before all others.
            handler.Update(Window(2, "T", "http://example.com/c"), 0);
            Assert.Equal("play", Last.work);
            // Nothing found: the task stays.
            handler.Update(Window(5, "new"), 0);
            Assert.Equal("play", Last.work);
        }

        [Fact]
        public void IgnoredFixedTaskAndFixedCategoryKeepTheTask()
        {
            handler.Open();
            handler.Update(Window(1, "A"), 0);
            handler.SetWork("design");
            handler.Update(Window(2, "B"), 0);
            handler.SetWork("play");

            // The ignored application keeps play rather than the design remembered for window 1.
            handler.Update(Window(1, "A", null, "/usr/bin/ignored"), 0);
            Assert.Equal("play", Last.work);
            handler.Update(Window(3, "C", "http://example.com/"), 0);
            Assert.Equal("reading", Last.work);
            handler.ChangeSetting(AddIgnore("example.com"));
            // The domain is now on the ignore list, so window 2 is passed over whole and does not
            // bring back its play.
            handler.Update(Window(2, "B", "http://example.com/x"), 0);
            Assert.Equal("reading", Last.work);

            // While the task is fixed, window 1 does not bring back design.
            handler.FixWork(true);
            handler.Update(Window(1, "A"), 0);
            Assert.Equal("reading", Last.work);
            handler.FixWork(false);

            // Only tasks of the fixed category are taken: design, in work, is passed over; play,
            // in hobby, is not.
            handler.FixCategory("hobby");
            handler.Update(Window(1, "A"), 0);
            Assert.Equal("reading", Last.work);
            handler.Update(Window(2, "B"), 0);
            Assert.Equal("play", Last.work);
        }

        private WdtSetting AddIgnore(string entry)
        {
            WdtSetting setting = handler.GetSetting();
            setting.ignoreList.Add(entry);
            return setting;
        }

        [Fact]
        public void ChangedSettingGoesOnAsSaved()
        {
            handler.Open();
            handler.Update(Window(1, "A"), 0);
            WdtSetting setting = handler.GetSetting();
            setting.SetWorkList(new List<Pair<string, string>> {
                new Pair<string, string>("design", "unlisted"),
            }, new List<string> { "work" });
            handler.ChangeSetting(setting);
            handler.SetWork("design");
            // design now names the category unlisted, which is not in the category list, so its
            // row gets an empty category; Rows()[1] is the row written by SetWork.
            Assert.Equal("", Rows()[1].workCategory);
        }

        [Fact]
        public void UrlQueryKeepsOnlyListedKeys()
        {
            List<string> keys = new List<string> { "q", "p", "MT", "wd", "search" };
            // Keys not in the list are dropped with their values; the ? stays even when no key is
            // left, and a URL without a query comes back as it is.
            Assert.Equal("http://www.google.co.jp/webhp?",
                WdtModelHandler.CutQuery("http://www.google.co.jp/webhp?hl=ja", keys));
            Assert.Equal("http://h/search?q=x&p=2",
                WdtModelHandler.CutQuery("http://h/search?hl=ja&q=x&p=2", keys));
            Assert.Equal("http://h/a", WdtModelHandler.CutQuery("http://h/a", keys));
        }

        [Fact]
        public void IdleByTheWindowsOwnTimeOrTheGlobalOneAndPause()
        {
            handler.Open();
            // With the global limit of 100 seconds, 99 idle seconds is still active and 100 is
            // not.
            handler.Update(Window(1, "A"), 99);
            Assert.True(Last.active);
            handler.Update(Window(1, "A"), 100);
            Assert.False(Last.active);
            handler.Update(Window(1, "A"), 0);
            Assert.True(Last.active);

            // 0 for window 1 alone keeps it active even at 1000 seconds; window 2 still shows -1
            // and goes by the global 100.
            handler.SetDeactiveTime(Last, 0);
            handler.Update(Window(1, "A"), 1000);
            Assert.True(Last.active);
            handler.Update(Window(2, "B"), 100);
            Assert.False(Last.active);
            Assert.Equal(-1, Last.timeDeactive);
            handler.Update(Window(1, "A"), 100);
            Assert.True(Last.active);
            Assert.Equal(0, Last.timeDeactive);

            handler.SetPause(true);
            Assert.False(Last.active);
            handler.SetPause(false);
            Assert.True(Last.active);
            // Each idle or paused stretch is recorded as a row with an empty path between the
            // xterm rows.
            Assert.Equal(new[] { "/usr/bin/xterm", "", "/usr/bin/xterm", "", "/usr/bin/xterm", "", "/usr/bin/xterm" },
                Rows().ConvertAll(r => r.appPath));
        }

        [Fact]
        public void RememberedTasksAreForgottenAfterDaysSaving()
        {
            File.WriteAllText("wdt.ini", "[Web]\nDaysSaving=3\n");
            using (WdtDb db = new WdtDb(true)) {
                db.ReplaceWorkKey(WatchUtil.CreateKey("xterm", new IntPtr(1)), "design",
                    DateTime.Now.AddDays(-4).Ticks);
                db.ReplaceWorkKey(WatchUtil.CreateKey("xterm", new IntPtr(2)), "reading",
                    DateTime.Now.AddDays(-2).Ticks);
            }
            handler.Open();
            handler.Update(Window(1, "A"), 0);
            // The key saved four days ago is older than the DaysSaving of 3 and is forgotten; the
            // one saved two days ago stays.
            Assert.Equal("", Last.work);
            handler.Update(Window(2, "B"), 0);
            Assert.Equal("reading", Last.work);
        }

        [Fact]
        public void SettingMemoAndIgnoreListWindowsSave()
        {
            using (ViewSetting view = new ViewSetting()) {
                view.Show();
                DataGridView grid = (DataGridView)view.Controls[1];
                grid.Rows.Add("writing", "work");
                // gone is not in the category list set next, so design's category reads back
                // empty.
                grid.Rows[0].Cells[1].Value = "gone";
                ((TextBox)view.Controls[3]).Lines = new[] { "work", "study" };
                ((Button)view.Controls[4]).PerformClick();
            }
            WdtSetting saved = WdtSettingManager.GetSetting(false);
            Assert.Equal(new[] { "design", "reading", "play", "writing" }, saved.workList);
            Assert.Equal("", saved.GetWorkCategory("design"));
            Assert.Equal("work", saved.GetWorkCategory("writing"));

            WdtModelValue model = new WdtModelValue();
            model.work = "writing";
            model.appPath = "/usr/bin/xterm";
            using (ViewMemoInput memo = new ViewMemoInput(model, new Rectangle(0, 0, 100, 50))) {
                memo.Show();
                memo.Controls[1].Text = "memo";
                ((Button)memo.Controls[2]).PerformClick();
            }
            using (WdtDb db = new WdtDb(false)) {
                WdtRecordMemo stored = db.SelectMemo(0, DateTime.MaxValue.Ticks)[0];
                Assert.Equal("writing", stored.workName);
                Assert.Equal("work", stored.workCategory);
                // A memo made in this window has no position, stored as -1, and takes its category
                // from the setting.
                Assert.Equal(-1, stored.position);
                Assert.Equal("memo", stored.memo);
            }

            saved.ignoreList.Clear();
            saved.ignoreList.AddRange(new[] { "a", "http://x/", "news.example.com", "a" });
            WdtSettingManager.SaveSetting(saved);
            using (ViewIgnoreList ignore = new ViewIgnoreList()) {
                ignore.Show();
                ListBox list = (ListBox)ignore.Controls[0];
                list.SetSelected(2, true);
                list.SetSelected(3, true);
                ((Button)ignore.Controls[1]).PerformClick();
                ((Button)ignore.Controls[2]).PerformClick();
            }
            Assert.Equal(new[] { "a", "http://x/" }, WdtSettingManager.GetSetting(false).ignoreList);
        }

        [Fact]
        public void UnreadableSettingClosesTheRecorderAfterTheError()
        {
            File.WriteAllText("wdt_setting.xml", "<broken");
            // The cached setting is dropped so that the broken file is read anew.
            typeof(WdtSettingManager).GetField("cache", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
            List<Exception> thrown = new List<Exception>();
            ThreadExceptionEventHandler onThrow = (sender, e) => thrown.Add(e.Exception);
            Application.ThreadException += onThrow;
            try {
                Assert.NotEqual(0, ClosesAfterTheErrors(() => new ViewWatcher()));
            } finally {
                Application.ThreadException -= onThrow;
                // ViewWatcher hooks the events of the shared instance; clearing them keeps its
                // handlers from running in later tests.
                foreach (string name in new[] { "errorHandler", "modelChangeHandler", "settingChangeHandler" }) {
                    typeof(WdtModelHandler).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)
                        .SetValue(WdtModelHandler.GetInstance(), null);
                }
            }
            // The error is reported without reaching Application.ThreadException.
            Assert.Empty(thrown);
        }

        [Fact]
        public void ForegroundWindowIsReadThroughTheStandIn()
        {
            handler.Open();
            // Needs an X display, with xterm, xdotool and xprop on the path.
            Process xterm = Process.Start("xterm", "-T wdt-test-window");
            try {
                string window = FindWindow("wdt-test-window");
                Run("xdotool", "windowfocus --sync " + window);
                WindowInfo info = WindowReader.ReadForeground();
                Assert.Equal("wdt-test-window", info.title);
                Assert.Equal(xterm.Id, info.processId);
                Assert.Equal("/usr/bin/xterm", info.appPath);
                Assert.Null(info.url);

                // The URL is read from the window's WWW_URL property, set here as an 8-bit string.
                Run("xprop", "-id " + window + " -f WWW_URL 8s -set WWW_URL http://example.com/a?q=1");
                Assert.Equal("http://example.com/a?q=1", WindowReader.ReadForeground().url);
                Assert.True(WindowReader.GetIdleSeconds() >= 0);

                // The root window with the focus is no window; the first poll hands on the model.
                string root = Run("xdotool", "search --maxdepth 0 --name \"\"").Trim();
                Run("xdotool", "windowfocus --sync " + root);
                Assert.Null(WindowReader.ReadForeground());
                handler.Update(null, 0);
                // Even with no window, exactly one value, with an empty path, is handed on.
                Assert.Equal("", Assert.Single(changes).appPath);
                handler.Update(info, 0);

                // A window of the recorder's own process (known through X-Resource) is passed over.
                using (Form own = new Form()) {
                    own.Text = "wdt-own-window";
                    own.Show();
                    Run("xdotool", "windowfocus --sync " + FindWindow("wdt-own-window"));
                    info = WindowReader.ReadForeground();
                    Assert.Equal(Process.GetCurrentProcess().Id, info.processId);
                    handler.Update(info, 0);
                    // Still two: the window of this process hands on nothing and writes no row.
                    Assert.Equal(2, changes.Count);
                }
                Assert.Equal(new[] { "", "/usr/bin/xterm" }, Rows().ConvertAll(r => r.appPath));
            } finally {
                xterm.Kill();
            }
        }

        private static string FindWindow(string title)
        {
            string window = "";
            // Polls up to 150 times, 100 ms apart, about 15 s in all; DoEvents lets this process's
            // own forms appear. Gives "" if no window is found.
            for (int i = 0; i < 150 && window == ""; i++) {
                Application.DoEvents();
                Thread.Sleep(100);
                window = Run("xdotool", "search --onlyvisible --name " + title).Trim();
            }
            return window;
        }

        private static string Run(string file, string arguments)
        {
            ProcessStartInfo start = new ProcessStartInfo(file, arguments);
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            using (Process process = Process.Start(start)) {
                // The output is read to the end before waiting, so a full pipe cannot hold the
                // child process up.
                string output = process.StandardOutput.ReadToEnd();
                process.WaitForExit();
                return output;
            }
        }
    }
}
