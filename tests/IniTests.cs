using System.IO;
using Xunit;

namespace WorkdayTimeline.Tests
{
    public class IniTests : TempFolder
    {
        [Fact]
        public void IniFileIsReadThroughTheApi()
        {
            File.WriteAllText("wdt.ini", "[Other]\nDaysSaving=7\n[Web]\nDaysSaving=3\nQueryKeyList=q, wd\n");
            // Only the DaysSaving of the [Web] section counts, and the space after a comma is
            // trimmed from a key.
            WdtIni.Web web = WdtSettingManager.GetIni().web;
            Assert.Equal(3, web.daysSaving);
            Assert.Equal(new[] { "q", "wd" }, web.queryKeyList);
        }

        [Fact]
        public void MissingFileGivesDefaults()
        {
            WdtIni.Web web = WdtSettingManager.GetIni().web;
            Assert.Equal(10, web.daysSaving);
            Assert.Equal(new[] { "q", "p", "MT", "wd", "search" }, web.queryKeyList);
        }

        [Fact]
        public void EmptyPiecesStayAndNonNumbersReadAsZero()
        {
            File.WriteAllText("wdt.ini", "[Web]\nDaysSaving=abc\nQueryKeyList=q,,p\n");
            WdtIni.Web web = WdtSettingManager.GetIni().web;
            // A value that is not a number reads as 0, not as the default of 10.
            Assert.Equal(0, web.daysSaving);
            Assert.Equal(new[] { "q", "", "p" }, web.queryKeyList);
        }
    }
}
