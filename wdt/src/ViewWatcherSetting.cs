/*
 * A settings dialog for one tracked window. The constructor takes the window's record and a
 * settings snapshot, works out the URL and its domain, fills the read-only fields and sets which
 * boxes are enabled and ticked. On OK, CreateSetting builds a new setting from the handler's
 * current one plus the box states. SettingChanged decides whether the handler saves it, and the
 * chosen idle time goes either to the global setting or to the window through the handler. Closing
 * the exclusion-list window re-reads the settings so the ticks stay in step.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using KfUtil;

namespace WorkdayTimeline
{
	/// <summary>
	/// Settings dialog for the current window. It stores the task for the window's domain, edits
	/// the exclusion list for the app, URL and domain, and sets the idle-detection time either for
	/// this window or for everyone.
	/// </summary>
	internal class ViewWatcherSetting : Form
	{
		private IContainer components;

		private GroupBox grCurrent;

		private Label lblWork;

		private Label lblDomain;

		private Label lblApplication;

		private Label lblUnuse;

		private TableLayoutPanel pnlTable;

		private Panel pnlFooter;

		private Panel pnlMain;

		private Button btnOk;

		private Button btnCancel;

		private TextBox txtWork;

		private TextBox txtApplication;

		private TextBox txtDomain;

		private CheckBox chWindowOnly;

		private ComboBox cbUnuse;

		private Label lblAppIcon;

		private CheckBox chIgnoreApp;

		private TextBox txtUrl;

		private Label lblUrl;

		private CheckBox chIgnoreDomain;

		private CheckBox chIgnoreUrl;

		private CheckBox chDomain;

		private GroupBox grUnuse;

		private GroupBox grIgnore;

		private Button btnIgnoreList;

		/// <summary>
		/// The window's record: it supplies the task, app path, URL and own idle time, and
		/// btnOk_Click passes it to SetDeactiveTime.
		/// </summary>
		private readonly WdtModelValue model;

		private readonly Rectangle watcherRect;

		private readonly string url;

		private readonly string domain;

		private readonly WdtModelHandler handler = WdtModelHandler.GetInstance();

		/// <summary>
		/// Times in the units shown with the 秒 suffix. Index i of this array is combo item i, and
		/// the extra item after them means no detection.
		/// </summary>
		private readonly int[] TIME_DEACTIVE_LIST = new int[]
		{
			30,
			100,
			300,
			600
		};

		/// <summary>
		/// setting only seeds the initial ticks and idle time. Saving reads a fresh setting from
		/// the handler instead.
		/// </summary>
		internal ViewWatcherSetting(WdtModelValue model, WdtSetting setting, Rectangle watcherRect)
		{
			string work = model.work;
			string appPath = model.appPath;
			this.model = model;
			this.watcherRect = watcherRect;
			// A null URL becomes "" so that the host lookup and the empty checks below see a
			// string.
			this.url = ((model.url == null) ? "" : model.url);
			this.domain = UrlUtil.GetHost(this.url);
			this.InitializeComponent();
			this.txtWork.Text = work;
			this.lblAppIcon.Image = WinAppUtil.GetAppIcon16(appPath);
			this.txtApplication.Text = WinAppUtil.GetAppName(appPath);
			this.txtUrl.Text = this.url;
			this.txtDomain.Text = this.domain;
			// Each option stays disabled when its value is empty, so no empty key is offered to
			// the user.
			this.chDomain.Enabled = (this.domain != "");
			// The box is ticked only when the stored task for this domain equals the window's
			// task.
			this.chDomain.Checked = (DictionaryUtil.GetValue<string, string>(setting.domain2Work, this.domain) == work);
			this.chIgnoreApp.Enabled = (appPath != "");
			this.chIgnoreUrl.Enabled = (this.url != "");
			this.chIgnoreDomain.Enabled = (this.domain != "");
			// This must follow the Enabled assignments, because UpdateCheckbox ticks only enabled
			// boxes.
			this.UpdateCheckbox(setting);
			int timeDeactive = model.timeDeactive;
			// -1 means the window has no time of its own, so the global time is used.
			if (timeDeactive == -1)
			{
				timeDeactive = setting.timeDeactive;
			}
			// For example, a window value of -1 with a global value of 300 selects the 300秒 item.
			this.InitComboBox(this.cbUnuse, timeDeactive);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout and wires Load and the three button clicks. chWindowOnly starts
		/// ticked, so by default the idle time applies only to this window.
		/// </summary>
		private void InitializeComponent()
		{
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ViewWatcherSetting));
			this.grCurrent = new GroupBox();
			this.txtUrl = new TextBox();
			this.lblUrl = new Label();
			this.lblAppIcon = new Label();
			this.txtApplication = new TextBox();
			this.txtDomain = new TextBox();
			this.txtWork = new TextBox();
			this.lblWork = new Label();
			this.lblDomain = new Label();
			this.lblApplication = new Label();
			this.lblUnuse = new Label();
			this.pnlTable = new TableLayoutPanel();
			this.pnlFooter = new Panel();
			this.btnOk = new Button();
			this.btnCancel = new Button();
			this.pnlMain = new Panel();
			this.grIgnore = new GroupBox();
			this.btnIgnoreList = new Button();
			this.chIgnoreApp = new CheckBox();
			this.chIgnoreUrl = new CheckBox();
			this.chIgnoreDomain = new CheckBox();
			this.grUnuse = new GroupBox();
			this.chWindowOnly = new CheckBox();
			this.cbUnuse = new ComboBox();
			this.chDomain = new CheckBox();
			this.grCurrent.SuspendLayout();
			this.pnlTable.SuspendLayout();
			this.pnlFooter.SuspendLayout();
			this.pnlMain.SuspendLayout();
			this.grIgnore.SuspendLayout();
			this.grUnuse.SuspendLayout();
			base.SuspendLayout();
			this.grCurrent.Controls.Add(this.txtUrl);
			this.grCurrent.Controls.Add(this.lblUrl);
			this.grCurrent.Controls.Add(this.lblAppIcon);
			this.grCurrent.Controls.Add(this.txtApplication);
			this.grCurrent.Controls.Add(this.txtDomain);
			this.grCurrent.Controls.Add(this.txtWork);
			this.grCurrent.Controls.Add(this.lblWork);
			this.grCurrent.Controls.Add(this.lblDomain);
			this.grCurrent.Controls.Add(this.lblApplication);
			this.grCurrent.Location = new Point(12, 7);
			this.grCurrent.Margin = new Padding(2);
			this.grCurrent.Name = "grCurrent";
			this.grCurrent.Padding = new Padding(2);
			this.grCurrent.Size = new Size(302, 121);
			this.grCurrent.TabIndex = 0;
			this.grCurrent.TabStop = false;
			this.grCurrent.Text = "現在のウィンドウ";
			this.txtUrl.Location = new Point(87, 66);
			this.txtUrl.Margin = new Padding(2);
			this.txtUrl.Name = "txtUrl";
			this.txtUrl.ReadOnly = true;
			this.txtUrl.Size = new Size(198, 19);
			this.txtUrl.TabIndex = 8;
			this.txtUrl.TabStop = false;
			this.lblUrl.AutoSize = true;
			this.lblUrl.Location = new Point(15, 68);
			this.lblUrl.Margin = new Padding(2, 0, 2, 0);
			this.lblUrl.Name = "lblUrl";
			this.lblUrl.Size = new Size(27, 12);
			this.lblUrl.TabIndex = 7;
			this.lblUrl.Text = "URL";
			this.lblAppIcon.Location = new Point(87, 43);
			this.lblAppIcon.Margin = new Padding(0);
			this.lblAppIcon.Name = "lblAppIcon";
			this.lblAppIcon.Size = new Size(16, 16);
			this.lblAppIcon.TabIndex = 6;
			this.txtApplication.Location = new Point(105, 43);
			this.txtApplication.Margin = new Padding(2);
			this.txtApplication.Name = "txtApplication";
			this.txtApplication.ReadOnly = true;
			this.txtApplication.Size = new Size(180, 19);
			this.txtApplication.TabIndex = 5;
			this.txtApplication.TabStop = false;
			this.txtDomain.Location = new Point(87, 89);
			this.txtDomain.Margin = new Padding(2);
			this.txtDomain.Name = "txtDomain";
			this.txtDomain.ReadOnly = true;
			this.txtDomain.Size = new Size(198, 19);
			this.txtDomain.TabIndex = 4;
			this.txtDomain.TabStop = false;
			this.txtWork.Location = new Point(87, 20);
			this.txtWork.Margin = new Padding(2);
			this.txtWork.Name = "txtWork";
			this.txtWork.ReadOnly = true;
			this.txtWork.Size = new Size(198, 19);
			this.txtWork.TabIndex = 3;
			this.txtWork.TabStop = false;
			this.lblWork.AutoSize = true;
			this.lblWork.Location = new Point(15, 22);
			this.lblWork.Margin = new Padding(2, 0, 2, 0);
			this.lblWork.Name = "lblWork";
			this.lblWork.Size = new Size(29, 12);
			this.lblWork.TabIndex = 2;
			this.lblWork.Text = "作業";
			this.lblDomain.AutoSize = true;
			this.lblDomain.Location = new Point(15, 91);
			this.lblDomain.Margin = new Padding(2, 0, 2, 0);
			this.lblDomain.Name = "lblDomain";
			this.lblDomain.Size = new Size(40, 12);
			this.lblDomain.TabIndex = 1;
			this.lblDomain.Text = "ドメイン";
			this.lblApplication.AutoSize = true;
			this.lblApplication.Location = new Point(15, 45);
			this.lblApplication.Margin = new Padding(2, 0, 2, 0);
			this.lblApplication.Name = "lblApplication";
			this.lblApplication.Size = new Size(74, 12);
			this.lblApplication.TabIndex = 0;
			this.lblApplication.Text = "アプリケーション";
			this.lblUnuse.AutoSize = true;
			this.lblUnuse.Location = new Point(9, 26);
			this.lblUnuse.Margin = new Padding(2, 0, 2, 0);
			this.lblUnuse.Name = "lblUnuse";
			this.lblUnuse.Size = new Size(146, 12);
			this.lblUnuse.TabIndex = 4;
			this.lblUnuse.Text = "未使用を検出するまでの時間";
			this.pnlTable.ColumnCount = 1;
			this.pnlTable.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100f));
			this.pnlTable.Controls.Add(this.pnlFooter, 0, 1);
			this.pnlTable.Controls.Add(this.pnlMain, 0, 0);
			this.pnlTable.Dock = DockStyle.Fill;
			this.pnlTable.Location = new Point(0, 0);
			this.pnlTable.Margin = new Padding(2);
			this.pnlTable.Name = "pnlTable";
			this.pnlTable.RowCount = 2;
			this.pnlTable.RowStyles.Add(new RowStyle(SizeType.Percent, 100f));
			this.pnlTable.RowStyles.Add(new RowStyle(SizeType.Absolute, 32f));
			this.pnlTable.Size = new Size(335, 419);
			this.pnlTable.TabIndex = 7;
			this.pnlFooter.Controls.Add(this.btnOk);
			this.pnlFooter.Controls.Add(this.btnCancel);
			this.pnlFooter.Dock = DockStyle.Fill;
			this.pnlFooter.Location = new Point(2, 389);
			this.pnlFooter.Margin = new Padding(2);
			this.pnlFooter.Name = "pnlFooter";
			this.pnlFooter.Size = new Size(331, 28);
			this.pnlFooter.TabIndex = 1;
			this.btnOk.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.btnOk.AutoSize = true;
			this.btnOk.Location = new Point(187, 4);
			this.btnOk.Margin = new Padding(2);
			this.btnOk.Name = "btnOk";
			this.btnOk.Size = new Size(67, 22);
			this.btnOk.TabIndex = 0;
			this.btnOk.Text = "設定";
			this.btnOk.UseVisualStyleBackColor = true;
			this.btnOk.Click += new EventHandler(this.btnOk_Click);
			this.btnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Right);
			this.btnCancel.AutoSize = true;
			this.btnCancel.Location = new Point(258, 4);
			this.btnCancel.Margin = new Padding(2);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new Size(67, 22);
			this.btnCancel.TabIndex = 1;
			this.btnCancel.Text = "Cancel";
			this.btnCancel.UseVisualStyleBackColor = true;
			this.btnCancel.Click += new EventHandler(this.btnCancel_Click);
			this.pnlMain.Controls.Add(this.grIgnore);
			this.pnlMain.Controls.Add(this.grUnuse);
			this.pnlMain.Controls.Add(this.grCurrent);
			this.pnlMain.Controls.Add(this.chDomain);
			this.pnlMain.Dock = DockStyle.Fill;
			this.pnlMain.Location = new Point(2, 2);
			this.pnlMain.Margin = new Padding(2);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new Size(331, 383);
			this.pnlMain.TabIndex = 0;
			this.grIgnore.Controls.Add(this.btnIgnoreList);
			this.grIgnore.Controls.Add(this.chIgnoreApp);
			this.grIgnore.Controls.Add(this.chIgnoreUrl);
			this.grIgnore.Controls.Add(this.chIgnoreDomain);
			this.grIgnore.Location = new Point(12, 174);
			this.grIgnore.Name = "grIgnore";
			this.grIgnore.Size = new Size(302, 118);
			this.grIgnore.TabIndex = 2;
			this.grIgnore.TabStop = false;
			this.grIgnore.Text = "作業自動割り当ての除外";
			this.btnIgnoreList.AutoSize = true;
			this.btnIgnoreList.Image = (Image)resources.GetObject("btnIgnoreList.Image");
			this.btnIgnoreList.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnIgnoreList.Location = new Point(162, 89);
			this.btnIgnoreList.Name = "btnIgnoreList";
			this.btnIgnoreList.Size = new Size(116, 23);
			this.btnIgnoreList.TabIndex = 5;
			this.btnIgnoreList.Text = "除外リストの表示...";
			this.btnIgnoreList.TextAlign = ContentAlignment.MiddleRight;
			this.btnIgnoreList.UseVisualStyleBackColor = true;
			this.btnIgnoreList.Click += new EventHandler(this.btnIgnoreList_Click);
			this.chIgnoreApp.AutoSize = true;
			this.chIgnoreApp.Location = new Point(11, 23);
			this.chIgnoreApp.Margin = new Padding(2);
			this.chIgnoreApp.Name = "chIgnoreApp";
			this.chIgnoreApp.Size = new Size(220, 16);
			this.chIgnoreApp.TabIndex = 2;
			this.chIgnoreApp.Text = "このアプリケーションを除外リストに追加する";
			this.chIgnoreApp.UseVisualStyleBackColor = true;
			this.chIgnoreUrl.AutoSize = true;
			this.chIgnoreUrl.Location = new Point(11, 43);
			this.chIgnoreUrl.Margin = new Padding(2);
			this.chIgnoreUrl.Name = "chIgnoreUrl";
			this.chIgnoreUrl.Size = new Size(173, 16);
			this.chIgnoreUrl.TabIndex = 3;
			this.chIgnoreUrl.Text = "このURLを除外リストに追加する";
			this.chIgnoreUrl.UseVisualStyleBackColor = true;
			this.chIgnoreDomain.AutoSize = true;
			this.chIgnoreDomain.Location = new Point(11, 64);
			this.chIgnoreDomain.Margin = new Padding(2);
			this.chIgnoreDomain.Name = "chIgnoreDomain";
			this.chIgnoreDomain.Size = new Size(186, 16);
			this.chIgnoreDomain.TabIndex = 4;
			this.chIgnoreDomain.Text = "このドメインを除外リストに追加する";
			this.chIgnoreDomain.UseVisualStyleBackColor = true;
			this.grUnuse.Controls.Add(this.chWindowOnly);
			this.grUnuse.Controls.Add(this.cbUnuse);
			this.grUnuse.Controls.Add(this.lblUnuse);
			this.grUnuse.Location = new Point(15, 298);
			this.grUnuse.Name = "grUnuse";
			this.grUnuse.Size = new Size(299, 75);
			this.grUnuse.TabIndex = 3;
			this.grUnuse.TabStop = false;
			this.grUnuse.Text = "未使用検出時間";
			this.chWindowOnly.AutoSize = true;
			this.chWindowOnly.Checked = true;
			this.chWindowOnly.CheckState = CheckState.Checked;
			this.chWindowOnly.Location = new Point(17, 49);
			this.chWindowOnly.Margin = new Padding(2);
			this.chWindowOnly.Name = "chWindowOnly";
			this.chWindowOnly.Size = new Size(155, 16);
			this.chWindowOnly.TabIndex = 5;
			this.chWindowOnly.Text = "現在のウィンドウのみに適用";
			this.chWindowOnly.UseVisualStyleBackColor = true;
			this.cbUnuse.DropDownStyle = ComboBoxStyle.DropDownList;
			this.cbUnuse.FormattingEnabled = true;
			this.cbUnuse.Location = new Point(159, 23);
			this.cbUnuse.Margin = new Padding(2);
			this.cbUnuse.Name = "cbUnuse";
			this.cbUnuse.Size = new Size(92, 20);
			this.cbUnuse.TabIndex = 4;
			this.chDomain.AutoSize = true;
			this.chDomain.Location = new Point(23, 142);
			this.chDomain.Margin = new Padding(2);
			this.chDomain.Name = "chDomain";
			this.chDomain.Size = new Size(244, 16);
			this.chDomain.TabIndex = 1;
			this.chDomain.Text = "このドメインに対する作業の割り当てを記憶する";
			this.chDomain.UseVisualStyleBackColor = true;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(335, 419);
			base.Controls.Add(this.pnlTable);
			base.FormBorderStyle = FormBorderStyle.FixedDialog;
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.Margin = new Padding(2);
			base.Name = "ViewWatcherSetting";
			this.Text = "設定";
			base.TopMost = true;
			base.Load += new EventHandler(this.ViewWatcherSetting_Load);
			this.grCurrent.ResumeLayout(false);
			this.grCurrent.PerformLayout();
			this.pnlTable.ResumeLayout(false);
			this.pnlFooter.ResumeLayout(false);
			this.pnlFooter.PerformLayout();
			this.pnlMain.ResumeLayout(false);
			this.pnlMain.PerformLayout();
			this.grIgnore.ResumeLayout(false);
			this.grIgnore.PerformLayout();
			this.grUnuse.ResumeLayout(false);
			this.grUnuse.PerformLayout();
			base.ResumeLayout(false);
		}

		/// <summary>
		/// Centres the dialog using the size of the working area of the screen at its current
		/// location.
		/// </summary>
		private void ViewWatcherSetting_Load(object sender, EventArgs e)
		{
			// Uses the location at load time, so the dialog is centred on whichever screen that
			// point is on. For example, a working area 1920 wide at Left 0 and a form width of 335
			// give Left = 1585 / 2 = 792.
			Rectangle workingArea = Screen.GetWorkingArea(base.Location);
			int width = workingArea.Width;
			int height = workingArea.Height;
			base.Left = workingArea.Left + (width - base.Width) / 2;
			base.Top = workingArea.Top + (height - base.Height) / 2;
		}

		private void btnIgnoreList_Click(object sender, EventArgs e)
		{
			// The list window is shown non-modally, so this dialog remains usable while it is
			// open.
			ViewIgnoreList viewIgnoreList = new ViewIgnoreList();
			viewIgnoreList.FormClosed += new FormClosedEventHandler(this.viewIgnoreList_FormClosed);
			viewIgnoreList.Show();
		}

		/// <summary>
		/// Reloads the settings so the checkboxes show any changes made in the list window.
		/// </summary>
		private void viewIgnoreList_FormClosed(object sender, FormClosedEventArgs e)
		{
			WdtSetting setting = this.handler.GetSetting();
			this.UpdateCheckbox(setting);
		}

		private void btnCancel_Click(object sender, EventArgs e)
		{
			base.Close();
		}

		private void btnOk_Click(object sender, EventArgs e)
		{
			// The handler's current setting is used so that edits made in the exclusion-list
			// window are kept.
			WdtSetting setting = this.handler.GetSetting();
			WdtSetting wdtSetting = this.CreateSetting(setting);
			// Settings are saved only when something differs. If saving fails, the dialog stays
			// open and the per-window time is not applied.
			if (this.SettingChanged(wdtSetting, setting))
			{
				try
				{
					this.handler.ChangeSetting(wdtSetting);
				}
				catch (Exception failure)
				{
					DialogUtil.HandleFailure("設定を保存できませんでした。", failure);
					return;
				}
			}
			// With "window only" ticked, the time goes to this window. CreateSetting then keeps
			// the global time as it was.
			if (this.chWindowOnly.Checked)
			{
				this.handler.SetDeactiveTime(this.model, this.GetSelectedTimeDeactive());
			}
			base.Close();
		}

		private void UpdateCheckbox(WdtSetting setting)
		{
			// A disabled box is always left unticked, so CreateSetting never adds that empty value
			// to the list.
			this.chIgnoreApp.Checked = (this.chIgnoreApp.Enabled && setting.ignoreList.Contains(this.model.appPath));
			this.chIgnoreUrl.Checked = (this.chIgnoreUrl.Enabled && setting.ignoreList.Contains(this.url));
			this.chIgnoreDomain.Checked = (this.chIgnoreDomain.Enabled && setting.ignoreList.Contains(this.domain));
		}

		/// <summary>
		/// Picks the first option at or above the value. For example, 45 picks 100秒. A value of 0
		/// or above 600 picks the last option, "検出しない".
		/// </summary>
		private void InitComboBox(ComboBox comboBox, int timeDeactive)
		{
			foreach (int seconds in this.TIME_DEACTIVE_LIST)
			{
				comboBox.Items.Add(seconds + "秒");
			}
			comboBox.Items.Add("検出しない");
			// -1 marks that no option is large enough.
			int index = -1;
			for (int i = 0; i < this.TIME_DEACTIVE_LIST.Length; i++)
			{
				if (timeDeactive <= this.TIME_DEACTIVE_LIST[i])
				{
					index = i;
					break;
				}
			}
			// Without the zero check, 0 would match the first option (30秒), because 0 <= 30.
			if (index == -1 || timeDeactive == 0)
			{
				index = comboBox.Items.Count - 1;
			}
			comboBox.SelectedIndex = index;
		}

		private int GetSelectedTimeDeactive()
		{
			int selectedIndex = this.cbUnuse.SelectedIndex;
			// The last option means no detection and maps to 0, matching InitComboBox.
			if (selectedIndex == this.cbUnuse.Items.Count - 1)
			{
				return 0;
			}
			// Indexes 0 to 3 map straight to the array entries, as InitComboBox built them in the
			// same order.
			return this.TIME_DEACTIVE_LIST[selectedIndex];
		}

		private WdtSetting CreateSetting(WdtSetting setting)
		{
			// Changes go into a new object built from setting, so SettingChanged can compare it
			// with the original.
			WdtSetting wdtSetting = new WdtSetting(setting);
			string work = this.model.work;
			// The domain mapping is changed only when there is a domain. Unticking the box removes
			// the mapping.
			if (this.chDomain.Enabled)
			{
				if (this.chDomain.Checked)
				{
					wdtSetting.domain2Work[this.domain] = work;
				}
				else
				{
					wdtSetting.domain2Work.Remove(this.domain);
				}
			}
			this.AddOrRemoveIgnoreList(wdtSetting.ignoreList, this.model.appPath, this.chIgnoreApp);
			this.AddOrRemoveIgnoreList(wdtSetting.ignoreList, this.url, this.chIgnoreUrl);
			this.AddOrRemoveIgnoreList(wdtSetting.ignoreList, this.domain, this.chIgnoreDomain);
			// When the box is ticked, the global time keeps the value from setting, and
			// btnOk_Click applies the time to the window instead.
			if (!this.chWindowOnly.Checked)
			{
				wdtSetting.timeDeactive = this.GetSelectedTimeDeactive();
			}
			return wdtSetting;
		}

		private void AddOrRemoveIgnoreList(List<string> ignoreList, string value, CheckBox ch)
		{
			if (ch.Checked)
			{
				// Adding never creates a duplicate. Unticking removes the value.
				ListUtil.AddIfNotExists<string>(ignoreList, value);
				return;
			}
			ignoreList.Remove(value);
		}

		/// <summary>
		/// Compares only this domain's mapping, the exclusion list and the global time.
		/// </summary>
		private bool SettingChanged(WdtSetting newSetting, WdtSetting setting)
		{
			// A false result makes btnOk_Click skip ChangeSetting, so an unchanged dialog saves
			// nothing.
			return DictionaryUtil.GetValue<string, string>(newSetting.domain2Work, this.domain) != DictionaryUtil.GetValue<string, string>(setting.domain2Work, this.domain) || !ListUtil.Equals<string>(newSetting.ignoreList, setting.ignoreList) || newSetting.timeDeactive != setting.timeDeactive;
		}
	}
}
