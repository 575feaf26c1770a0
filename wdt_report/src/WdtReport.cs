/*
 * Builds and shows a time-bucketed usage report: a line graph of seconds per bucket for each work,
 * a grid of applications with the works done in each, and optional memo markers. The current
 * selection lives in `cond`, which the handlers replace with new conditions; `UpdateUI` copies it
 * into the header controls while `byUser` is false, so the change handlers ignore those
 * programmatic edits. `DrawGraph` builds a `GraphDrawModel`, reads it with `SelectDb`, and only
 * when that succeeds plots it and keeps it in `drawModel`. Prev, Next and unit switching work only
 * once a model has been drawn, and export reuses that model when its condition still equals
 * `cond`.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Text;
using System.Windows.Forms;
using NPlot.Windows;
using NPlot;
using System.IO;

namespace WorkdayTimeline
{
    partial class WdtReport : Form
    {
        /// <summary>
        /// The selection being shown or edited; handlers swap in the condition returned by its
        /// methods instead of changing controls directly. It stays null only when the constructor
        /// failed to read settings.
        /// </summary>
        private GraphCondition cond;
        /// <summary>
        /// The model last drawn; it is null until the first successful draw, and handlers that need
        /// plotted data do nothing until then.
        /// </summary>
        private GraphDrawModel drawModel;
        /// <summary>
        /// False while code sets control values, so the change handlers return early; its default
        /// of false also covers the control assignments in the constructor that run before `cond`
        /// exists.
        /// </summary>
        private Boolean byUser;
        private static readonly Color COLOR_DEFAULT = Color.FromKnownColor(KnownColor.Control);

        /// <summary>
        /// Created once and reused, so the dialog keeps its last file name between exports.
        /// </summary>
        private readonly SaveFileDialog saveFileDialog;
        /// <summary>
        /// Loaded once in the constructor and passed to the model, memo and record-edit forms; its
        /// category list also seeds the filter box.
        /// </summary>
        private readonly WdtSetting setting;

        /**
         * フォームの初期化時の処理
         */
        internal WdtReport()
        {
            InitializeComponent();

            this.saveFileDialog = new SaveFileDialog();
            this.saveFileDialog.Title = "保存先のファイルを選択してください";
            this.saveFileDialog.Filter = "CSVファイル（*.csv）|*.csv";
            this.saveFileDialog.RestoreDirectory = true;

            // The default range runs from midnight today to midnight tomorrow, since both hour
            // boxes start at index 0. These assignments raise `timeChanged`, but `byUser` is still
            // false, so the null `cond` is never read.
            DateTime now = DateTime.Now;
            dtpStart.Value = now;
            dtpEnd.Value = now.AddDays(1);
            cbHourStart.SelectedIndex = 0;
            cbHourEnd.SelectedIndex = 0;

            // When either settings read throws, the error is shown and the constructor returns
            // with `cond` still null, which makes the Load handler close the form.
            try
            {
                this.setting = WdtSettingManager.GetSetting(false);
                WdtSettingManager.GetSettingGraph(true);
            }
            catch (Exception e)
            {
                KfUtil.DialogUtil.HandleError("設定情報の読み込みに失敗しました。", e);
                return;
            }

            // The filter text equals the first fixed item that `UpdateUI` puts in the filter box,
            // so it is kept rather than reset. `UpdateUI` then fills every header control from
            // this condition and turns `byUser` on.
            cond = new GraphCondition(true, "(すべて)", null);
            UpdateUI();

            // メモ表示は初期状態では行わないため、Dockをやめる
            pnlGraph.ColumnCount = 1;
            // `splitMemo` stays in its field while detached, so the memo check box can add it back
            // at column 1.
            pnlGraph.Controls.Remove(splitMemo);

            graph.DateTimeToolTip = true;

            // The handler stores the window position and size when the form closes.
            this.FormClosing += WdtGraph_FormClosing;
        }

        /*
         * 　フォームLoad時の処理
         */
        private void WdtGraph_Load(object sender, EventArgs e)
        {
            // The settings could not be read (the constructor showed why): the report closes.
            if (cond == null)
            {
                // Closing here, not in the constructor, ends a form whose settings could not be
                // read, after the error dialog.
                Close();
                return;
            }

            WdtSettingGraph settingGraph = WdtSettingManager.GetSettingGraph(true);

            // 画面から見えなくなる極端な値はクリップする
            int x = Math.Max(-this.Width, settingGraph.viewPosition.X);
            // A saved X of -5000 on a 692-pixel-wide form becomes -692, which leaves the window's
            // right edge at the screen's left edge.
            int y = Math.Max(-this.Height, settingGraph.viewPosition.Y);

            // 配置するディスプレイを見失わない
            int w, h;

            Rectangle rect = Screen.GetWorkingArea(this);
            w = rect.Width;
            h = rect.Height;
            // With a 1920-pixel-wide working area and a saved X of 2500, the form moves to 1920 -
            // 692 = 1228, so its right edge touches the area's edge.
            if (w < x)
            {
                x = w - this.Width;
            }
            if (h < y)
            {
                y = h - this.Height;
            }

            this.Left = x;
            this.Top = y;
        }

        /*
         * 　フォームClosing時の処理
         */
        private void WdtGraph_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Any failure while saving is ignored, so closing the form is never blocked.
            try
            {
                WdtSettingGraph settingGraph = WdtSettingManager.GetSettingGraph(true);

                // 位置情報
                settingGraph.viewPosition = this.Location;
                settingGraph.viewSize = this.Size;

                WdtSettingManager.SaveSettingGraph(settingGraph);
            }
            catch
            {
            }
        }

        /*
         * [表示]押下時の処理
         */
        //グラフ表示
        private void btnShow_Click(object sender, EventArgs e)
        {
            // Each press builds a new model and reads the database again for the current
            // condition.
            DrawGraph(cond);
        }

        /*
         * [色を設定...]押下時の処理
         */
        private void btnColor_Click(object sender, EventArgs e)
        {
            WdtSettingGraph settingGraph = WdtSettingManager.GetSettingGraph(true);
            // The color form gets the shared graph settings and is shown without waiting;
            // `GetColor` reads those settings on every call, so new colors appear at the next
            // draw.
            Form form = new WdtGraphColor(settingGraph);
            form.Show();
        }

        /*
         * [前へ]押下時の処理
         */
        private void btnPrev_Click(object sender, EventArgs e)
        {
            // These buttons stay disabled until `DrawGraphInternal` enables them; the null check
            // keeps `cond` from moving before any data has been shown.
            if (drawModel == null)
            {
                return;
            }
            cond = cond.Prev();
            UpdateUI();
            DrawGraph(cond);
        }

        /*
         * [次へ]押下時の処理
         */
        private void btnNext_Click(object sender, EventArgs e)
        {
            if (drawModel == null)
            {
                return;
            }
            cond = cond.Next();
            UpdateUI();
            DrawGraph(cond);
        }

        /*
         * [単位切り替え]押下時の処理
         */
        private void btnChangeUnit_Click(object sender, EventArgs e)
        {
            if (drawModel == null)
            {
                return;
            }
            cond = cond.ChangeUnit();
            UpdateUI();
            DrawGraph(cond);
        }

        /*
         * チェック状態変更時の処理
         */
        private void chkNow_CheckedChanged(object sender, EventArgs e)
        {
            // The same `byUser` guard as the other header handlers skips the programmatic changes
            // that `UpdateUI` makes to this box.
            if (!byUser)
            {
                return;
            }

            {
                Boolean isNow = chkNow.Checked;
                if (isNow == cond.isNow)
                {
                    return;
                }
                if (isNow)
                {
                    cond = cond.CheckIsNow();
                }
                else
                {
                    // The date pickers and hour boxes are passed in so the new condition can be
                    // built from what they currently show.
                    cond = cond.UncheckIsNow(dtpStart, cbHourStart, dtpEnd, cbHourEnd);
                }
            }

            UpdateUI();
            // Before the first draw only the condition and controls change; the graph is drawn
            // later by the Show button.
            if (drawModel != null)
            {
                DrawGraph(cond);
            }
        }

        /*
         * コンボボックス選択時の処理
         */
        //単位変更
        private void cbUnit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!byUser)
            {
                return;
            }

            {
                // Index 0 is the one-hour item and index 1 the one-minute item in the unit box's
                // list.
                Boolean isHour = cbUnit.SelectedIndex == 0;
                if (isHour == cond.isHour)
                {
                    return;
                }
                cond = cond.ChangeUnit(isHour);
            }

            UpdateUI();
            if (drawModel != null)
            {
                DrawGraph(cond);
            }
        }
        //フィルター
        private void cbFilter_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!byUser)
            {
                return;
            }

            {
                // Re-selecting the current filter returns without replacing the condition or
                // redrawing.
                string filter = (String)cbFilter.SelectedItem;
                if (filter == cond.filter)
                {
                    return;
                }
                cond = cond.ChangeFilter(filter);
            }

            UpdateUI();
            if (drawModel != null)
            {
                DrawGraph(cond);
            }
        }

        //日時関連のコンボボックスの値の場合
        void timeChanged(object sender, EventArgs e)
        {
            if (!byUser)
            {
                return;
            }

            // The pickers are disabled in this mode, so any value change they still report is
            // ignored.
            if (chkNow.Checked)
            {
                return;
            }

            DateTime start = dtpStart.Value;
            // The picker supplies only the day; the hour box index becomes the hour, so index 9
            // gives that day at 09:00:00.
            DateTime timeStart = new DateTime(start.Year, start.Month, start.Day,
                    cbHourStart.SelectedIndex, 0, 0);
            DateTime end = dtpEnd.Value;
            DateTime timeEnd = new DateTime(end.Year, end.Month, end.Day,
                    cbHourEnd.SelectedIndex, 0, 0);

            // The previous condition is passed along with the new range. No redraw happens here:
            // the new range is used at the next Show press or export.
            cond = new GraphCondition(timeStart, timeEnd, cond.isHour, cond.filter, cond);
        }

        /**
         * [エクスポート...]押下時のCSV出力処理
         */
        private void btnExport_Click(object sender, EventArgs e)
        {
            //対象が選択範囲と異なる場合
            GraphDrawModel drawModel;
            // A model whose condition equals the current one is reused without a new database
            // read. Otherwise a model is built and read, and a failed read stops the export before
            // anything is drawn or written.
            if (this.drawModel != null && this.drawModel.cond.Equals(cond))
            {
                // 選択範囲が変更されていない場合は、一度読み込んだデータを使用する
                drawModel = this.drawModel;
            }
            else
            {
                // 選択範囲が変更された場合は、新しくデータを作成し直す
                drawModel = new GraphDrawModel(cond, setting);
                // CSVに出力するデータを読み込む
                bool isOk = drawModel.SelectDb();
                if (!isOk)
                {
                    return;
                }
            }

            //図を描く
            DrawGraph(drawModel);

            //CSVファイルの出力
            try
            {
                // `DrawGraph` above has already replaced `this.drawModel` with the exported model;
                // only the file step's errors are reported here.
                ExportInternal(drawModel);
            }
            catch (Exception ex)
            {
                KfUtil.DialogUtil.HandleFailure("エクスポートに失敗しました。", ex);
            }
        }

        /**
         * グラフ描画時にメモ件数を表示する処理
         */
        private void graph_Paint(Object sender, PaintEventArgs e)
        {
            if (drawModel == null)
            {
                return;
            }

            // メモ数表示
            string str = "メモ：" + drawModel.memoList.Count + "件";
            // The font and brush are created on every paint and disposed after drawing.
            Font drawFont = new Font("Arial", 12);
            SolidBrush drawBrush = new SolidBrush(Color.Black);
            Size size = graph.Size;
            // The count text is drawn 100 px from the right and 40 px from the bottom of the graph
            // control, over the plot.
            PointF point = new PointF(size.Width - 100, size.Height - 40);
            e.Graphics.DrawString(str, drawFont, drawBrush, point);
            drawFont.Dispose();
            drawBrush.Dispose();
        }

        /*
         * グラフ上でのダブルクリック時の処理
         */
        //ダブルクリック
        private void graph_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (drawModel == null)
            {
                return;
            }
            // The plot area is read from the graph's cached bounding box, so it matches the last
            // layout the graph drew.
            Rectangle rect = graph.Inner.PlotAreaBoundingBoxCache;

            // プロットエリア外は無視
            if (e.X < rect.Left || rect.Right <= e.X ||
                    e.Y < rect.Top || rect.Bottom <= e.Y)
            {
                return;
            }

            // 横軸の時刻値をつくる
            long timeF = drawModel.cond.timeStart.Ticks;
            long timeT = drawModel.cond.timeEnd.Ticks;
            long gap = drawModel.cond.interval;
            // Subtracting one interval maps the right edge to `timeEnd` minus one interval. For a
            // 0:00–24:00 hourly range and a 501-pixel-wide area, a click 250 px in gives 23 h ×
            // 250 / 500 = 11:30. Rate runs 100 at the top to 0 at the bottom: 150 px down in a
            // 301-pixel area gives 100 - 100 × 150 / 300 = 50.
            long time = (timeT - timeF - gap) * (e.X - rect.X) / (rect.Width - 1) + timeF;

            // 縦軸の作業率値をつくる
            int rate = 100 - 100 * (e.Y - rect.Y) / (rect.Height - 1);

            // ユーザーポップアップ表示
            MemoCreate mf = new MemoCreate(setting, new DateTime(time), rate);
            // The memo form is shown modeless; its close handler redraws only when a memo was
            // added inside the drawn range.
            mf.FormClosed += memoCreate_FormClosed;
            mf.Show();
        }

        /*
         * 「記録の修正」ボタン押下時処理
         */
        private void btnUpdate_Click(object sender, EventArgs e)
        {
            // The record-edit form gets the current condition's range; it is shown modeless and
            // the graph is redrawn when it closes with OK.
            ViewUpdate form = new ViewUpdate(setting, cond.timeStart, cond.timeEnd);
            form.FormClosed += viewUpdate_FormClosed;
            form.Show();
        }

        private void viewUpdate_FormClosed(object sender, FormClosedEventArgs e)
        {
            ViewUpdate form = (ViewUpdate)sender;
            // Without a drawn model there is nothing to refresh, so an accepted edit waits for the
            // next Show.
            if (!form.IsOk() || drawModel == null)
            {
                return;
            }
            DrawGraph(cond);
        }

        /*
         * 「メモの表示」チェック状態変更時処理
         */
        private void chkMemo_CheckedChanged(object sender, EventArgs e)
        {
            // メモ表示チェック状態
            if (chkMemo.Checked)
            {
                // The column count goes back to two before the memo pane is re-added at column 1.
                // `DrawMemo` adds nothing when no model has been drawn yet.
                pnlGraph.ColumnCount = 2;
                pnlGraph.Controls.Add(splitMemo, 1, 0);
                DrawMemo(drawModel);
            }
            else
            {
                pnlGraph.ColumnCount = 1;
                pnlGraph.Controls.Remove(splitMemo);
                // Hiding the pane also takes the memo markers off the graph, not just the list.
                RemoveMemoPlot();
            }
        }

        /*
         * メモ一覧の選択変更時の処理
         */
        private void listMemo_SelectedIndexChanged(object sender, EventArgs e)
        {
            MemoData memo = (MemoData)listMemo.SelectedItem;
            if (memo == null)
            {
                return;
            }
            string path = memo.memo.appPath;
            string work = memo.memo.workName;
            // An empty path gives no icon, but the name lookup below still runs with the empty
            // path.
            if (path != "")
            {
                lblAppIcon.Image = KfUtil.WinAppUtil.GetAppIcon16(path);
            }
            else
            {
                lblAppIcon.Image = null;
            }
            {
                // A work name, when present, is appended in parentheses to the application name.
                string name = KfUtil.WinAppUtil.GetAppName(path);
                if (work != "")
                {
                    name = name + " (" + work + ")";
                }
                lblAppName.Text = name;
            }

            // Turning `byUser` off keeps the text change below from being recorded as an edit. The
            // box shows the stored memo text, not any pending `memo.text`.
            byUser = false;
            txtMemo.Text = memo.memo.memo;
            byUser = true;

            txtMemo.ReadOnly = false;
            btnMemoDelete.Enabled = true;
            // A memo with a pending edit from an earlier selection keeps the update button
            // enabled.
            btnMemoUpdate.Enabled = memo.text != null;
        }

        /*
         * メモの編集
         */
        private void txtMemo_TextChanged(object sender, EventArgs e)
        {
            if (!byUser)
            {
                return;
            }
            MemoData memo = (MemoData)listMemo.SelectedItem;
            if (memo == null)
            {
                return;
            }
            // The edit is held on the selected `MemoData` until the update button saves it.
            memo.text = txtMemo.Text;
            btnMemoUpdate.Enabled = true;
        }

        /*
         * 更新ボタン
         */
        private void btnMemoUpdate_Click(object sender, EventArgs e)
        {
            MemoData memo = (MemoData)listMemo.SelectedItem;
            if (memo == null || drawModel == null)
            {
                return;
            }
            // The button turns off only when the model reports the update succeeded. The graph is
            // not redrawn, because the marker positions do not depend on the text.
            bool isOk = drawModel.UpdateMemo(memo, txtMemo.Text);
            if (isOk)
            {
                btnMemoUpdate.Enabled = false;
            }
        }

        /*
         * 削除ボタン
         */
        private void btnMemoDelete_Click(object sender, EventArgs e)
        {
            MemoData memo = (MemoData)listMemo.SelectedItem;
            if (memo == null || drawModel == null)
            {
                return;
            }

            if (MessageBox.Show("メモを削除しますか？", "確認",
                    MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // After a delete, the old marker plot is removed and `DrawMemo` rebuilds the list and
            // markers from the model's memo list.
            bool isOk = drawModel.DeleteMemo(memo);
            if (isOk)
            {
                RemoveMemoPlot();
                DrawMemo(drawModel);
                pnlGraph.Refresh();
            }
        }

        private void memoCreate_FormClosed(object sender, FormClosedEventArgs e)
        {
            MemoCreate form = (MemoCreate)sender;
            if (!form.IsOk() || drawModel == null)
            {
                return;
            }
            //追加されたメモ時刻を取得し、対象の時間内であるならば再描画を行う
            DateTime time = form.Time;
            // The range is half-open: a memo exactly at `timeEnd` falls outside and causes no
            // redraw.
            if (cond.timeStart <= time && time < cond.timeEnd)
            {
                DrawGraph(cond);
            }
        }

        /*
         * 他のメソッドから呼び出される基礎的なメソッド
         */
        //CSVのファイルの出力を行うメソッド
        private void ExportInternal(GraphDrawModel drawModel)
        {
            //作業時間データをcsvを作る
            //CSVの場合、「***,***,***」のようになる
            StringBuilder sbFileData = new StringBuilder();

            // 先頭セルは結合しなくてよいとのことなので、コンマのみ付与する
            sbFileData.Append(",");

            //時間データ
            foreach (DateTime dTime in drawModel.timeList)
            {
                // Hour buckets are written as `yyyy/MM/dd HH` and minute buckets as `yyyy/MM/dd
                // HH:mm`.
                string time;
                // The form's `cond` matches `drawModel.cond` here, because the export either
                // reuses a model whose condition equals it or builds one from it.
                if (cond.isHour)
                {
                    time = dTime.ToString("yyyy/MM/dd HH");
                }
                else
                {
                    time = dTime.ToString("yyyy/MM/dd HH:mm");
                }
                // 上と同じ理由でセパレータは最後に付与する
                sbFileData.Append(time);
                // The header row ends with a trailing comma, while work rows do not. With two
                // hourly times the header is `,T1,T2,` and a work row is `name,v1,v2`.
                sbFileData.Append(",");
            }

            //作業名ごとの時間データ
            foreach (WorkData workData in drawModel.GetWorkDataList())
            {
                //改行して
                sbFileData.Append("\r\n");
                //作業名を出力して
                sbFileData.Append(MakeCsvStr(workData.GetName()));
                //時間データの文字列
                List<float> dTimeList = workData.GetTimeListAsSecondF();
                // There is one value per bucket, in seconds, in the same order as the time
                // columns.
                foreach (float dTime in dTimeList)
                {
                    // 1つ目は作業名の次に出力するので
                    sbFileData.Append(",");
                    sbFileData.Append("" + dTime);
                }
            }

            //csvファイル用のエンコーディングを取得する
            System.Text.Encoding enc = System.Text.Encoding.GetEncoding("Shift_JIS");

            //csvファイルのファイル名を指定し、ファイルに保存する
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The whole CSV text is built before the dialog opens; cancelling it discards the
                // text and writes nothing.
                string fileName = saveFileDialog.FileName;
                //csvファイルの生成
                using (StreamWriter writer = new System.IO.StreamWriter(
                        fileName, false, enc))
                {
                    // The file is opened with append set to false, so an existing file is
                    // overwritten in Shift_JIS.
                    writer.Write(sbFileData.ToString());
                }
            }
        }

        //グラフを描く機能
        private void DrawGraph(GraphCondition cond)
        {
            //モデルの生成
            GraphDrawModel drawModel = new GraphDrawModel(cond, setting);

            // グラフ描画用のデータを読み込む
            bool isOk = drawModel.SelectDb();
            // On a failed read, the graph and `drawModel` keep showing the previous result.
            if (!isOk)
            {
                return;
            }

            DrawGraph(drawModel);
        }

        //drawModelに基づいた図を描く
        private void DrawGraph(GraphDrawModel drawModel)
        {
            try
            {
                // Any exception while plotting is reported in a dialog instead of reaching the
                // event handler.
                DrawGraphInternal(drawModel);
            }
            catch (Exception e)
            {
                KfUtil.DialogUtil.HandleFailure("グラフ描画に失敗しました。", e);
            }
        }

        //drawModelに基づいた図を描く内部メソッド
        private void DrawGraphInternal(GraphDrawModel drawModel)
        {
            // グラフをクリア
            graph.Clear();

            // The legend sits above the plot at the right, outside its vertical edge.
            Legend legend = new Legend();
            legend.Font = new Font(legend.Font.FontFamily, 10);
            legend.AttachTo(NPlot.PlotSurface2D.XAxisPosition.Top, NPlot.PlotSurface2D.YAxisPosition.Right);
            legend.VerticalEdgePlacement = Legend.Placement.Outside;
            legend.HorizontalEdgePlacement = Legend.Placement.Inside;
            legend.BorderStyle = LegendBase.BorderType.Line;
            graph.Legend = legend;

            GraphCondition cond = drawModel.cond;

            //集計されたデータを使用して、グラフの元となる情報を作る
            foreach (WorkData workData in drawModel.GetWorkDataList())
            {
                LinePlot linePlot = new LinePlot();
                linePlot.DataSource = workData.GetTimeListAsSecond();
                // Line colors come from the work number through `GetColor`, the same mapping the
                // work grid uses for its text.
                linePlot.Pen.Color = GetColor(workData.workNumber);
                linePlot.Pen.Width = 1;
                linePlot.Pen.EndCap = System.Drawing.Drawing2D.LineCap.RoundAnchor;
                linePlot.AbscissaData = drawModel.timeList;
                linePlot.Label = workData.GetName() + " " + Util.MakeTimeString(
                        workData.total);

                graph.Add(linePlot);
            }

            {
                // With no works, no new X axis is set and the Y axis is not configured, but the
                // model is still stored and the buttons are enabled.
                if (drawModel.GetWorkDataListSize() != 0)
                {
                    Axis newXAxis = new DateTimeAxis(
                            drawModel.GetFirstTime(),
                            drawModel.GetLastTime());
                    graph.XAxis1 = newXAxis;
                    Axis axis = graph.YAxis1;
                    axis.WorldMin = 0;
                    // The Y axis is the number of seconds a bucket can hold: 3600 for an hour, 60
                    // for a minute.
                    axis.WorldMax = cond.isHour ? 3600 : 60;
                    axis.Label = "時間（秒）";
                }
                // The model is stored before the app grid and memos are filled, because their
                // handlers and `DrawMemo` read `drawModel`.
                this.drawModel = drawModel;
                btnPrev.Enabled = true;
                btnNext.Enabled = true;
                btnChangeUnit.Enabled = true;

                // アプリケーション割合
                DrawApp(drawModel);

                //メモ出力
                DrawMemo(drawModel);

                //ビューを再描画
                pnlGraph.Refresh();
            }
        }


        /// <summary>
        /// Fills the application grid from the model. Each row carries a hidden path, used as the
        /// lookup key when a row is selected, and a hidden numeric total used for sorting.
        /// </summary>
        private void DrawApp(GraphDrawModel drawModel)
        {
            dgvApp1.SuspendLayout();

            dgvApp1.Rows.Clear();
            List<AppData> appDataList = drawModel.GetAppDataList();
            foreach (AppData appData in appDataList)
            {
                dgvApp1.Rows.Add(new Object[]{
                    appData.GetAppIcon(),
                    appData.GetName(),
                    appData.appPath,
                    Util.MakeTimeString(appData.total),
                    appData.total
                });
            }

            // 時間が大きい順に、かつそれを保持する
            this.IsDescColAppTime = true;
            // Sorting by the hidden numeric column orders times by value instead of by their text.
            // The direction flag is reset so the next header click switches to ascending.
            dgvApp1.Sort(this.ColAppTimeLong, ListSortDirection.Descending);

            // 選択セルを解除
            dgvApp1.ClearSelection();

            // The work grid is emptied after the selection is cleared, so it starts empty whatever
            // selection events the new rows raised.
            dgvApp2.Rows.Clear();

            dgvApp1.ResumeLayout();
        }


        /**
         * チャートからメモを削除する
         */
        private void RemoveMemoPlot()
        {
            // This relies on `DrawMemo` adding the marker plot last, after every line plot;
            // anything else at the end is left in place.
            ArrayList drawables = graph.Drawables;
            if (drawables.Count == 0)
            {
                return;
            }
            // Only the last drawable is checked, so a single call removes at most one marker plot.
            object drawable = drawables[drawables.Count - 1];
            if (!(drawable is PointPlot))
            {
                return;
            }
            PointPlot plot = (PointPlot)drawable;
            // メモは常にLineの上にあるはずだが一応確認する
            graph.Remove(plot, false);
        }

        // メモ表示の部分を再描画するときの処理
        private void DrawMemo(GraphDrawModel drawModel)
        {
            // With the pane hidden, neither markers nor the list are touched.
            if (drawModel == null || !chkMemo.Checked)
            {
                return;
            }
            // The list and editor are cleared even when there are no memos, so an earlier
            // selection is not left on screen.
            ResetMemoUi();
            if (drawModel.memoList.Count == 0)
            {
                return;
            }

            List<DateTime> timeList = new List<DateTime>();
            List<int> valueList = new List<int>();
            foreach (MemoData memoData in drawModel.memoList)
            {
                timeList.Add(memoData.time);

                string workName = memoData.memo.workName;
                string workCategory = memoData.memo.workCategory;
                int value;
                // A position of -1 asks the model for the value at the memo's time. Any other
                // position is treated as a percentage of the bucket length in seconds: position 50
                // on hourly data gives 3600 × 50 / 100 = 1800, and 25 on minute data gives 15.
                if (memoData.memo.position == -1)
                {
                    // 点がつく場所を調べる
                    value = drawModel.GetValue(workName, workCategory, memoData.time);
                }
                else
                {
                    // つくべき場所がわかっているのでそれを使う。
                    value = (int)(cond.interval / TimeSpan.TicksPerSecond) * memoData.memo.position / 100;
                }
                valueList.Add(value);

                // メモ一覧欄に追加する
                listMemo.Items.Add(memoData);
            }


            // Memo markers are kept out of the legend; the times and values lists are parallel,
            // one entry per memo.
            PointPlot pointPlot = new PointPlot();
            pointPlot.ShowInLegend = false;
            pointPlot.Marker.Size = 15;
            pointPlot.Marker.Color = Color.LightGreen;
            pointPlot.Marker.Filled = true;
            pointPlot.Marker.Pen = new Pen(Color.Black, 2);
            pointPlot.DataSource = valueList;
            pointPlot.AbscissaData = timeList;

            graph.Add(pointPlot);
        }

        /*
         * UIの更新を行う
         */
        private void UpdateUI()
        {
            // Every control assignment below runs with `byUser` false, so none of the header
            // handlers replace `cond` or redraw.
            byUser = false;

            // In now mode the stored range is not copied into the pickers, which keep their last
            // values and are disabled below.
            if (!cond.isNow)
            {
                dtpStart.Value = cond.timeStart;
                dtpEnd.Value = cond.timeEnd;
                cbHourStart.SelectedIndex = cond.timeStart.Hour;
                cbHourEnd.SelectedIndex = cond.timeEnd.Hour;
            }

            chkNow.Checked = cond.isNow;
            dtpStart.Enabled = !cond.isNow;
            dtpEnd.Enabled = !cond.isNow;
            cbHourStart.Enabled = !cond.isNow;
            cbHourEnd.Enabled = !cond.isNow;

            // The unit box index follows the same order as in its handler: 0 for hour, 1 for
            // minute.
            cbUnit.SelectedIndex = cond.isHour ? 0 : 1;

            // 1時間単位と1分単位によって[本日]の表示変更
            if (cond.isHour)
            {
                chkNow.Text = "本日";
            }
            else
            {
                chkNow.Text = "本時";
            }

            //フィルタの変更
            cbFilter.Items.Clear();
            // The list is rebuilt on every call in this order: the two fixed items, the non-empty
            // setting categories, the recorded categories in sorted order, and a final fixed item.
            cbFilter.Items.Add("(すべて)");
            cbFilter.Items.Add("(カテゴリ一覧)");
            foreach (string category in setting.categoryList)
            {
                if (category != "")
                {
                    cbFilter.Items.Add(category);
                }
            }

            // 記録されているカテゴリの追加
            {
                List<string> categoryLongList;
                try
                {
                    // The recorded categories come from the database for the current range's
                    // ticks, so the list can change whenever the range does.
                    using (var wdtDb = new WdtDb(false))
                    {
                        categoryLongList = wdtDb.SelectWorkCategory(cond.timeStart.Ticks,
                                cond.timeEnd.Ticks);
                    }
                }
                catch
                {
                    // A failed database read only drops the recorded categories; the fixed and
                    // setting entries remain.
                    categoryLongList = new List<string>();
                }
                categoryLongList.Sort();
                foreach (string category in categoryLongList)
                {
                    // Empty names and names already in the list, such as setting categories, are
                    // skipped.
                    if (category != "" && !cbFilter.Items.Contains(category))
                    {
                        cbFilter.Items.Add(category);
                    }
                }
            }
            cbFilter.Items.Add("(未分類)");

            // フィルタに現在の値がない場合は、(すべて)にする
            {
                // When the previous filter is not in the new list, the condition is switched to
                // the first fixed item before it is selected.
                if (!cbFilter.Items.Contains(cond.filter))
                {
                    cond = cond.ChangeFilter("(すべて)");
                }
                cbFilter.SelectedItem = cond.filter;
            }

            byUser = true;
        }

        //メモ表示のためのUIのリセットのための文字などの初期化
        private void ResetMemoUi()
        {
            // The text box is locked and both memo buttons are disabled until a memo is selected
            // again.
            listMemo.Items.Clear();

            lblAppIcon.Image = null;
            lblAppName.Text = "";

            txtMemo.Text = "";
            txtMemo.ReadOnly = true;

            btnMemoUpdate.Enabled = false;
            btnMemoDelete.Enabled = false;
        }

        //色決めを行うメソッド
        // @param i カテゴリの番号
        private Color GetColor(int i)
        {
            {
                WdtSettingGraph settingGraph = WdtSettingManager.GetSettingGraph(true);
                List<Color> colorList = settingGraph.colorList;
                // Work number -1 gets the last color in the list, and other numbers cycle over the
                // rest. With 8 colors, -1 maps to index 7 and work 9 maps to 9 % 7 = 2.
                if (i == -1)
                {
                    return colorList[colorList.Count - 1];
                }
                //index側のCountは1で-1をする
                //value側のcountは配列の関係上-1する必要がある
                i = i % (colorList.Count - 1);
                return colorList[i];
            }
        }

        //CSVファイルに適切な書式で出力するためのメソッド
        private string MakeCsvStr(String str)
        {
            // A value is quoted when it holds a quote, comma, CR or LF, or starts or ends with a
            // space or tab; inner quotes are doubled, so `a"b,c` becomes `"a""b,c"`.
            if (str.IndexOf('"') != -1 || str.IndexOf(',') != -1
                    || str.IndexOf('\r') != -1 || str.IndexOf('\n') != -1
                    || str.StartsWith(" ") || str.StartsWith("\t")
                    || str.EndsWith(" ") || str.EndsWith("\t"))
            {
                if (str.IndexOf('"') != -1)
                {
                    str = str.Replace("\"", "\"\"");
                }
                return "\"" + str + "\"";
            }
            else
            {
                return str;
            }
        }

        /// <summary>
        /// These flags hold the current sort direction of the time columns, which have programmatic
        /// sort mode; the draw and selection code reset them to descending.
        /// </summary>
        private bool IsDescColAppTime = true;
        private bool IsDescColWorkTime = true;

        private void dgvApp1_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // ヘッダ以外は無視する
            if (e.RowIndex != -1)
            {
                // Row index -1 means a header cell was clicked.
                return;
            }
            DataGridViewColumn column = dgvApp1.Columns[e.ColumnIndex];

            // ヘッダの番号が対象外は無視する
            if (column != this.ColAppTime)
            {
                // Only the usage-time header toggles the sort, which is applied to the hidden
                // numeric column.
                return;
            }

            this.IsDescColAppTime = !this.IsDescColAppTime;
            if (this.IsDescColAppTime)
            {
                dgvApp1.Sort(this.ColAppTimeLong, ListSortDirection.Descending);
            }
            else
            {
                dgvApp1.Sort(this.ColAppTimeLong, ListSortDirection.Ascending);
            }
        }

        private void dgvApp2_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // ヘッダ以外は無視する
            if (e.RowIndex != -1)
            {
                return;
            }
            DataGridViewColumn column = dgvApp2.Columns[e.ColumnIndex];

            // A click on the work-name header is ignored, so that column is never sorted.
            if (column == this.ColAppWork)
            {
                return;
            }
            else if (column == this.ColAppWorkTime)
            {
                this.IsDescColWorkTime = !this.IsDescColWorkTime;
                if (this.IsDescColWorkTime)
                {
                    dgvApp2.Sort(this.ColAppWorkTimeLong, ListSortDirection.Descending);
                }
                else
                {
                    dgvApp2.Sort(this.ColAppWorkTimeLong, ListSortDirection.Ascending);
                }
            }
        }

        private void dgvApp1_SelectionChanged(object sender, EventArgs e)
        {
            if (drawModel == null)
            {
                return;
            }
            if (dgvApp1.SelectedRows.Count == 0)
            {
                return;
            }
            // Cell 2 is the hidden ColAppPath column, used as the key for the lookup. Mono selects
            // a new row before its values are set, and its path then reads as empty.
            string path = Convert.ToString(dgvApp1.SelectedRows[0].Cells[2].Value);
            // When no `AppData` matches the path, the work grid is only cleared.
            AppData appData = drawModel.GetAppData(path);
            dgvApp2.SuspendLayout();

            dgvApp2.Rows.Clear();
            if (appData == null)
            {
                dgvApp2.ResumeLayout();
                return;
            }
            // Works the model does not know are skipped, so the grid can list fewer works than the
            // application has.
            foreach (string work in appData.work2Time.Keys)
            {
                WorkData workData = drawModel.GetWorkData(work);
                if (workData != null)
                {
                    long time = appData.work2Time[work];
                    // 表示文字列、時刻文字列、ソート値
                    dgvApp2.Rows.Add(new Object[]{
                            workData.GetName(),
                            Util.MakeTimeString(time),
                            time
                    });
                    // 前景色
                    Color color = GetColor(workData.workNumber);
                    // The new row is the last one, because sorting runs only after all rows are
                    // added.
                    dgvApp2.Rows[dgvApp2.RowCount - 1].Cells[0].Style.ForeColor = color;
                }
            }

            // 時間が大きい順に、かつそれを保持する
            this.IsDescColWorkTime = true;
            // The direction flag is reset together with the sort, so the next header click
            // switches to ascending.
            dgvApp2.Sort(this.ColAppWorkTimeLong, ListSortDirection.Descending);

            // 選択セルを解除
            dgvApp2.ClearSelection();

            dgvApp2.ResumeLayout();
        }

    }
}
