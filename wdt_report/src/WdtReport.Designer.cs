namespace WorkdayTimeline
{
    partial class WdtReport
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.Panel pnlHeader;
        private System.Windows.Forms.Label lblDuration;
        private System.Windows.Forms.ComboBox cbHourStart;
        private System.Windows.Forms.Button btnShow;
        private System.Windows.Forms.DateTimePicker dtpEnd;
        private System.Windows.Forms.ComboBox cbHourEnd;
        private System.Windows.Forms.DateTimePicker dtpStart;
        private NPlot.Windows.PlotSurface2D graph;
        private System.Windows.Forms.TableLayoutPanel pnlTable;
        private System.Windows.Forms.Panel pnlOption;
        private System.Windows.Forms.ComboBox cbUnit;
        private System.Windows.Forms.Button btnColor;
        private System.Windows.Forms.Label lblUnit;
        private System.Windows.Forms.Button btnExport;
        private System.Windows.Forms.ComboBox cbFilter;
        private System.Windows.Forms.Label lblFilter;
        private System.Windows.Forms.Label lblRange;
        private System.Windows.Forms.Button btnPrev;
        private System.Windows.Forms.Button btnChangeUnit;
        private System.Windows.Forms.Button btnNext;
        private System.Windows.Forms.TableLayoutPanel pnlGraph;
        private System.Windows.Forms.SplitContainer splitMemo;
        private System.Windows.Forms.CheckBox chkMemo;
        private System.Windows.Forms.ListBox listMemo;
        private System.Windows.Forms.TableLayoutPanel pnlMemoTable;
        private System.Windows.Forms.TextBox txtMemo;
        private System.Windows.Forms.Panel pnlMemoApp;
        private System.Windows.Forms.Label lblAppIcon;
        private System.Windows.Forms.Label lblAppName;
        private System.Windows.Forms.Panel pnlMemoFooter;
        private System.Windows.Forms.Button btnMemoDelete;
        private System.Windows.Forms.Button btnMemoUpdate;
        private System.Windows.Forms.CheckBox chkNow;
        private System.Windows.Forms.Button btnUpdate;
        private System.Windows.Forms.SplitContainer splitApp;
        private System.Windows.Forms.DataGridView dgvApp1;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColAppWork;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColAppWorkTime;
        private System.Windows.Forms.DataGridView dgvApp2;
        private System.Windows.Forms.DataGridViewImageColumn ColAppIcon;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColAppName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColAppPath;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColAppTime;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColAppTimeLong;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColAppWorkTimeLong;

        /// <summary> 
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(WdtReport));
            this.pnlHeader = new System.Windows.Forms.Panel();
            this.chkNow = new System.Windows.Forms.CheckBox();
            this.lblFilter = new System.Windows.Forms.Label();
            this.lblUnit = new System.Windows.Forms.Label();
            this.dtpEnd = new System.Windows.Forms.DateTimePicker();
            this.cbUnit = new System.Windows.Forms.ComboBox();
            this.lblDuration = new System.Windows.Forms.Label();
            this.cbHourStart = new System.Windows.Forms.ComboBox();
            this.dtpStart = new System.Windows.Forms.DateTimePicker();
            this.lblRange = new System.Windows.Forms.Label();
            this.cbHourEnd = new System.Windows.Forms.ComboBox();
            this.cbFilter = new System.Windows.Forms.ComboBox();
            this.btnExport = new System.Windows.Forms.Button();
            this.btnShow = new System.Windows.Forms.Button();
            this.graph = new NPlot.Windows.PlotSurface2D();
            this.pnlTable = new System.Windows.Forms.TableLayoutPanel();
            this.pnlOption = new System.Windows.Forms.Panel();
            this.btnUpdate = new System.Windows.Forms.Button();
            this.chkMemo = new System.Windows.Forms.CheckBox();
            this.btnNext = new System.Windows.Forms.Button();
            this.btnChangeUnit = new System.Windows.Forms.Button();
            this.btnPrev = new System.Windows.Forms.Button();
            this.btnColor = new System.Windows.Forms.Button();
            this.pnlGraph = new System.Windows.Forms.TableLayoutPanel();
            this.splitMemo = new System.Windows.Forms.SplitContainer();
            this.listMemo = new System.Windows.Forms.ListBox();
            this.pnlMemoTable = new System.Windows.Forms.TableLayoutPanel();
            this.txtMemo = new System.Windows.Forms.TextBox();
            this.pnlMemoApp = new System.Windows.Forms.Panel();
            this.lblAppName = new System.Windows.Forms.Label();
            this.lblAppIcon = new System.Windows.Forms.Label();
            this.pnlMemoFooter = new System.Windows.Forms.Panel();
            this.btnMemoUpdate = new System.Windows.Forms.Button();
            this.btnMemoDelete = new System.Windows.Forms.Button();
            this.splitApp = new System.Windows.Forms.SplitContainer();
            this.dgvApp1 = new System.Windows.Forms.DataGridView();
            this.ColAppIcon = new System.Windows.Forms.DataGridViewImageColumn();
            this.ColAppName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColAppPath = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColAppTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColAppTimeLong = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dgvApp2 = new System.Windows.Forms.DataGridView();
            this.ColAppWork = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColAppWorkTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColAppWorkTimeLong = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pnlHeader.SuspendLayout();
            this.pnlTable.SuspendLayout();
            this.pnlOption.SuspendLayout();
            this.pnlGraph.SuspendLayout();
            this.splitMemo.Panel1.SuspendLayout();
            this.splitMemo.Panel2.SuspendLayout();
            this.splitMemo.SuspendLayout();
            this.pnlMemoTable.SuspendLayout();
            this.pnlMemoApp.SuspendLayout();
            this.pnlMemoFooter.SuspendLayout();
            this.splitApp.Panel1.SuspendLayout();
            this.splitApp.Panel2.SuspendLayout();
            this.splitApp.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvApp1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvApp2)).BeginInit();
            this.SuspendLayout();
            // 
            // pnlHeader
            // 
            this.pnlHeader.Controls.Add(this.chkNow);
            this.pnlHeader.Controls.Add(this.lblFilter);
            this.pnlHeader.Controls.Add(this.lblUnit);
            this.pnlHeader.Controls.Add(this.dtpEnd);
            this.pnlHeader.Controls.Add(this.cbUnit);
            this.pnlHeader.Controls.Add(this.lblDuration);
            this.pnlHeader.Controls.Add(this.cbHourStart);
            this.pnlHeader.Controls.Add(this.dtpStart);
            this.pnlHeader.Controls.Add(this.lblRange);
            this.pnlHeader.Controls.Add(this.cbHourEnd);
            this.pnlHeader.Controls.Add(this.cbFilter);
            this.pnlHeader.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlHeader.Location = new System.Drawing.Point(2, 2);
            this.pnlHeader.Margin = new System.Windows.Forms.Padding(2);
            this.pnlHeader.Name = "pnlHeader";
            this.pnlHeader.Size = new System.Drawing.Size(688, 28);
            this.pnlHeader.TabIndex = 0;
            // 
            // chkNow
            // 
            this.chkNow.AutoSize = true;
            this.chkNow.Location = new System.Drawing.Point(43, 7);
            this.chkNow.Margin = new System.Windows.Forms.Padding(2);
            this.chkNow.Name = "chkNow";
            this.chkNow.Size = new System.Drawing.Size(48, 16);
            this.chkNow.TabIndex = 0;
            this.chkNow.Text = "本日";
            this.chkNow.UseVisualStyleBackColor = true;
            this.chkNow.CheckedChanged += new System.EventHandler(this.chkNow_CheckedChanged);
            // 
            // lblFilter
            // 
            this.lblFilter.AutoSize = true;
            this.lblFilter.Location = new System.Drawing.Point(539, 9);
            this.lblFilter.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblFilter.Name = "lblFilter";
            this.lblFilter.Size = new System.Drawing.Size(35, 12);
            this.lblFilter.TabIndex = 16;
            this.lblFilter.Text = "表示：";
            this.lblFilter.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblUnit
            // 
            this.lblUnit.AutoSize = true;
            this.lblUnit.Location = new System.Drawing.Point(437, 9);
            this.lblUnit.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblUnit.Name = "lblUnit";
            this.lblUnit.Size = new System.Drawing.Size(35, 12);
            this.lblUnit.TabIndex = 14;
            this.lblUnit.Text = "単位：";
            this.lblUnit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dtpEnd
            // 
            this.dtpEnd.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpEnd.Location = new System.Drawing.Point(270, 5);
            this.dtpEnd.Margin = new System.Windows.Forms.Padding(2);
            this.dtpEnd.Name = "dtpEnd";
            this.dtpEnd.Size = new System.Drawing.Size(99, 19);
            this.dtpEnd.TabIndex = 3;
            this.dtpEnd.ValueChanged += new System.EventHandler(this.timeChanged);
            // 
            // cbUnit
            // 
            this.cbUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbUnit.FormattingEnabled = true;
            this.cbUnit.Items.AddRange(new object[] {
            "1時間",
            "1分"});
            this.cbUnit.Location = new System.Drawing.Point(472, 6);
            this.cbUnit.Margin = new System.Windows.Forms.Padding(2);
            this.cbUnit.Name = "cbUnit";
            this.cbUnit.Size = new System.Drawing.Size(62, 20);
            this.cbUnit.TabIndex = 5;
            this.cbUnit.SelectedIndexChanged += new System.EventHandler(this.cbUnit_SelectedIndexChanged);
            // 
            // lblDuration
            // 
            this.lblDuration.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.lblDuration.AutoSize = true;
            this.lblDuration.Location = new System.Drawing.Point(250, 8);
            this.lblDuration.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Size = new System.Drawing.Size(17, 12);
            this.lblDuration.TabIndex = 2;
            this.lblDuration.Text = "～";
            // 
            // cbHourStart
            // 
            this.cbHourStart.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHourStart.FormattingEnabled = true;
            this.cbHourStart.Items.AddRange(new object[] {
            "0時",
            "1時",
            "2時",
            "3時",
            "4時",
            "5時",
            "6時",
            "7時",
            "8時",
            "9時",
            "10時",
            "11時",
            "12時",
            "13時",
            "14時",
            "15時",
            "16時",
            "17時",
            "18時",
            "19時",
            "20時",
            "21時",
            "22時",
            "23時"});
            this.cbHourStart.Location = new System.Drawing.Point(195, 5);
            this.cbHourStart.Margin = new System.Windows.Forms.Padding(2);
            this.cbHourStart.MaxDropDownItems = 24;
            this.cbHourStart.Name = "cbHourStart";
            this.cbHourStart.Size = new System.Drawing.Size(50, 20);
            this.cbHourStart.TabIndex = 2;
            this.cbHourStart.SelectedIndexChanged += new System.EventHandler(this.timeChanged);
            // 
            // dtpStart
            // 
            this.dtpStart.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dtpStart.Location = new System.Drawing.Point(92, 5);
            this.dtpStart.Margin = new System.Windows.Forms.Padding(2);
            this.dtpStart.Name = "dtpStart";
            this.dtpStart.Size = new System.Drawing.Size(99, 19);
            this.dtpStart.TabIndex = 1;
            this.dtpStart.ValueChanged += new System.EventHandler(this.timeChanged);
            // 
            // lblRange
            // 
            this.lblRange.AutoSize = true;
            this.lblRange.Location = new System.Drawing.Point(7, 8);
            this.lblRange.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblRange.Name = "lblRange";
            this.lblRange.Size = new System.Drawing.Size(35, 12);
            this.lblRange.TabIndex = 17;
            this.lblRange.Text = "期間：";
            this.lblRange.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // cbHourEnd
            // 
            this.cbHourEnd.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbHourEnd.FormattingEnabled = true;
            this.cbHourEnd.Items.AddRange(new object[] {
            "0時",
            "1時",
            "2時",
            "3時",
            "4時",
            "5時",
            "6時",
            "7時",
            "8時",
            "9時",
            "10時",
            "11時",
            "12時",
            "13時",
            "14時",
            "15時",
            "16時",
            "17時",
            "18時",
            "19時",
            "20時",
            "21時",
            "22時",
            "23時"});
            this.cbHourEnd.Location = new System.Drawing.Point(373, 5);
            this.cbHourEnd.Margin = new System.Windows.Forms.Padding(2);
            this.cbHourEnd.MaxDropDownItems = 24;
            this.cbHourEnd.Name = "cbHourEnd";
            this.cbHourEnd.Size = new System.Drawing.Size(50, 20);
            this.cbHourEnd.TabIndex = 4;
            this.cbHourEnd.SelectedIndexChanged += new System.EventHandler(this.timeChanged);
            // 
            // cbFilter
            // 
            this.cbFilter.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cbFilter.FormattingEnabled = true;
            this.cbFilter.Location = new System.Drawing.Point(575, 6);
            this.cbFilter.Margin = new System.Windows.Forms.Padding(2);
            this.cbFilter.MaxDropDownItems = 20;
            this.cbFilter.Name = "cbFilter";
            this.cbFilter.Size = new System.Drawing.Size(101, 20);
            this.cbFilter.TabIndex = 6;
            this.cbFilter.SelectedIndexChanged += new System.EventHandler(this.cbFilter_SelectedIndexChanged);
            // 
            // btnExport
            // 
            this.btnExport.AutoSize = true;
            this.btnExport.Location = new System.Drawing.Point(466, 0);
            this.btnExport.Margin = new System.Windows.Forms.Padding(2);
            this.btnExport.Name = "btnExport";
            this.btnExport.Size = new System.Drawing.Size(75, 22);
            this.btnExport.TabIndex = 6;
            this.btnExport.Text = "エクスポート...";
            this.btnExport.UseVisualStyleBackColor = true;
            this.btnExport.Click += new System.EventHandler(this.btnExport_Click);
            // 
            // btnShow
            // 
            this.btnShow.AutoSize = true;
            this.btnShow.Location = new System.Drawing.Point(9, 0);
            this.btnShow.Margin = new System.Windows.Forms.Padding(2);
            this.btnShow.Name = "btnShow";
            this.btnShow.Size = new System.Drawing.Size(56, 22);
            this.btnShow.TabIndex = 0;
            this.btnShow.Text = "表示";
            this.btnShow.UseVisualStyleBackColor = true;
            this.btnShow.Click += new System.EventHandler(this.btnShow_Click);
            // 
            // graph
            // 
            this.graph.AutoScaleAutoGeneratedAxes = false;
            this.graph.AutoScaleTitle = false;
            this.graph.BackColor = System.Drawing.SystemColors.ControlLightLight;
            this.graph.DateTimeToolTip = false;
            this.graph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.graph.Legend = null;
            this.graph.LegendZOrder = -1;
            this.graph.Location = new System.Drawing.Point(3, 3);
            this.graph.Margin = new System.Windows.Forms.Padding(2);
            this.graph.Name = "graph";
            this.graph.RightMenu = null;
            this.graph.ShowCoordinates = true;
            this.graph.Size = new System.Drawing.Size(508, 350);
            this.graph.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.None;
            this.graph.TabIndex = 0;
            this.graph.Text = "plotSurface2D1";
            this.graph.Title = "";
            this.graph.TitleFont = new System.Drawing.Font("Arial", 14F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Pixel);
            this.graph.XAxis1 = null;
            this.graph.XAxis2 = null;
            this.graph.YAxis1 = null;
            this.graph.YAxis2 = null;
            this.graph.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.graph_MouseDoubleClick);
            this.graph.Paint += new System.Windows.Forms.PaintEventHandler(this.graph_Paint);
            // 
            // pnlTable
            // 
            this.pnlTable.ColumnCount = 1;
            this.pnlTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlTable.Controls.Add(this.pnlHeader, 0, 0);
            this.pnlTable.Controls.Add(this.pnlOption, 0, 1);
            this.pnlTable.Controls.Add(this.pnlGraph, 0, 2);
            this.pnlTable.Controls.Add(this.splitApp, 0, 3);
            this.pnlTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlTable.Location = new System.Drawing.Point(0, 0);
            this.pnlTable.Margin = new System.Windows.Forms.Padding(2);
            this.pnlTable.Name = "pnlTable";
            this.pnlTable.RowCount = 4;
            this.pnlTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 32F));
            this.pnlTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.pnlTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.pnlTable.Size = new System.Drawing.Size(692, 616);
            this.pnlTable.TabIndex = 3;
            // 
            // pnlOption
            // 
            this.pnlOption.Controls.Add(this.btnUpdate);
            this.pnlOption.Controls.Add(this.chkMemo);
            this.pnlOption.Controls.Add(this.btnNext);
            this.pnlOption.Controls.Add(this.btnChangeUnit);
            this.pnlOption.Controls.Add(this.btnPrev);
            this.pnlOption.Controls.Add(this.btnExport);
            this.pnlOption.Controls.Add(this.btnColor);
            this.pnlOption.Controls.Add(this.btnShow);
            this.pnlOption.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlOption.Location = new System.Drawing.Point(2, 32);
            this.pnlOption.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.pnlOption.Name = "pnlOption";
            this.pnlOption.Size = new System.Drawing.Size(688, 24);
            this.pnlOption.TabIndex = 1;
            // 
            // btnUpdate
            // 
            this.btnUpdate.AutoSize = true;
            this.btnUpdate.Location = new System.Drawing.Point(383, 0);
            this.btnUpdate.Margin = new System.Windows.Forms.Padding(2);
            this.btnUpdate.Name = "btnUpdate";
            this.btnUpdate.Size = new System.Drawing.Size(79, 22);
            this.btnUpdate.TabIndex = 5;
            this.btnUpdate.Text = "記録の修正...";
            this.btnUpdate.UseVisualStyleBackColor = true;
            this.btnUpdate.Click += new System.EventHandler(this.btnUpdate_Click);
            // 
            // chkMemo
            // 
            this.chkMemo.AutoSize = true;
            this.chkMemo.Location = new System.Drawing.Point(300, 3);
            this.chkMemo.Margin = new System.Windows.Forms.Padding(2);
            this.chkMemo.Name = "chkMemo";
            this.chkMemo.Size = new System.Drawing.Size(75, 16);
            this.chkMemo.TabIndex = 4;
            this.chkMemo.Text = "メモの表示";
            this.chkMemo.UseVisualStyleBackColor = true;
            this.chkMemo.CheckedChanged += new System.EventHandler(this.chkMemo_CheckedChanged);
            // 
            // btnNext
            // 
            this.btnNext.AutoSize = true;
            this.btnNext.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnNext.Enabled = false;
            this.btnNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnNext.Image = ((System.Drawing.Image)(resources.GetObject("btnNext.Image")));
            this.btnNext.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnNext.Location = new System.Drawing.Point(123, 0);
            this.btnNext.Margin = new System.Windows.Forms.Padding(2);
            this.btnNext.Name = "btnNext";
            this.btnNext.Size = new System.Drawing.Size(53, 22);
            this.btnNext.TabIndex = 2;
            this.btnNext.Text = "次へ";
            this.btnNext.TextImageRelation = System.Windows.Forms.TextImageRelation.TextBeforeImage;
            this.btnNext.UseVisualStyleBackColor = true;
            this.btnNext.Click += new System.EventHandler(this.btnNext_Click);
            // 
            // btnChangeUnit
            // 
            this.btnChangeUnit.AutoSize = true;
            this.btnChangeUnit.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnChangeUnit.Enabled = false;
            this.btnChangeUnit.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnChangeUnit.Image = ((System.Drawing.Image)(resources.GetObject("btnChangeUnit.Image")));
            this.btnChangeUnit.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnChangeUnit.Location = new System.Drawing.Point(176, 0);
            this.btnChangeUnit.Margin = new System.Windows.Forms.Padding(2);
            this.btnChangeUnit.Name = "btnChangeUnit";
            this.btnChangeUnit.Size = new System.Drawing.Size(96, 22);
            this.btnChangeUnit.TabIndex = 3;
            this.btnChangeUnit.Text = "単位切り替え";
            this.btnChangeUnit.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnChangeUnit.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnChangeUnit.UseVisualStyleBackColor = true;
            this.btnChangeUnit.Click += new System.EventHandler(this.btnChangeUnit_Click);
            // 
            // btnPrev
            // 
            this.btnPrev.AutoSize = true;
            this.btnPrev.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.btnPrev.Enabled = false;
            this.btnPrev.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.btnPrev.Image = ((System.Drawing.Image)(resources.GetObject("btnPrev.Image")));
            this.btnPrev.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPrev.Location = new System.Drawing.Point(70, 0);
            this.btnPrev.Margin = new System.Windows.Forms.Padding(0);
            this.btnPrev.Name = "btnPrev";
            this.btnPrev.Size = new System.Drawing.Size(53, 22);
            this.btnPrev.TabIndex = 1;
            this.btnPrev.Text = "前へ";
            this.btnPrev.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPrev.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnPrev.UseVisualStyleBackColor = true;
            this.btnPrev.Click += new System.EventHandler(this.btnPrev_Click);
            // 
            // btnColor
            // 
            this.btnColor.AutoSize = true;
            this.btnColor.Location = new System.Drawing.Point(545, 0);
            this.btnColor.Margin = new System.Windows.Forms.Padding(2);
            this.btnColor.Name = "btnColor";
            this.btnColor.Size = new System.Drawing.Size(67, 22);
            this.btnColor.TabIndex = 7;
            this.btnColor.Text = "色の設定...";
            this.btnColor.UseVisualStyleBackColor = true;
            this.btnColor.Click += new System.EventHandler(this.btnColor_Click);
            // 
            // pnlGraph
            // 
            this.pnlGraph.CellBorderStyle = System.Windows.Forms.TableLayoutPanelCellBorderStyle.Single;
            this.pnlGraph.ColumnCount = 2;
            this.pnlGraph.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlGraph.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 173F));
            this.pnlGraph.Controls.Add(this.splitMemo, 1, 0);
            this.pnlGraph.Controls.Add(this.graph, 0, 0);
            this.pnlGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlGraph.Location = new System.Drawing.Point(2, 58);
            this.pnlGraph.Margin = new System.Windows.Forms.Padding(2);
            this.pnlGraph.MinimumSize = new System.Drawing.Size(8, 8);
            this.pnlGraph.Name = "pnlGraph";
            this.pnlGraph.RowCount = 1;
            this.pnlGraph.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlGraph.Size = new System.Drawing.Size(688, 356);
            this.pnlGraph.TabIndex = 4;
            // 
            // splitMemo
            // 
            this.splitMemo.BackColor = System.Drawing.SystemColors.GrayText;
            this.splitMemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitMemo.Location = new System.Drawing.Point(514, 1);
            this.splitMemo.Margin = new System.Windows.Forms.Padding(0);
            this.splitMemo.Name = "splitMemo";
            this.splitMemo.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitMemo.Panel1
            // 
            this.splitMemo.Panel1.BackColor = System.Drawing.SystemColors.Window;
            this.splitMemo.Panel1.Controls.Add(this.listMemo);
            // 
            // splitMemo.Panel2
            // 
            this.splitMemo.Panel2.Controls.Add(this.pnlMemoTable);
            this.splitMemo.Size = new System.Drawing.Size(173, 354);
            this.splitMemo.SplitterDistance = 139;
            this.splitMemo.SplitterWidth = 3;
            this.splitMemo.TabIndex = 2;
            this.splitMemo.TabStop = false;
            // 
            // listMemo
            // 
            this.listMemo.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.listMemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.listMemo.FormattingEnabled = true;
            this.listMemo.ItemHeight = 12;
            this.listMemo.Location = new System.Drawing.Point(0, 0);
            this.listMemo.Margin = new System.Windows.Forms.Padding(2);
            this.listMemo.Name = "listMemo";
            this.listMemo.Size = new System.Drawing.Size(173, 132);
            this.listMemo.TabIndex = 0;
            this.listMemo.SelectedIndexChanged += new System.EventHandler(this.listMemo_SelectedIndexChanged);
            // 
            // pnlMemoTable
            // 
            this.pnlMemoTable.ColumnCount = 1;
            this.pnlMemoTable.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlMemoTable.Controls.Add(this.txtMemo, 0, 1);
            this.pnlMemoTable.Controls.Add(this.pnlMemoApp, 0, 0);
            this.pnlMemoTable.Controls.Add(this.pnlMemoFooter, 0, 2);
            this.pnlMemoTable.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMemoTable.Location = new System.Drawing.Point(0, 0);
            this.pnlMemoTable.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMemoTable.Name = "pnlMemoTable";
            this.pnlMemoTable.RowCount = 3;
            this.pnlMemoTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.pnlMemoTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.pnlMemoTable.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 24F));
            this.pnlMemoTable.Size = new System.Drawing.Size(173, 212);
            this.pnlMemoTable.TabIndex = 0;
            // 
            // txtMemo
            // 
            this.txtMemo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.txtMemo.Location = new System.Drawing.Point(0, 24);
            this.txtMemo.Margin = new System.Windows.Forms.Padding(0);
            this.txtMemo.Multiline = true;
            this.txtMemo.Name = "txtMemo";
            this.txtMemo.ReadOnly = true;
            this.txtMemo.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtMemo.Size = new System.Drawing.Size(173, 164);
            this.txtMemo.TabIndex = 1;
            this.txtMemo.TextChanged += new System.EventHandler(this.txtMemo_TextChanged);
            // 
            // pnlMemoApp
            // 
            this.pnlMemoApp.BackColor = System.Drawing.SystemColors.Control;
            this.pnlMemoApp.Controls.Add(this.lblAppName);
            this.pnlMemoApp.Controls.Add(this.lblAppIcon);
            this.pnlMemoApp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMemoApp.Location = new System.Drawing.Point(0, 0);
            this.pnlMemoApp.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMemoApp.Name = "pnlMemoApp";
            this.pnlMemoApp.Size = new System.Drawing.Size(173, 24);
            this.pnlMemoApp.TabIndex = 0;
            // 
            // lblAppName
            // 
            this.lblAppName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAppName.AutoSize = true;
            this.lblAppName.Location = new System.Drawing.Point(20, 6);
            this.lblAppName.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblAppName.Name = "lblAppName";
            this.lblAppName.Size = new System.Drawing.Size(0, 12);
            this.lblAppName.TabIndex = 1;
            // 
            // lblAppIcon
            // 
            this.lblAppIcon.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAppIcon.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblAppIcon.Location = new System.Drawing.Point(0, 4);
            this.lblAppIcon.Margin = new System.Windows.Forms.Padding(2, 0, 2, 0);
            this.lblAppIcon.Name = "lblAppIcon";
            this.lblAppIcon.Size = new System.Drawing.Size(15, 16);
            this.lblAppIcon.TabIndex = 0;
            this.lblAppIcon.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlMemoFooter
            // 
            this.pnlMemoFooter.BackColor = System.Drawing.SystemColors.Control;
            this.pnlMemoFooter.Controls.Add(this.btnMemoUpdate);
            this.pnlMemoFooter.Controls.Add(this.btnMemoDelete);
            this.pnlMemoFooter.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMemoFooter.Location = new System.Drawing.Point(0, 188);
            this.pnlMemoFooter.Margin = new System.Windows.Forms.Padding(0);
            this.pnlMemoFooter.Name = "pnlMemoFooter";
            this.pnlMemoFooter.Size = new System.Drawing.Size(173, 24);
            this.pnlMemoFooter.TabIndex = 2;
            // 
            // btnMemoUpdate
            // 
            this.btnMemoUpdate.AutoSize = true;
            this.btnMemoUpdate.Enabled = false;
            this.btnMemoUpdate.Image = ((System.Drawing.Image)(resources.GetObject("btnMemoUpdate.Image")));
            this.btnMemoUpdate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMemoUpdate.Location = new System.Drawing.Point(8, 2);
            this.btnMemoUpdate.Margin = new System.Windows.Forms.Padding(2);
            this.btnMemoUpdate.Name = "btnMemoUpdate";
            this.btnMemoUpdate.Size = new System.Drawing.Size(55, 22);
            this.btnMemoUpdate.TabIndex = 1;
            this.btnMemoUpdate.Text = "変更";
            this.btnMemoUpdate.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMemoUpdate.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnMemoUpdate.UseVisualStyleBackColor = true;
            this.btnMemoUpdate.Click += new System.EventHandler(this.btnMemoUpdate_Click);
            // 
            // btnMemoDelete
            // 
            this.btnMemoDelete.AutoSize = true;
            this.btnMemoDelete.Enabled = false;
            this.btnMemoDelete.Image = ((System.Drawing.Image)(resources.GetObject("btnMemoDelete.Image")));
            this.btnMemoDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMemoDelete.Location = new System.Drawing.Point(67, 2);
            this.btnMemoDelete.Margin = new System.Windows.Forms.Padding(2);
            this.btnMemoDelete.Name = "btnMemoDelete";
            this.btnMemoDelete.Size = new System.Drawing.Size(55, 22);
            this.btnMemoDelete.TabIndex = 2;
            this.btnMemoDelete.Text = "削除";
            this.btnMemoDelete.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnMemoDelete.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
            this.btnMemoDelete.UseVisualStyleBackColor = true;
            this.btnMemoDelete.Click += new System.EventHandler(this.btnMemoDelete_Click);
            // 
            // splitApp
            // 
            this.splitApp.BackColor = System.Drawing.SystemColors.GrayText;
            this.splitApp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitApp.Location = new System.Drawing.Point(3, 419);
            this.splitApp.Name = "splitApp";
            // 
            // splitApp.Panel1
            // 
            this.splitApp.Panel1.Controls.Add(this.dgvApp1);
            // 
            // splitApp.Panel2
            // 
            this.splitApp.Panel2.Controls.Add(this.dgvApp2);
            this.splitApp.Size = new System.Drawing.Size(686, 194);
            this.splitApp.SplitterDistance = 420;
            this.splitApp.TabIndex = 5;
            // 
            // dgvApp1
            // 
            this.dgvApp1.AllowUserToAddRows = false;
            this.dgvApp1.AllowUserToDeleteRows = false;
            this.dgvApp1.AllowUserToResizeRows = false;
            this.dgvApp1.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvApp1.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColAppIcon,
            this.ColAppName,
            this.ColAppPath,
            this.ColAppTime,
            this.ColAppTimeLong});
            this.dgvApp1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvApp1.Location = new System.Drawing.Point(0, 0);
            this.dgvApp1.MultiSelect = false;
            this.dgvApp1.Name = "dgvApp1";
            this.dgvApp1.ReadOnly = true;
            this.dgvApp1.RowHeadersVisible = false;
            this.dgvApp1.RowTemplate.Height = 21;
            this.dgvApp1.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvApp1.Size = new System.Drawing.Size(420, 194);
            this.dgvApp1.TabIndex = 0;
            this.dgvApp1.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvApp1_CellClick);
            this.dgvApp1.SelectionChanged += new System.EventHandler(this.dgvApp1_SelectionChanged);
            // 
            // ColAppIcon
            // 
            this.ColAppIcon.HeaderText = "";
            this.ColAppIcon.Name = "ColAppIcon";
            this.ColAppIcon.ReadOnly = true;
            this.ColAppIcon.Width = 20;
            // 
            // ColAppName
            // 
            this.ColAppName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColAppName.HeaderText = "アプリケーション";
            this.ColAppName.Name = "ColAppName";
            this.ColAppName.ReadOnly = true;
            // 
            // ColAppPath
            // 
            this.ColAppPath.HeaderText = "アプリケーションpath";
            this.ColAppPath.Name = "ColAppPath";
            this.ColAppPath.ReadOnly = true;
            this.ColAppPath.Visible = false;
            // 
            // ColAppTime
            // 
            this.ColAppTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColAppTime.FillWeight = 66F;
            this.ColAppTime.HeaderText = "使用時間";
            this.ColAppTime.Name = "ColAppTime";
            this.ColAppTime.ReadOnly = true;
            this.ColAppTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColAppTimeLong
            // 
            this.ColAppTimeLong.HeaderText = "使用時間L";
            this.ColAppTimeLong.Name = "ColAppTimeLong";
            this.ColAppTimeLong.ReadOnly = true;
            this.ColAppTimeLong.Visible = false;
            // 
            // dgvApp2
            // 
            this.dgvApp2.AllowUserToAddRows = false;
            this.dgvApp2.AllowUserToDeleteRows = false;
            this.dgvApp2.AllowUserToResizeRows = false;
            this.dgvApp2.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvApp2.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColAppWork,
            this.ColAppWorkTime,
            this.ColAppWorkTimeLong});
            this.dgvApp2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvApp2.Location = new System.Drawing.Point(0, 0);
            this.dgvApp2.Name = "dgvApp2";
            this.dgvApp2.ReadOnly = true;
            this.dgvApp2.RowHeadersVisible = false;
            this.dgvApp2.RowTemplate.Height = 21;
            this.dgvApp2.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvApp2.Size = new System.Drawing.Size(262, 194);
            this.dgvApp2.TabIndex = 0;
            this.dgvApp2.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvApp2_CellClick);
            // 
            // ColAppWork
            // 
            this.ColAppWork.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColAppWork.HeaderText = "作業";
            this.ColAppWork.Name = "ColAppWork";
            this.ColAppWork.ReadOnly = true;
            this.ColAppWork.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColAppWorkTime
            // 
            this.ColAppWorkTime.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.ColAppWorkTime.HeaderText = "時間";
            this.ColAppWorkTime.Name = "ColAppWorkTime";
            this.ColAppWorkTime.ReadOnly = true;
            this.ColAppWorkTime.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Programmatic;
            // 
            // ColAppWorkTimeLong
            // 
            this.ColAppWorkTimeLong.HeaderText = "時間L";
            this.ColAppWorkTimeLong.Name = "ColAppWorkTimeLong";
            this.ColAppWorkTimeLong.ReadOnly = true;
            this.ColAppWorkTimeLong.Visible = false;
            // 
            // WdtReport
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(692, 616);
            this.Controls.Add(this.pnlTable);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(2);
            this.Name = "WdtReport";
            this.Text = "Workday Timeline Report";
            this.Load += new System.EventHandler(this.WdtGraph_Load);
            this.pnlHeader.ResumeLayout(false);
            this.pnlHeader.PerformLayout();
            this.pnlTable.ResumeLayout(false);
            this.pnlOption.ResumeLayout(false);
            this.pnlOption.PerformLayout();
            this.pnlGraph.ResumeLayout(false);
            this.splitMemo.Panel1.ResumeLayout(false);
            this.splitMemo.Panel2.ResumeLayout(false);
            this.splitMemo.ResumeLayout(false);
            this.pnlMemoTable.ResumeLayout(false);
            this.pnlMemoTable.PerformLayout();
            this.pnlMemoApp.ResumeLayout(false);
            this.pnlMemoApp.PerformLayout();
            this.pnlMemoFooter.ResumeLayout(false);
            this.pnlMemoFooter.PerformLayout();
            this.splitApp.Panel1.ResumeLayout(false);
            this.splitApp.Panel2.ResumeLayout(false);
            this.splitApp.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvApp1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvApp2)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
