using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace WorkdayTimeline {
/** グラフの表示条件（変更時は新しい条件を作る） */
internal class GraphCondition {
	// -------------------- インスタンス変数 --------------------
	internal readonly DateTime timeStart;
	internal readonly DateTime timeEnd;
	// 細分化の間隔 (ticks)：1時間単位なら1時間、1分単位なら1分
	internal readonly long interval;
	// 本日・本時の表示か
	internal readonly bool isNow;
	internal readonly bool isHour;
	internal readonly string filter;

	// -------------------- 初期化 --------------------
	// 本日（1時間単位）・本時（1分単位）の条件
	internal GraphCondition(bool isHour, string filter, GraphCondition prev)
		: this(GetNowStart(isHour), GetNowStart(isHour).AddHours(isHour ? 24 : 1), isHour, filter, true) {
	}

	// 期間を指定した条件
	internal GraphCondition(DateTime timeStart, DateTime timeEnd, bool isHour, string filter, GraphCondition prev)
		: this(timeStart, timeEnd, isHour, filter, false) {
	}

	private GraphCondition(DateTime timeStart, DateTime timeEnd, bool isHour, string filter, bool isNow) {
		this.timeStart = timeStart;
		this.timeEnd = timeEnd;
		this.isHour = isHour;
		this.interval = isHour ? TimeSpan.TicksPerHour : TimeSpan.TicksPerMinute;
		this.filter = filter;
		this.isNow = isNow;
	}

	private static DateTime GetNowStart(bool isHour) {
		DateTime now = DateTime.Now;
		return isHour ? now.Date : now.Date.AddHours(now.Hour);
	}

	// -------------------- getter --------------------
	// 開始時刻から間隔ごとの時刻の一覧（終了時刻は含まない）
	internal List<DateTime> GetTimeList() {
		List<DateTime> result = new List<DateTime>();
		for (DateTime time = timeStart; time < timeEnd; time = time.AddTicks(interval)) {
			result.Add(time);
		}
		return result;
	}

	internal bool IsFilterCategoryList() {
		return filter == "(カテゴリ一覧)";
	}

	// -------------------- 新しい条件 --------------------
	// 同じ長さだけ前の期間
	internal GraphCondition Prev() {
		TimeSpan span = timeEnd - timeStart;
		return new GraphCondition(timeStart - span, timeEnd - span, isHour, filter, this);
	}

	// 同じ長さだけ後の期間
	internal GraphCondition Next() {
		TimeSpan span = timeEnd - timeStart;
		return new GraphCondition(timeStart + span, timeEnd + span, isHour, filter, this);
	}

	internal GraphCondition ChangeUnit() {
		return ChangeUnit(!isHour);
	}

	internal GraphCondition ChangeUnit(bool isHour) {
		if (isNow) {
			return new GraphCondition(isHour, filter, this);
		}
		return new GraphCondition(timeStart, timeEnd, isHour, filter, this);
	}

	internal GraphCondition CheckIsNow() {
		return new GraphCondition(isHour, filter, this);
	}

	// 画面の日付・時の指定から期間を作る
	internal GraphCondition UncheckIsNow(DateTimePicker dtpStart, ComboBox cbHourStart,
			DateTimePicker dtpEnd, ComboBox cbHourEnd) {
		DateTime start = dtpStart.Value.Date.AddHours(cbHourStart.SelectedIndex);
		DateTime end = dtpEnd.Value.Date.AddHours(cbHourEnd.SelectedIndex);
		return new GraphCondition(start, end, isHour, filter, this);
	}

	internal GraphCondition ChangeFilter(string filter) {
		return new GraphCondition(timeStart, timeEnd, isHour, filter, isNow);
	}
}
}
