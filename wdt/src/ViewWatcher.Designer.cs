using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WorkdayTimeline
{
    internal partial class ViewWatcher
    {

        private IContainer components;
        private ComboBox cbWork;
        private Panel pnlMain;
        private NotifyIcon trayIcon;
        private Timer timerToBack;
        private ToolTip tipMain;
        private Panel pnlResize;
        private Button btnSetting;
        private Button btnMemo;
        private Label lblPin;
        private Label lblFold;
        private Label lblFixCategory;
        private Label lblFixWork;
        private Label lblExit;

        //メモ:以下のプロシージャはWindows フォーム デザイナで必要です
        //Windows フォーム デザイナを使用して変更できます。
        //コード エディタを使って変更しないでください。
        private void InitializeComponent()
        {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof (ViewWatcher));
            cbWork = new ComboBox();
            pnlMain = new Panel();
            lblExit = new Label();
            lblFixCategory = new Label();
            lblFixWork = new Label();
            lblPin = new Label();
            lblFold = new Label();
            btnMemo = new Button();
            btnSetting = new Button();
            pnlResize = new Panel();
            trayIcon = new NotifyIcon(components);
            timerToBack = new Timer(components);
            tipMain = new ToolTip(components);
            pnlMain.SuspendLayout();
            SuspendLayout();
            // 
            // cbWork
            // 
            cbWork.Cursor = Cursors.Default;
            cbWork.DropDownStyle = ComboBoxStyle.DropDownList;
            cbWork.Font = new Font("MS UI Gothic", 15.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte) (128)));
            cbWork.FormattingEnabled = true;
            cbWork.Location = new Point(5, 18);
            cbWork.Margin = new Padding(2);
            cbWork.MaxDropDownItems = 50;
            cbWork.Name = "cbWork";
            cbWork.Size = new Size(132, 29);
            cbWork.TabIndex = 1;
            cbWork.SelectedIndexChanged += cbWork_SelectedIndexChanged;
            // 
            // pnlMain
            // 
            pnlMain.BackColor = Color.Transparent;
            pnlMain.BorderStyle = BorderStyle.FixedSingle;
            pnlMain.Controls.Add(lblExit);
            pnlMain.Controls.Add(lblFixCategory);
            pnlMain.Controls.Add(lblFixWork);
            pnlMain.Controls.Add(lblPin);
            pnlMain.Controls.Add(lblFold);
            pnlMain.Controls.Add(btnMemo);
            pnlMain.Controls.Add(btnSetting);
            pnlMain.Controls.Add(pnlResize);
            pnlMain.Controls.Add(cbWork);
            pnlMain.Dock = DockStyle.Fill;
            pnlMain.Location = new Point(0, 0);
            pnlMain.Margin = new Padding(0);
            pnlMain.Name = "pnlMain";
            pnlMain.Size = new Size(141, 79);
            pnlMain.TabIndex = 2;
            tipMain.SetToolTip(pnlMain, "右クリックで背面へ");
            // 
            // lblExit
            // 
            lblExit.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            lblExit.BackColor = Color.Transparent;
            lblExit.Cursor = Cursors.Default;
            lblExit.ForeColor = SystemColors.ControlText;
            lblExit.Image = (Image) resources.GetObject("lblExit.Image");
            lblExit.Location = new Point(123, 0);
            lblExit.Margin = new Padding(0);
            lblExit.Name = "lblExit";
            lblExit.Size = new Size(16, 16);
            lblExit.TabIndex = 9;
            tipMain.SetToolTip(lblExit, "終了");
            lblExit.Click += lblExit_Click;
            // 
            // lblFixCategory
            // 
            lblFixCategory.BackColor = Color.Transparent;
            lblFixCategory.Cursor = Cursors.Default;
            lblFixCategory.Image = (Image) resources.GetObject("lblFixCategory.Image");
            lblFixCategory.Location = new Point(16, 0);
            lblFixCategory.Margin = new Padding(0);
            lblFixCategory.Name = "lblFixCategory";
            lblFixCategory.Size = new Size(16, 16);
            lblFixCategory.TabIndex = 8;
            tipMain.SetToolTip(lblFixCategory, "作業カテゴリを固定");
            lblFixCategory.Click += lblFixCategory_Click;
            // 
            // lblFixWork
            // 
            lblFixWork.BackColor = Color.Transparent;
            lblFixWork.Cursor = Cursors.Default;
            lblFixWork.Image = (Image) resources.GetObject("lblFixWork.Image");
            lblFixWork.Location = new Point(1, 0);
            lblFixWork.Margin = new Padding(0);
            lblFixWork.Name = "lblFixWork";
            lblFixWork.Size = new Size(16, 16);
            lblFixWork.TabIndex = 7;
            tipMain.SetToolTip(lblFixWork, "作業を固定");
            lblFixWork.Click += lblFixWork_Click;
            // 
            // lblPin
            // 
            lblPin.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            lblPin.BackColor = Color.Transparent;
            lblPin.Cursor = Cursors.Default;
            lblPin.ForeColor = SystemColors.ControlText;
            lblPin.Image = (Image) resources.GetObject("lblPin.Image");
            lblPin.Location = new Point(105, 0);
            lblPin.Margin = new Padding(0);
            lblPin.Name = "lblPin";
            lblPin.Size = new Size(16, 16);
            lblPin.TabIndex = 6;
            tipMain.SetToolTip(lblPin, "最前面に固定");
            lblPin.Click += lblPin_Click;
            // 
            // lblFold
            // 
            lblFold.Anchor = ((AnchorStyles) ((AnchorStyles.Top | AnchorStyles.Right)));
            lblFold.BackColor = Color.Transparent;
            lblFold.Cursor = Cursors.Default;
            lblFold.Image = (Image) resources.GetObject("lblFold.Image");
            lblFold.Location = new Point(91, 0);
            lblFold.Margin = new Padding(0);
            lblFold.Name = "lblFold";
            lblFold.Size = new Size(16, 16);
            lblFold.TabIndex = 5;
            tipMain.SetToolTip(lblFold, "折りたたみ");
            lblFold.Click += lblFold_Click;
            // 
            // btnMemo
            // 
            btnMemo.AutoSize = true;
            btnMemo.Cursor = Cursors.Default;
            btnMemo.Image = (Image) resources.GetObject("btnMemo.Image");
            btnMemo.Location = new Point(66, 51);
            btnMemo.Margin = new Padding(2);
            btnMemo.Name = "btnMemo";
            btnMemo.Size = new Size(54, 22);
            btnMemo.TabIndex = 4;
            btnMemo.Text = "メモ...";
            btnMemo.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnMemo.UseVisualStyleBackColor = true;
            btnMemo.Click += btnMemo_Click;
            // 
            // btnSetting
            // 
            btnSetting.AutoSize = true;
            btnSetting.Cursor = Cursors.Default;
            btnSetting.Image = (Image) resources.GetObject("btnSetting.Image");
            btnSetting.Location = new Point(3, 51);
            btnSetting.Margin = new Padding(2);
            btnSetting.Name = "btnSetting";
            btnSetting.Size = new Size(61, 22);
            btnSetting.TabIndex = 3;
            btnSetting.Text = "設定...";
            btnSetting.TextImageRelation = TextImageRelation.ImageBeforeText;
            btnSetting.UseVisualStyleBackColor = true;
            btnSetting.Click += btnSetting_Click;
            // 
            // pnlResize
            // 
            pnlResize.BackColor = Color.Transparent;
            pnlResize.BackgroundImage = (Image) resources.GetObject("pnlResize.BackgroundImage");
            pnlResize.Cursor = Cursors.SizeNWSE;
            pnlResize.Location = new Point(123, 61);
            pnlResize.Margin = new Padding(0);
            pnlResize.Name = "pnlResize";
            pnlResize.Size = new Size(16, 16);
            pnlResize.TabIndex = 2;
            // 
            // trayIcon
            // 
            trayIcon.Icon = (Icon) resources.GetObject("trayIcon.Icon");
            trayIcon.Text = "Workday Timeline";
            trayIcon.Visible = true;
            trayIcon.MouseClick += trayIcon_MouseClick;
            trayIcon.MouseDoubleClick += trayIcon_MouseDoubleClick;
            // 
            // timerToBack
            // 
            timerToBack.Interval = 5000;
            timerToBack.Tick += timerToBack_Tick;
            // 
            // ViewWatcher
            // 
            AutoScaleDimensions = new SizeF(6F, 12F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.LightSteelBlue;
            ClientSize = new Size(141, 79);
            Controls.Add(pnlMain);
            Cursor = Cursors.SizeAll;
            FormBorderStyle = FormBorderStyle.None;
            Icon = (Icon) resources.GetObject("$this.Icon");
            Margin = new Padding(2);
            Name = "ViewWatcher";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            Text = "WorkdayTimeline Recorder";
            Load += ViewWatcher_Load;
            pnlMain.ResumeLayout(false);
            pnlMain.PerformLayout();
            ResumeLayout(false);
        }
    }
}
