/*
 * Accumulates time per work name and an overall total for one application path, in whatever units
 * the caller's start and end values use. GraphDrawModel creates one instance per path and feeds it
 * intervals through AddWorkTime. The getters derive the display name and icon from the path.
 */
using System.Collections.Generic;
using System.Drawing;
using KfUtil;

namespace WorkdayTimeline {
/** アプリ別の作業時間のデータ */
internal class AppData {
	// -------------------- インスタンス変数 --------------------
	// アプリパス
	internal readonly string appPath;

	// 作業時間の合計（描画時にも使う）
	internal long total;

	// 作業 - 作業時間
	internal readonly Dictionary<string, long> work2Time = new Dictionary<string, long>();

	// Work一覧（初期化後変更なし）
	private List<string> settingWorkList;

	// -------------------- 初期化・更新 --------------------
	// コンストラクタ
	internal AppData(string appPath, List<string> settingWorkList) {
		this.appPath = appPath;
		this.settingWorkList = settingWorkList;
	}

	// -------------------- getter --------------------
	// アプリ名を取得する
	internal string GetName() {
		// An empty path gets a fixed placeholder name instead of a WinAppUtil lookup.
		return (appPath != "") ? WinAppUtil.GetAppName(appPath) : "不明";
	}

	// アプリのアイコンを取得する
	internal Image GetAppIcon() {
		return WinAppUtil.GetAppIcon16(appPath);
	}

	// -------------------- updater --------------------
	// アプリの作業の時間幅を記録する
	internal void AddWorkTime(string work, long start, long end) {
		// A work seen for the first time starts from 0. For example, 100 stored plus start 200 and
		// end 250 gives 150, and total also grows by 50.
		long oldTime = DictionaryUtil.GetValue<string, long>(work2Time, work, 0L);
		work2Time[work] = oldTime + end - start;
		total += (end - start);
	}
}
}
