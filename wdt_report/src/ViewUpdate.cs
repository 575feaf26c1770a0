using System;
using System.Drawing;
using System.Windows.Forms;
using KfUtil;

namespace WorkdayTimeline {
/** 記録の修正：期間を選んで、その間の作業を書き換える */
internal class ViewUpdate : Form {
	private readonly WdtSetting setting;
	private readonly DateTime start;
	private readonly DateTime end;
	private readonly DateTimePicker dtpFrom = new DateTimePicker();
	private readonly DateTimePicker dtpTo = new DateTimePicker();
	private readonly ComboBox cbHourFrom = new ComboBox();
	private readonly ComboBox cbHourTo = new ComboBox();
	private readonly ComboBox cbMinuteFrom = new ComboBox();
	private readonly ComboBox cbMinuteTo = new ComboBox();
	private readonly ComboBox cbWork = new ComboBox();
	private readonly Button btnOk = new Button();
	private readonly Button btnCancel = new Button();
	private bool isOk;

	internal ViewUpdate(WdtSetting setting, DateTime start, DateTime end) {
		this.setting = setting;
		this.start = start;
		this.end = end;

		// 期間の指定は画面の日付・時と同じく、日付と時・分のコンボボックスで行う
		AddTimeRow("開始", 8, dtpFrom, cbHourFrom, cbMinuteFrom, start);
		// The two time rows sit at y 8 and 36, and the task row follows at 64.
		AddTimeRow("終了", 36, dtpTo, cbHourTo, cbMinuteTo, end);
		int y = 64;

		Label lblWork = new Label();
		lblWork.Text = "作業";
		lblWork.Location = new Point(8, y + 4);
		lblWork.AutoSize = true;
		cbWork.DropDownStyle = ComboBoxStyle.DropDownList;
		// The empty first entry means no task, and it is the default choice.
		cbWork.Items.Add("");
		cbWork.Items.AddRange(setting.workList.ToArray());
		cbWork.SelectedIndex = 0;
		cbWork.Location = new Point(60, y);
		cbWork.Width = 212;

		btnOk.Text = "OK";
		btnOk.Location = new Point(116, y + 36);
		btnOk.Click += btnOk_Click;
		btnCancel.Text = "キャンセル";
		btnCancel.Location = new Point(197, y + 36);
		btnCancel.Click += delegate { Close(); };

		Controls.AddRange(new Control[] { lblWork, cbWork, btnOk, btnCancel });
		ClientSize = new Size(280, y + 68);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "記録の修正";
		CancelButton = btnCancel;
	}

	private void AddTimeRow(string text, int y, DateTimePicker dtp, ComboBox cbHour, ComboBox cbMinute,
			DateTime time) {
		Label label = new Label();
		label.Text = text;
		label.Location = new Point(8, y + 4);
		label.AutoSize = true;
		dtp.Format = DateTimePickerFormat.Short;
		dtp.Value = time;
		dtp.Location = new Point(60, y);
		dtp.Width = 100;
		cbHour.DropDownStyle = ComboBoxStyle.DropDownList;
		cbMinute.DropDownStyle = ComboBoxStyle.DropDownList;
		for (int i = 0; i < 60; i++) {
			if (i < 24) {
				cbHour.Items.Add(i + "時");
			}
			cbMinute.Items.Add(i.ToString("00") + "分");
		}
		// The hour and minute items are added from 0 in order, so an item's index equals its
		// value.
		cbHour.SelectedIndex = time.Hour;
		cbMinute.SelectedIndex = time.Minute;
		cbHour.Location = new Point(164, y);
		cbHour.Width = 52;
		cbMinute.Location = new Point(220, y);
		cbMinute.Width = 52;
		Controls.AddRange(new Control[] { label, dtp, cbHour, cbMinute });
	}

	private static DateTime GetTime(DateTimePicker dtp, ComboBox cbHour, ComboBox cbMinute) {
		// Only the date part of the picker is kept; the hour and minute come from the combo box
		// indexes.
		return dtp.Value.Date.AddHours(cbHour.SelectedIndex).AddMinutes(cbMinute.SelectedIndex);
	}

	internal bool IsOk() {
		return isOk;
	}

	private void btnOk_Click(object sender, EventArgs e) {
		DateTime from = GetTime(dtpFrom, cbHourFrom, cbMinuteFrom);
		DateTime to = GetTime(dtpTo, cbHourTo, cbMinuteTo);
		// Rejects empty or reversed ranges and any range outside the period this form was opened
		// for.
		if (to <= from || from < start || end < to) {
			MessageBox.Show("範囲指定が不正です。", "失敗");
			return;
		}
		string work = (string)cbWork.SelectedItem;
		try {
			using (WdtDb wdtDb = new WdtDb(true)) {
				// UpdateWork cuts the range at the last recorded time, so a range past it can
				// change nothing and still count as OK.
				wdtDb.UpdateWork(from.Ticks, to.Ticks, work, setting.GetWorkCategory(work));
			}
		} catch (Exception ex) {
			DialogUtil.HandleFailure("記録の修正に失敗しました。", ex);
			return;
		}
		// Set only after a successful write; cancel, a bad range or a failed write leave IsOk
		// false.
		isOk = true;
		Close();
	}
}
}
