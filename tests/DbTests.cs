using System.Collections.Generic;
using Xunit;

namespace WorkdayTimeline.Tests
{
    public class DbTests : TempFolder
    {
        [Fact]
        public void SelectDataExLeadsWithTheRowInEffectAtStart()
        {
            using (WdtDb db = new WdtDb(true)) {
                db.InsertData(50, "前", "仕事", "a");
                db.InsertData(100, "開始", "仕事", "b");
                db.InsertData(150, "中", "遊び", "c");
                db.InsertData(200, "後", "仕事", "d");
                db.UpdateLastTime(250);
            }
            using (WdtDb db = new WdtDb(false)) {
                long lastTime;
                // The first row is moved to 120 but carries the task and path of the row at 100,
                // the one in effect then; the row at 200 is left out, as the end is exclusive.
                List<WdtRecordData> rows = db.SelectDataEx(120, 200, out lastTime);
                Assert.Equal(250, lastTime);
                Assert.Equal(new long[] { 120, 150 }, rows.ConvertAll(r => r.time));
                Assert.Equal("開始", rows[0].workName);
                Assert.Equal("b", rows[0].appPath);

                // Nothing before start: the rows of the span only.
                rows = db.SelectDataEx(0, 101, out lastTime);
                // The row at 100 falls inside an end of 101.
                Assert.Equal(new long[] { 50, 100 }, rows.ConvertAll(r => r.time));
            }
        }

        [Fact]
        public void EmptyDatabaseFindsNothing()
        {
            using (WdtDb db = new WdtDb(false)) {
                long lastTime;
                Assert.Empty(db.SelectDataEx(0, 100, out lastTime));
                // With no rows and no last time written, lastTime reads as 0.
                Assert.Equal(0, lastTime);
                Assert.Empty(db.SelectMemo(0, 100));
            }
        }

        [Fact]
        public void MemoReplaceAndDelete()
        {
            using (WdtDb db = new WdtDb(true)) {
                long id = db.InsertMemo(10, "設計", "仕事", -1, "a", "最初");
                db.InsertMemo(30, "読書", "勉強", 40, "", "範囲外");
                db.ReplaceMemo(id, 20, "読書", "勉強", 50, "b", "更新");
                // The memo at 30 lies on the exclusive end, so only the replaced one, moved to 20,
                // is found.
                List<WdtRecordMemo> memos = db.SelectMemo(0, 30);
                Assert.Single(memos);
                Assert.Equal(id, memos[0].id);
                Assert.Equal(20, memos[0].time);
                Assert.Equal(50, memos[0].position);
                Assert.Equal("更新", memos[0].memo);

                db.DeleteMemo(id);
                Assert.Empty(db.SelectMemo(0, 30));
                Assert.Single(db.SelectMemo(0, 40));
            }
        }

        [Fact]
        public void DistinctCategoriesOfTheSpan()
        {
            using (WdtDb db = new WdtDb(true)) {
                db.InsertData(5, "x", "遊び", "");
                db.InsertData(10, "a", "仕事", "");
                db.InsertData(20, "b", "仕事", "");
                db.InsertData(30, "", "", "");
                db.InsertData(40, "c", "勉強", "");
                // Unlike SelectDataEx, the row at 5 that is in effect at 10 adds nothing: only
                // rows from 10 up to, not including, 40 count, and the empty category is one of
                // them.
                List<string> categories = db.SelectWorkCategory(10, 40);
                categories.Sort();
                Assert.Equal(new[] { "", "仕事" }, categories);
            }
        }
    }
}
