using System;

namespace WorkdayTimeline {
internal static class Util {
	// 表示名（カテゴリは括弧付きにして、同じ名前の作業と区別する）
	internal static string GetNameOf(string name, bool isCategory) {
		if (isCategory) {
			return (name == "") ? "[未分類]" : "[" + name + "]";
		}
		return (name == "") ? "(作業なし)" : name;
	}

	// 時間の文字列（時:分、例 1:05）
	internal static string MakeTimeString(long ticks) {
		TimeSpan span = new TimeSpan(ticks);
		// Hours come from TotalHours, so whole days carry over: 25 hours 5 minutes shows as 25:05.
		return (int)span.TotalHours + ":" + span.Minutes.ToString("00");
	}
}
}
