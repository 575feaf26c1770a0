using System.Collections.Generic;
using System.Drawing;
using KfUtil;
using Xunit;

namespace WorkdayTimeline.Tests
{
    public class SettingTests : TempFolder
    {
        private static WdtSetting MakeSetting()
        {
            WdtSetting setting = WdtSettingManager.GetSetting(false);
            setting.SetWorkList(new List<Pair<string, string>> {
                new Pair<string, string>("設計", "仕事"),
                new Pair<string, string>("読書", "勉強"),
            }, new List<string> { "仕事", "勉強" });
            setting.domain2Work["example.com"] = "読書";
            return setting;
        }

        [Fact]
        public void SavedSettingIsLoadedAgainAndCachedAsCopies()
        {
            WdtSettingManager.SaveSetting(MakeSetting());

            WdtSetting loaded = WdtSettingManager.GetSetting(false);
            Assert.Equal(new[] { "設計", "読書" }, loaded.FilterWorkList(null));
            Assert.Equal("勉強", loaded.GetWorkCategory("読書"));
            Assert.Equal("読書", loaded.domain2Work["example.com"]);

            loaded.workList.Add("追加");
            Assert.DoesNotContain("追加", WdtSettingManager.GetSetting(true).workList);
        }

        [Fact]
        public void NoFileGivesDefaults()
        {
            WdtSetting setting = WdtSettingManager.GetSetting(false);
            Assert.Empty(setting.workList);
            Assert.Equal(new[] { "仕事", "遊び", "勉強", "趣味", "その他" }, setting.categoryList);
            Assert.Contains(@"c:\windows\explorer.exe", setting.ignoreList);
        }

        private static List<string> LoadIgnoreListOf(string version, params string[] ignoreList)
        {
            Setting setting = new Setting();
            setting.version = version;
            setting.ignoreList.AddRange(ignoreList);
            SerializeUtil.SerializeXml(setting, "wdt_setting.xml");
            WdtSettingManager.GetSetting(false);
            return WdtSettingManager.GetSetting(false).ignoreList;
        }

        [Fact]
        public void VersionDecidesHowIgnoreEntriesAreUpgraded()
        {
            // No version: the default entries are appended to what the file holds.
            List<string> noVersion = LoadIgnoreListOf(null, "a.exe");
            Assert.Equal("a.exe", noVersion[0]);
            Assert.Contains(@"http://www.google.co.jp/webhp?", noVersion);

            // 1.0.9 comes before 1.0.13 and gets them too; a later version gets nothing.
            Assert.Contains(@"http://www.google.co.jp/webhp?", LoadIgnoreListOf("1.0.9", "a.exe"));
            Assert.Equal(new[] { "a.exe" }, LoadIgnoreListOf("1.0.14", "a.exe"));

            // Exactly 1.0.13: the bare host gives way to the three prefixes, each once.
            List<string> v13 = LoadIgnoreListOf("1.0.13", "www.google.co.jp",
                @"http://www.google.co.jp/");
            Assert.Equal(new[] {
                @"http://www.google.co.jp/",
                @"http://www.google.co.jp/index.html",
                @"http://www.google.co.jp/webhp?"
            }, v13);
        }

        [Fact]
        public void SavingDropsUnknownCategoriesAndDomainsOfVanishedTasks()
        {
            WdtSetting setting = MakeSetting();
            setting.SetWorkList(new List<Pair<string, string>> {
                new Pair<string, string>("設計", "削除済み"),
            }, new List<string> { "仕事" });
            Assert.Empty(setting.domain2Work);
            Assert.Equal("削除済み", setting.GetWorkCategory("設計"));

            WdtSettingManager.SaveSetting(setting);
            WdtSetting loaded = WdtSettingManager.GetSetting(false);
            Assert.Equal(new[] { "設計" }, loaded.workList);
            Assert.Equal("", loaded.GetWorkCategory("設計"));
        }

        [Fact]
        public void FilterAndCategoryLookup()
        {
            WdtSetting setting = MakeSetting();
            Assert.Same(setting.workList, setting.FilterWorkList(null));
            Assert.Equal(new[] { "読書" }, setting.FilterWorkList("勉強"));
            Assert.Empty(setting.FilterWorkList("遊び"));
            Assert.Equal("", setting.GetWorkCategory(""));
            Assert.Equal("", setting.GetWorkCategory("未登録"));
        }

        [Fact]
        public void GraphSettingRoundTrip()
        {
            WdtSettingGraph graph = WdtSettingManager.GetSettingGraph(false);
            Assert.Equal(20, graph.colorList.Count);
            graph.colorList[0] = Color.FromArgb(255, 1, 2, 3);
            graph.viewPosition = new Point(10, 20);
            graph.viewSize = new Size(300, 200);
            WdtSettingManager.SaveSettingGraph(graph);

            WdtSettingGraph loaded = WdtSettingManager.GetSettingGraph(false);
            Assert.Equal(Color.FromArgb(255, 1, 2, 3).ToArgb(), loaded.colorList[0].ToArgb());
            Assert.Equal(new Point(10, 20), loaded.viewPosition);
            Assert.Equal(new Size(300, 200), loaded.viewSize);
        }
    }
}
