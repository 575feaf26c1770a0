/*
 * Builds the data behind a timeline graph for one GraphCondition. The constructor fixes the sample
 * times and whether entries are keyed by work name or by category. SelectDb reads records and
 * memos in the condition's range from WdtDb and fills the per-name WorkData, the per-app AppData
 * and the memo list. Each record's interval runs until the next record's time, and the last one
 * runs until the database's last recorded time. GetValue interpolates a WorkData series at a time
 * clamped to the graph. UpdateMemo and DeleteMemo write to the database before changing the
 * in-memory memo.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using KfUtil;

namespace WorkdayTimeline {
internal class GraphDrawModel {
	// -------------------- インスタンス変数 --------------------
	// グラフ条件（初期化後変更なし）
	internal readonly GraphCondition cond;

	// 計測時刻の一覧（初期化後変更なし）
	internal readonly List<DateTime> timeList;

	// データベースに記録されている最後の時刻
	internal long dataLastTime;

	// WorkDataの一覧
	private readonly Dictionary<string, WorkData> name2WorkData = new Dictionary<string, WorkData>();

	// AppDataの一覧
	private readonly Dictionary<string, AppData> appPath2AppData = new Dictionary<string, AppData>();

	// メモのリスト
	internal readonly List<MemoData> memoList = new List<MemoData>();

	// 設定に定義された作業の一覧（初期化後変更なし）
	private readonly List<string> settingNameList;

	// -------------------- 初期化・更新 --------------------
	// コンストラクタ
	internal GraphDrawModel(GraphCondition cond, WdtSetting setting) {
		this.cond = cond;
		timeList = cond.GetTimeList();

		// The ordering list must match the key kind, so category mode takes categoryList and
		// otherwise workList is used.
		if (cond.IsFilterCategoryList()) {
			settingNameList = setting.categoryList;
		} else {
			settingNameList = setting.workList;
		}
	}

	// パースの後、データベースから作業履歴を読み込む。
	internal bool SelectDb() {
		// ▼誤り防止のため、範囲が逆転していたら何もしない。
		if (cond.timeEnd <= cond.timeStart) {
			MessageBox.Show("範囲指定が不正です。", "失敗");
			return false;
		}
		// ▲誤り防止のため、範囲が逆転していたら何もしない。

		// ▼データの読み込み
		List<WdtRecordData> recordDataList;
		List<WdtRecordMemo> recordMemoList;
		long timeStart, timeEnd;

		try {
			using (WdtDb wdtDb = new WdtDb(false)) {
				timeStart = cond.timeStart.Ticks;
				timeEnd = cond.timeEnd.Ticks;

				recordDataList = wdtDb.SelectDataEx(timeStart, timeEnd, out dataLastTime);
				recordMemoList = wdtDb.SelectMemo(timeStart, timeEnd);
				// Clamping also keeps the final interval from ending past the range end.
				dataLastTime = Math.Min(timeEnd, dataLastTime); // 記録後に時刻が遡るパターンへの対策
			}
		} catch (Exception ex) {
			DialogUtil.HandleFailure("データベースの検索に失敗しました。", ex);
			return false;
		}
		// ▲データの読み込み

		// ▼データの解析 - XXX_data
		if (timeStart < dataLastTime && 0 < recordDataList.Count) {
			// Each record lasts until the next record's time, so the first record is taken out and
			// each record is paired with its successor. Records at t1, t2 and t3 with last time L
			// give the intervals t1–t2, t2–t3 and t3–L.
			var prevData = recordDataList[0];
			recordDataList.RemoveAt(0);

			foreach (var recordData in recordDataList) {
				AddTimePair(prevData, recordData.time);
				prevData = recordData;
			}
			AddTimePair(prevData, dataLastTime);

			// Numbering runs only after every name is known, because unlisted names are numbered
			// by their sorted position among all unlisted names.
			SetWorkNumber();
		}
		// ▲データの解析 - XXX_data

		// ▼データの解析 - memo
		foreach (var recordMemo in recordMemoList) {
			if (CheckFilter(recordMemo.workCategory)) {
				// The memo's time is clamped, so memos outside the range are drawn at the graph
				// edges.
				var memoData = new MemoData(recordMemo, GetTimeInGraph(recordMemo.time));
				memoList.Add(memoData);
			}
		}
		memoList.Sort();
		// ▲データの解析 - memo

		return true;
	}

	// 指定したメモを更新する
	internal bool UpdateMemo(MemoData memoData, string memoText) {
		WdtRecordMemo recordMemo = memoData.memo;

		try {
			using (WdtDb wdtDb = new WdtDb(true)) {
				// The in-memory memo is replaced only after the database write succeeds, so a
				// failure leaves it unchanged.
				wdtDb.ReplaceMemo(recordMemo.id, recordMemo.time,
						recordMemo.workName, recordMemo.workCategory, -1, recordMemo.appPath, memoText);
			}
			memoData.memo = new WdtRecordMemo(recordMemo, memoText);
			memoData.text = null; // 表示文を再生成させる
			return true;
		} catch (Exception ex) {
			DialogUtil.HandleFailure("更新に失敗しました。", ex);
			return false;
		}
	}

	// 指定したメモを削除する
	internal bool DeleteMemo(MemoData memoData) {
		try {
			using (WdtDb wdtDb = new WdtDb(true)) {
				wdtDb.DeleteMemo(memoData.memo.id);
			}
			// The memo leaves the list only after the database delete succeeds.
			memoList.Remove(memoData);
			return true;
		} catch (Exception ex) {
			DialogUtil.HandleFailure("削除に失敗しました。", ex);
			return false;
		}
	}

	// -------------------- getter --------------------
	// 描画時刻の一覧の最初の時刻
	internal DateTime GetFirstTime() {
		// Throws if timeList is empty.
		return timeList[0];
	}

	// 描画時刻の一覧の最後の時刻
	internal DateTime GetLastTime() {
		return timeList[timeList.Count - 1];
	}

	// WorkData一覧の数
	internal int GetWorkDataListSize() {
		return name2WorkData.Count;
	}

	// WorkData一覧を取得する
	internal List<WorkData> GetWorkDataList() {
		List<WorkData> itemList = new List<WorkData>();
		foreach (WorkData item in name2WorkData.Values) {
			itemList.Add(item);
		}

		// 一部作業を最後へ移動しつつ、ソートする
		itemList.Sort(delegate (WorkData data1, WorkData data2) {
			int n1 = data1.workNumber;
			int n2 = data2.workNumber;
			if (n1 == n2) { return 0; }
			if (n1 == -1) { return 1; }
			if (n2 == -1) { return -1; }
			return n1 - n2;
		});
		return itemList;
	}

	// 指定した名前の作業を取得する。見つからなければnull。
	internal WorkData GetWorkData(string name) {
		return DictionaryUtil.GetValue<string, WorkData>(name2WorkData, name);
	}

	// AppData一覧を取得する
	internal List<AppData> GetAppDataList() {
		List<AppData> itemList = new List<AppData>();
		itemList.AddRange(appPath2AppData.Values);
		return itemList;
	}

	// 指定したパスのアプリを取得する。見つからなければnull。
	internal AppData GetAppData(string appPath) {
		return DictionaryUtil.GetValue<string, AppData>(appPath2AppData, appPath);
	}

	// 指定した時刻で有効だった値を参照する
	internal int GetValue(string workName, string workCategory, DateTime time) {
		string name = GetNameOf(workName, workCategory);
		// A name with no recorded intervals after filtering reads as 0.
		if (!name2WorkData.ContainsKey(name)) { return 0; }

		WorkData workData = name2WorkData[name];
		DateTime newTime = GetTimeInGraph(time);

		// newTime lies between the first and last entries, so for an ascending timeList both
		// searches find an index.
		int prevIndex = FindPrevTimeIndex(newTime);
		int nextIndex = FindNextTimeIndex(newTime);
		DateTime prevTime = timeList[prevIndex];
		DateTime nextTime = timeList[nextIndex];
		List<int> timeData = workData.GetTimeListAsSecond();
		int prevData = timeData[prevIndex];
		int nextData = timeData[nextIndex];

		if (newTime == prevTime) { return prevData; }
		if (newTime == nextTime) { return nextData; }

		long x = newTime.Ticks;
		long x1 = prevTime.Ticks;
		long x2 = nextTime.Ticks;
		// Straight-line interpolation, with the product computed in long. For example, 60 at x1=0,
		// 120 at x2=100 and x=25 give 60*25/100+60 = 75.
		return (int)((nextData - prevData) * (x - x1) / (x2 - x1)) + prevData;
	}

	// -------------------- private --------------------
	// 名前を取得する（フィルターに従う）
	private string GetNameOf(string workName, string workCategory) {
		// Category-list mode keys by category, and every other filter keys by work name.
		return cond.IsFilterCategoryList() ? workCategory : workName;
	}

	// 名前を取得する（フィルターに従う）
	private string GetNameOf(WdtRecordData recordData) {
		return GetNameOf(recordData.workName, recordData.workCategory);
	}

	// 作業番号を再具体化する
	private void SetWorkNumber() {
		// 設定ファイルに無い作業
		List<string> settingOutList = new List<string>();
		foreach (string name in name2WorkData.Keys) {
			if (!settingNameList.Contains(name)) {
				settingOutList.Add(name);
			}
		}
		settingOutList.Sort(); // 伝わりやすくしたいのでソート済み

		// 作業データに作業番号を設定する
		foreach (KeyValuePair<string, WorkData> pair in name2WorkData) {
			string name = pair.Key;
			WorkData workData = pair.Value;
			int workNumber;

			if (name == "") {
				// -1 makes the empty name sort after all others in GetWorkDataList.
				workNumber = -1;
			} else {
				// 設定ファイルから取得
				workNumber = settingNameList.IndexOf(name);

				// 見つからなければ、新規のものとして設定する
				if (workNumber == -1) {
					// Unlisted names follow the listed ones. With 3 listed names and unlisted
					// names sorted as "a" and "b", "b" gets 3+1 = 4.
					workNumber = settingNameList.Count + settingOutList.IndexOf(name);
				}
			}
			workData.workNumber = workNumber;
		}
	}

	// WorkDataを取得する。なければ自動的に作る。
	private WorkData GetOrCreateWorkData(string name) {
		if (name2WorkData.ContainsKey(name)) { return name2WorkData[name]; }

		var start = cond.timeStart.Ticks;
		var end = cond.timeEnd.Ticks;
		var interval = cond.interval;
		// Every WorkData covers the whole condition range at the condition's interval, so the
		// series line up with timeList indexes.
		WorkData newData = new WorkData(name, start, end, interval, cond.IsFilterCategoryList());
		name2WorkData[name] = newData;
		return newData;
	}

	// AppDataを取得する。なければ自動的に作る。
	private AppData GetOrCreateAppData(string appPath) {
		if (appPath2AppData.ContainsKey(appPath)) { return appPath2AppData[appPath]; }

		AppData newData = new AppData(appPath, settingNameList);
		appPath2AppData[appPath] = newData;
		return newData;
	}

	// 時間幅を記録する
	private void AddTimePair(WdtRecordData recordData, long timeEnd) {
		// A filtered-out record's interval is dropped, not added to the previous record.
		if (!CheckFilter(recordData.workCategory)) { return; }

		// 名前
		string name = GetNameOf(recordData);

		// WorkData
		WorkData workData = GetOrCreateWorkData(name);

		// WorkData - 作業時間
		long timeStart = recordData.time;
		workData.AddTimePair(timeStart, timeEnd);

		// AppData
		var appPath = recordData.appPath;
		AppData appData = GetOrCreateAppData(appPath);

		// AppData - 作業時間
		if (name != "") {
			appData.AddWorkTime(name, timeStart, timeEnd);
		}
	}

	// 作業の分類によってフィルターされるか確認する
	private bool CheckFilter(string workCategory) {
		var filter = cond.filter;
		// The first two special values pass every record. The third passes only records with an
		// empty category, and any other value must equal the category exactly.
		if (filter == "(すべて)") { return true; }
		if (filter == "(カテゴリ一覧)") { return true; }
		if (filter == "(未分類)") { return workCategory == ""; }
		return workCategory == filter;
	}

	// 時刻をグラフの範囲内に収める
	private DateTime GetTimeInGraph(long tick) {
		return GetTimeInGraph(new DateTime(tick));
	}

	// 時刻をグラフの範囲内に収める
	private DateTime GetTimeInGraph(DateTime time) {
		DateTime newTime = time;

		DateTime timeFirst = GetFirstTime();
		// Times before the first sample or after the last one are pulled to that edge.
		if (newTime < timeFirst) { newTime = timeFirst; }

		DateTime timeLast = GetLastTime();
		if (timeLast < newTime) { newTime = timeLast; }

		return newTime;
	}

	// 指定時刻以前（同時刻を含む）まで最後の描画時刻番号を取得する
	private int FindPrevTimeIndex(DateTime time) {
		for (int i = 0; i < timeList.Count; i++) {
			DateTime timeI = timeList[i];
			// With samples at 9:00, 9:10 and 9:20, a time of 9:05 gives 0 here and 1 from
			// FindNextTimeIndex. The result is -1 when the time is before every entry or after
			// every entry.
			if (timeI == time) { return i; }
			if (time < timeI) { return i - 1; }
		}
		return -1;
	}

	// 指定時刻以後（同時刻を含む）まで最初の描画時刻番号を取得する
	private int FindNextTimeIndex(DateTime time) {
		for (int i = 0; i < timeList.Count; i++) {
			DateTime timeI = timeList[i];
			// Returns -1 when the time is later than every entry.
			if (time <= timeI) { return i; }
		}
		return -1;
	}
}
}
