using System;
using System.Drawing;
using System.Windows.Forms;
using KfUtil;

namespace WorkdayTimeline {
/** 線の色の設定 */
internal class WdtGraphColor : Form {
	private readonly WdtSettingGraph setting;
	private readonly FlowLayoutPanel pnlColor = new FlowLayoutPanel();
	private readonly Button btnOk = new Button();
	private readonly Button btnCancel = new Button();

	internal WdtGraphColor(WdtSettingGraph setting) {
		this.setting = setting;

		pnlColor.Dock = DockStyle.Fill;
		pnlColor.Padding = new Padding(6);
		for (int i = 0; i < setting.colorList.Count; i++) {
			Button btnColor = new Button();
			// 最後の色は作業なしの線に使う
			btnColor.Text = (i == setting.colorList.Count - 1) ? "なし" : (i + 1).ToString();
			btnColor.Size = new Size(44, 28);
			btnColor.BackColor = setting.colorList[i];
			btnColor.Click += btnColor_Click;
			pnlColor.Controls.Add(btnColor);
		}

		FlowLayoutPanel pnlFooter = new FlowLayoutPanel();
		pnlFooter.Dock = DockStyle.Bottom;
		pnlFooter.FlowDirection = FlowDirection.RightToLeft;
		pnlFooter.Height = 32;
		btnCancel.Text = "キャンセル";
		btnCancel.Click += delegate { Close(); };
		btnOk.Text = "OK";
		btnOk.Click += btnOk_Click;
		// With right-to-left flow, Cancel sits at the far right and OK sits to its left.
		pnlFooter.Controls.Add(btnCancel);
		pnlFooter.Controls.Add(btnOk);

		// pnlColor is added first so it is docked last and fills only the space above the footer.
		Controls.Add(pnlColor);
		Controls.Add(pnlFooter);
		ClientSize = new Size(272, 200);
		FormBorderStyle = FormBorderStyle.FixedDialog;
		MaximizeBox = false;
		MinimizeBox = false;
		StartPosition = FormStartPosition.CenterScreen;
		Text = "色の設定";
		AcceptButton = btnOk;
		CancelButton = btnCancel;
	}

	/// <summary>
	/// The chosen color only changes the button; colorList is written on OK.
	/// </summary>
	private void btnColor_Click(object sender, EventArgs e) {
		Button btnColor = (Button)sender;
		using (ColorDialog dialog = new ColorDialog()) {
			dialog.Color = btnColor.BackColor;
			if (dialog.ShowDialog(this) == DialogResult.OK) {
				btnColor.BackColor = dialog.Color;
			}
		}
	}

	private void btnOk_Click(object sender, EventArgs e) {
		for (int i = 0; i < setting.colorList.Count; i++) {
			// pnlColor holds only the color buttons, in colorList order, so control i belongs to
			// color i.
			setting.colorList[i] = pnlColor.Controls[i].BackColor;
		}
		try {
			// If saving fails, the dialog stays open so the user can retry or cancel.
			WdtSettingManager.SaveSettingGraph(setting);
		} catch (Exception ex) {
			DialogUtil.HandleFailure("色の設定を保存できませんでした。", ex);
			return;
		}
		Close();
	}
}
}
