using System;

namespace WorkdayTimeline {
/** グラフ上のメモ */
internal class MemoData : IComparable<MemoData> {
	// データベースのメモ
	internal WdtRecordMemo memo;

	// グラフ上の時刻
	internal readonly DateTime time;

	// ユーザーが編集中の文（未編集ならnull）
	internal string text;

	internal MemoData(WdtRecordMemo memo, DateTime time) {
		this.memo = memo;
		this.time = time;
	}

	public int CompareTo(MemoData other) {
		return time.CompareTo(other.time);
	}

	// メモ一覧の表示文
	public override string ToString() {
		string str = (text != null) ? text : memo.memo;
		return new DateTime(memo.time).ToString("HH:mm") + " " + str.Replace("\r\n", " ").Replace("\n", " ");
	}
}
}
