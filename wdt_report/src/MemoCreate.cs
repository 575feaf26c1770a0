using System;
using System.Drawing;
using System.Windows.Forms;
using KfUtil;

namespace WorkdayTimeline {
/** グラフ上の時刻にメモを書く */
internal class MemoCreate : Form {
	private readonly WdtSetting setting;
	private readonly int rate;
	private readonly ComboBox cbWork = new ComboBox();
	private readonly TextBox txtMemo = new TextBox();
	private readonly Button btnOk = new Button();
	private readonly Button btnCancel = new Button();
	private bool isOk;

	// メモの時刻
	internal DateTime Time { get; private set; }

	internal MemoCreate(WdtSetting setting, DateTime time, int rate) {
		this.setting = setting;
		this.Time = time;
		this.rate = rate;

		Label lblTime = new Label();
		lblTime.Text = time.ToString("yyyy/MM/dd HH:mm");
		lblTime.Location = new Point(8, 10);
		lblTime.AutoSize = true;

		cbWork.DropDownStyle = ComboBoxStyle.DropDownList;
		cbWork.Items.Add("");
		cbWork.Items.AddRange(setting.workList.ToArray());
		cbWork.SelectedIndex = 0;
		cbWork.Location = new Point(120, 6);
		cbWork.Width = 152;

		txtMemo.Multiline = true;
		txtMemo.ScrollBars = ScrollBars.Vertical;
		txtMemo.Location = new Point(8, 34);
		txtMemo.Size = new Size(264, 100);

		btnOk.Text = "OK";
		btnOk.Location = new Point(116, 142);
		btnOk.Click += btnOk_Click;
		btnCancel.Text = "キャンセル";
		btnCancel.Location = new Point(197, 142);
		btnCancel.Click += delegate { Close(); };

		Controls.AddRange(new Control[] { lblTime, cbWork, txtMemo, btnOk, btnCancel });
		ClientSize = new Size(280, 172);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "メモの追加";
		CancelButton = btnCancel;
	}

	internal bool IsOk() {
		return isOk;
	}

	private void btnOk_Click(object sender, EventArgs e) {
		string work = (string)cbWork.SelectedItem;
		try {
			using (WdtDb wdtDb = new WdtDb(true)) {
				wdtDb.InsertMemo(Time.Ticks, work, setting.GetWorkCategory(work), rate, "", txtMemo.Text);
			}
		} catch (Exception ex) {
			DialogUtil.HandleFailure("メモを保存できませんでした。", ex);
			return;
		}
		isOk = true;
		Close();
	}
}
}
