using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using KfUtil;
using Xunit;

namespace WorkdayTimeline.Tests
{
    public class ReportTests : TempFolder
    {
        /// <summary>
        /// A fixed day keeps the expected times apart from the day the tests run.
        /// </summary>
        private static readonly DateTime DAY = new DateTime(2024, 1, 10);

        private static long At(double hours)
        {
            return DAY.AddHours(hours).Ticks;
        }

        private static WdtSetting SaveSetting()
        {
            WdtSetting setting = WdtSettingManager.GetSetting(false);
            setting.SetWorkList(new List<Pair<string, string>> {
                new Pair<string, string>("設計", "仕事"),
                new Pair<string, string>("読書", "勉強"),
            }, new List<string> { "仕事", "勉強" });
            WdtSettingManager.SaveSetting(setting);
            return setting;
        }

        /// <summary>9:00 設計 a, 10:30 読書 b, 11:00 idle, 12:00 設計 a, 12:30 謎 (no category) c; recorded until 13:00.</summary>
        private static void FillDb()
        {
            using (WdtDb db = new WdtDb(true)) {
                db.InsertData(At(9), "設計", "仕事", "/a");
                db.InsertData(At(10.5), "読書", "勉強", "/b");
                db.InsertData(At(11), "", "", "");
                db.InsertData(At(12), "設計", "仕事", "/a");
                db.InsertData(At(12.5), "謎", "", "/c");
                db.UpdateLastTime(At(13));
            }
        }

        private static T Find<T>(Control form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        private static GraphDrawModel Load(string filter, WdtSetting setting)
        {
            // true is by the hour: 24 slots for the day.
            GraphCondition cond = new GraphCondition(DAY, DAY.AddDays(1), true, filter, null);
            GraphDrawModel model = new GraphDrawModel(cond, setting);
            Assert.True(model.SelectDb());
            return model;
        }

        [Fact]
        public void ReportShowsAChosenDayAndMovesBack()
        {
            SaveSetting();
            FillDb();
            using (WdtReport form = new WdtReport()) {
                form.Show();
                Find<DateTimePicker>(form, "dtpStart").Value = DAY;
                Find<DateTimePicker>(form, "dtpEnd").Value = DAY.AddDays(1);
                Find<CheckBox>(form, "chkNow").Checked = false;
                Find<Button>(form, "btnShow").PerformClick();

                NPlot.Windows.PlotSurface2D graph = Find<NPlot.Windows.PlotSurface2D>(form, "graph");
                // Four lines for 設計, 読書, 謎 and the empty name; four application rows for /a, /b,
                // /c and the empty path.
                Assert.Equal(4, graph.Drawables.Count);
                DataGridView apps = Find<DataGridView>(form, "dgvApp1");
                Assert.Equal(4, apps.Rows.Count);

                // A double click on the graph is a time of the drawn span, though the pickers moved.
                Find<DateTimePicker>(form, "dtpStart").Value = DAY.AddDays(-5);
                graph.Refresh();
                Rectangle area = graph.Inner.PlotAreaBoundingBoxCache;
                // OnMouseDoubleClick is protected, so it is raised by reflection at the top-left
                // of the plot area, the start of the drawn span.
                typeof(Control).GetMethod("OnMouseDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance)
                    .Invoke(graph, new object[] { new MouseEventArgs(MouseButtons.Left, 2, area.X, area.Y, 0) });
                using (MemoCreate memo = Application.OpenForms.OfType<MemoCreate>().Single()) {
                    Assert.Equal(DAY, memo.Time);
                }
                Find<DateTimePicker>(form, "dtpStart").Value = DAY;

                Find<Button>(form, "btnPrev").PerformClick();
                // The day before DAY has no records, so the graph and the grid are emptied.
                Assert.Equal(DAY.AddDays(-1), Find<DateTimePicker>(form, "dtpStart").Value.Date);
                Assert.Empty(graph.Drawables);
                Assert.Equal(0, apps.Rows.Count);
            }
        }

        [Fact]
        public void WindowPlaceIsKeptOnClose()
        {
            using (WdtReport form = new WdtReport()) {
                form.Show();
                form.Location = new Point(120, 80);
                form.Close();
            }
            using (WdtReport form = new WdtReport()) {
                form.Show();
                Assert.Equal(new Point(120, 80), form.Location);
            }
        }

        [Fact]
        public void UnreadableSettingClosesTheReportAfterTheError()
        {
            File.WriteAllText("wdt_setting.xml", "<broken");
            // One error is shown, then the report closes.
            Assert.Equal(1, ClosesAfterTheErrors(() => new WdtReport()));
        }

        [Fact]
        public void SecondsPerIntervalSplitSpansAtSlotBoundaries()
        {
            long s = TimeSpan.TicksPerSecond;
            WorkData data = new WorkData("設計", 0, 40 * s, 10 * s, false);
            data.AddTimePair(15 * s, 32 * s);
            data.AddTimePair(35 * s, 50 * s);
            // With 10 s slots, 15–20 gives 5, 20–30 gives 10, and 30–32 with 35–40 gives 2 + 5 =
            // 7; time past the end at 40 s falls in no slot.
            Assert.Equal(new[] { 0, 5, 10, 7 }, data.GetTimeListAsSecond());
            // total adds whole pairs, 17 + 15 = 32 s, including the 10 s past the end that no slot
            // holds.
            Assert.Equal(32 * s, data.total);

            WorkData half = new WorkData("", 0, 20 * s, 10 * s, true);
            half.AddTimePair(0, 25 * s / 10);
            Assert.Equal(new[] { 2.5f, 0f }, half.GetTimeListAsSecondF());
            Assert.Equal("[未分類]", half.GetName());
        }

        [Fact]
        public void AppBreakdownAndWorkOrder()
        {
            FillDb();
            GraphDrawModel model = Load("(すべて)", SaveSetting());

            AppData a = model.GetAppData("/a");
            // /a runs 9:00–10:30 and 12:00–12:30: 1.5 h + 0.5 h = 2 h.
            Assert.Equal(TimeSpan.FromHours(2).Ticks, a.total);
            Assert.Equal(TimeSpan.FromHours(2).Ticks, a.work2Time["設計"]);
            // An idle span counts for its work line, not for an application's time.
            Assert.Equal(0, model.GetAppData("").total);
            Assert.Equal(4, model.GetAppDataList().Count);

            // Configured names first in their order, unknown names after them in sorted order
            // (the empty name among them), the empty name itself last.
            List<WorkData> works = model.GetWorkDataList();
            Assert.Equal(new[] { "設計", "読書", "謎", "" }, works.ConvertAll(w => w.name));
            // 謎 gets 3 because unknown names are numbered after the two configured ones and ""
            // sorts before it; "" itself is -1.
            Assert.Equal(new[] { 0, 1, 3, -1 }, works.ConvertAll(w => w.workNumber));
            // Hour slots: 9:00 is full, 10:00 half till 10:30, 11:00 idle, 12:00 half till 12:30.
            Assert.Equal(new[] { 0, 0, 0, 0, 0, 0, 0, 0, 0, 3600, 1800, 0, 1800, 0, 0 },
                model.GetWorkData("設計").GetTimeListAsSecond().GetRange(0, 15));
        }

        [Fact]
        public void FiltersChooseRecordsByCategory()
        {
            FillDb();
            WdtSetting setting = SaveSetting();
            using (WdtDb db = new WdtDb(true)) {
                db.InsertMemo(At(9.5), "設計", "仕事", -1, "/a", "仕事のメモ");
                db.InsertMemo(At(10.75), "読書", "勉強", -1, "/b", "勉強のメモ");
            }

            GraphDrawModel categories = Load("(カテゴリ一覧)", setting);
            // The empty category comes last; both memos have a listed category.
            Assert.Equal(new[] { "仕事", "勉強", "" }, categories.GetWorkDataList().ConvertAll(w => w.name));
            Assert.Equal(2, categories.memoList.Count);

            GraphDrawModel work = Load("仕事", setting);
            Assert.Equal(new[] { "設計" }, work.GetWorkDataList().ConvertAll(w => w.name));
            Assert.Equal("仕事のメモ", work.memoList[0].memo.memo);

            GraphDrawModel none = Load("(未分類)", setting);
            // (未分類) takes the uncategorised 謎 and the idle span; every memo here has a category,
            // so none is shown.
            Assert.Equal(new[] { "謎", "" }, none.GetWorkDataList().ConvertAll(w => w.name));
            Assert.Empty(none.memoList);
        }

        [Fact]
        public void MemoPointsAreInterpolatedAndClamped()
        {
            FillDb();
            WdtSetting setting = SaveSetting();
            GraphCondition cond = new GraphCondition(DAY.AddHours(9), DAY.AddHours(12), false, "(すべて)", null);
            GraphDrawModel model = new GraphDrawModel(cond, setting);
            Assert.True(model.SelectDb());
            // By the minute, 読書 has 60 s in each slot from 10:30 to 11:00.
            Assert.Equal(60, model.GetValue("読書", "勉強", DAY.AddHours(10.5)));
            Assert.Equal(0, model.GetValue("読書", "勉強", DAY.AddHours(11)));
            Assert.Equal(30, model.GetValue("読書", "勉強", DAY.AddHours(11).AddSeconds(-30)));
            // Before the span: clamped to its first time; after it: to its last.
            Assert.Equal(60, model.GetValue("設計", "仕事", DAY));
            // 設計 has 60 in the 9:00 slot; 20:00 is clamped to the 11:59 slot, which is idle and
            // gives 0.
            Assert.Equal(0, model.GetValue("設計", "仕事", DAY.AddHours(20)));
            Assert.Equal(0, model.GetValue("未知", "", DAY.AddHours(10)));
        }

        [Fact]
        public void ConditionsNowFixedPrevNextAndUnit()
        {
            GraphCondition today = new GraphCondition(true, "(すべて)", null);
            Assert.True(today.isNow);
            Assert.Equal(DateTime.Today, today.timeStart);
            Assert.Equal(DateTime.Today.AddDays(1), today.timeEnd);
            Assert.Equal(TimeSpan.TicksPerHour, today.interval);
            Assert.Equal(24, today.GetTimeList().Count);

            GraphCondition hour = today.ChangeUnit();
            DateTime now = DateTime.Now;
            Assert.True(hour.isNow);
            // From a span that is now, ChangeUnit moves to the current hour in minute slots.
            Assert.Equal(now.Date.AddHours(now.Hour), hour.timeStart);
            Assert.Equal(60, hour.GetTimeList().Count);

            GraphCondition prev = today.Prev();
            Assert.False(prev.isNow);
            Assert.Equal(DateTime.Today.AddDays(-1), prev.timeStart);
            Assert.Equal(DateTime.Today, prev.timeEnd);
            Assert.Equal(today.timeStart, prev.Next().timeStart);

            GraphCondition fixedSpan = new GraphCondition(DAY, DAY.AddHours(2), true, "仕事", null);
            GraphCondition minutes = fixedSpan.ChangeUnit(false);
            Assert.False(minutes.isNow);
            Assert.Equal(DAY.AddHours(2), minutes.timeEnd);
            Assert.Equal(120, minutes.GetTimeList().Count);
            // The end is exclusive: the 120 slots run from 0:00 to 1:59 after DAY.
            Assert.Equal(DAY.AddMinutes(119), minutes.GetTimeList()[119]);
            Assert.True(minutes.ChangeFilter("(カテゴリ一覧)").IsFilterCategoryList());
            Assert.True(fixedSpan.CheckIsNow().isNow);
        }

        [Fact]
        public void CsvFieldsAreQuotedWhereNeeded()
        {
            // MakeCsvStr is private, so it is called by reflection.
            MethodInfo makeCsvStr = typeof(WdtReport).GetMethod("MakeCsvStr",
                BindingFlags.NonPublic | BindingFlags.Instance);
            using (WdtReport form = new WdtReport()) {
                Func<string, object> csv = s => makeCsvStr.Invoke(form, new object[] { s });
                Assert.Equal("設計", csv("設計"));
                // Fields with a comma, a quote, a leading space or a newline are quoted, with
                // inner quotes doubled; other fields stay bare.
                Assert.Equal("\"a,b\"", csv("a,b"));
                Assert.Equal("\"a\"\"b\"", csv("a\"b"));
                Assert.Equal("\" a\"", csv(" a"));
                Assert.Equal("\"a\nb\"", csv("a\nb"));
            }
        }

        [Fact]
        public void FixingASpanRewritesOnlyThatSpan()
        {
            FillDb();
            using (WdtDb db = new WdtDb(true)) {
                db.UpdateWork(At(10), At(11.5), "読書", "勉強");
                long lastTime;
                // The new row at 10:00 keeps /a from the row in effect; the idle row at 11:00
                // takes the task but keeps its empty path; a row at 11:30 brings back the idle
                // state.
                List<WdtRecordData> rows = db.SelectDataEx(0, At(24), out lastTime);
                Assert.Equal(new[] { At(9), At(10), At(10.5), At(11), At(11.5), At(12), At(12.5) },
                    rows.ConvertAll(r => r.time));
                Assert.Equal(new[] { "設計", "読書", "読書", "読書", "", "設計", "謎" },
                    rows.ConvertAll(r => r.workName));
                Assert.Equal(new[] { "/a", "/a", "/b", "", "", "/a", "/c" },
                    rows.ConvertAll(r => r.appPath));

                // Nothing is written past the last recorded time.
                db.UpdateWork(At(12.75), At(20), "設計", "仕事");
                // The end of 20:00 is cut at the last time, 13:00, where a row brings back 謎.
                rows = db.SelectDataEx(At(12.5), At(24), out lastTime);
                Assert.Equal(new[] { At(12.5), At(12.75), At(13) }, rows.ConvertAll(r => r.time));
                Assert.Equal(new[] { "謎", "設計", "謎" }, rows.ConvertAll(r => r.workName));
            }
        }

        /// <summary>
        /// Depth-first search for the first control of type T that matches; null if there is none.
        /// </summary>
        private static T First<T>(Control parent, Func<T, bool> match) where T : Control
        {
            foreach (Control control in parent.Controls) {
                T found = control as T ?? First(control, match);
                if (found != null && match(found)) {
                    return found;
                }
            }
            return null;
        }

        [Fact]
        public void MemoFixAndColourWindowsStoreWhatTheUserChose()
        {
            FillDb();
            WdtSetting setting = SaveSetting();
            // 40 is stored as the memo's position.
            using (MemoCreate memo = new MemoCreate(setting, DAY.AddHours(9.5), 40)) {
                memo.Show();
                First<ComboBox>(memo, c => true).SelectedItem = "読書";
                First<TextBox>(memo, c => true).Text = "メモ";
                First<Button>(memo, c => c.Text == "OK").PerformClick();
                Assert.True(memo.IsOk());
            }
            using (ViewUpdate update = new ViewUpdate(setting, DAY, DAY.AddDays(1))) {
                update.Show();
                // The combo box listing 設計 is the one for the task; the fix covers the whole day.
                First<ComboBox>(update, c => c.Items.Contains("設計")).SelectedItem = "設計";
                First<Button>(update, c => c.Text == "OK").PerformClick();
                Assert.True(update.IsOk());
            }
            using (WdtGraphColor colour = new WdtGraphColor(WdtSettingManager.GetSettingGraph(true))) {
                colour.Show();
                // Button "1" holds the first colour of the list.
                First<Button>(colour, c => c.Text == "1").BackColor = Color.FromArgb(255, 1, 2, 3);
                First<Button>(colour, c => c.Text == "OK").PerformClick();
            }
            Assert.Equal(Color.FromArgb(255, 1, 2, 3).ToArgb(),
                WdtSettingManager.GetSettingGraph(false).colorList[0].ToArgb());
            using (WdtDb db = new WdtDb(false)) {
                WdtRecordMemo memo = db.SelectMemo(At(9), At(10))[0];
                Assert.Equal("読書", memo.workName);
                Assert.Equal("勉強", memo.workCategory);
                Assert.Equal(40, memo.position);
                Assert.Equal("メモ", memo.memo);
                long lastTime;
                Assert.All(db.SelectDataEx(At(9), At(13), out lastTime),
                    row => Assert.Equal("設計", row.workName));
            }
        }
    }
}
