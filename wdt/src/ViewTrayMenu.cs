/*
 * Shows a borderless, topmost popup form with no taskbar entry, used as a tray menu made of four
 * clickable labels stacked in a one-column table, each row a quarter of the height. The
 * constructor takes the NotifyIcon from its caller, builds the controls, adds hover highlighting
 * to the labels and hides the form whenever it loses activation. The click handlers open a
 * settings window, start an external report program, toggle a pause flag on the shared model, or
 * exit the application. All handlers except exit hide the menu afterward, so the same instance can
 * be shown again.
 */
using System;
using System.Windows.Forms;

using WorkdayTimeline.Model;

namespace WorkdayTimeline
{
    class ViewTrayMenu : Form
    {
        // Fields
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// The cell coordinates given in InitializeComponent set the display order, so lblPause
        /// (row 2) sits above lblExit (row 3) even though it is added after it.
        /// </summary>
        private TableLayoutPanel pnlMain;
        private Label lblSetting;
        private Label lblGraph;
        private Label lblExit;
        private Label lblPause;
        /// <summary>
        /// Supplied by the constructor and not created or disposed here; it is only used to hide
        /// the icon on exit.
        /// </summary>
        private NotifyIcon trayIcon;

        protected override void Dispose(bool disposing)
        {
            // components is disposed only when it was set; the labels and panel are disposed
            // through base.Dispose as child controls of the form.
            if (disposing && (components != null))
                components.Dispose();

            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            this.pnlMain = new System.Windows.Forms.TableLayoutPanel();
            this.lblSetting = new System.Windows.Forms.Label();
            this.lblGraph = new System.Windows.Forms.Label();
            this.lblExit = new System.Windows.Forms.Label();
            this.lblPause = new System.Windows.Forms.Label();
            this.pnlMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlMain
            // 
            this.pnlMain.CellBorderStyle = TableLayoutPanelCellBorderStyle.Single;
            this.pnlMain.ColumnCount = 1;
            this.pnlMain.ColumnStyles.Add(new ColumnStyle());
            this.pnlMain.Controls.Add(this.lblSetting, 0, 0);
            this.pnlMain.Controls.Add(this.lblGraph, 0, 1);
            this.pnlMain.Controls.Add(this.lblExit, 0, 3);
            this.pnlMain.Controls.Add(this.lblPause, 0, 2);
            this.pnlMain.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlMain.Location = new System.Drawing.Point(0, 0);
            this.pnlMain.Name = "pnlMain";
            this.pnlMain.RowCount = 4;
            this.pnlMain.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.pnlMain.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.pnlMain.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.pnlMain.RowStyles.Add(new RowStyle(SizeType.Percent, 25F));
            this.pnlMain.Size = new System.Drawing.Size(126, 120);
            this.pnlMain.TabIndex = 0;
            // 
            // lblSetting
            // 
            this.lblSetting.AutoSize = true;
            this.lblSetting.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSetting.Location = new System.Drawing.Point(4, 1);
            this.lblSetting.Name = "lblSetting";
            this.lblSetting.Size = new System.Drawing.Size(118, 28);
            this.lblSetting.TabIndex = 0;
            this.lblSetting.Text = "作業項目の設定...";
            this.lblSetting.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblSetting.Click += new System.EventHandler(this.lblSetting_Click);
            // 
            // lblGraph
            // 
            this.lblGraph.AutoSize = true;
            this.lblGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblGraph.Location = new System.Drawing.Point(4, 30);
            this.lblGraph.Name = "lblGraph";
            this.lblGraph.Size = new System.Drawing.Size(118, 28);
            this.lblGraph.TabIndex = 1;
            this.lblGraph.Text = "作業記録の表示";
            this.lblGraph.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblGraph.Click += new System.EventHandler(this.lblGraph_Click);
            // 
            // lblExit
            // 
            this.lblExit.AutoSize = true;
            this.lblExit.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblExit.Location = new System.Drawing.Point(4, 88);
            this.lblExit.Name = "lblExit";
            this.lblExit.Size = new System.Drawing.Size(118, 31);
            this.lblExit.TabIndex = 3;
            this.lblExit.Text = "終了";
            this.lblExit.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblExit.Click += new System.EventHandler(this.lblExit_Click);
            // 
            // lblPause
            // 
            this.lblPause.AutoSize = true;
            this.lblPause.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPause.Location = new System.Drawing.Point(4, 59);
            this.lblPause.Name = "lblPause";
            this.lblPause.Size = new System.Drawing.Size(118, 28);
            this.lblPause.TabIndex = 4;
            this.lblPause.Text = "一時停止";
            this.lblPause.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPause.Click += new System.EventHandler(this.lblPause_Click);
            // 
            // ViewTrayMenu
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 15F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(126, 120);
            this.Controls.Add(this.pnlMain);
            this.FormBorderStyle = FormBorderStyle.None;
            this.Name = "ViewTrayMenu";
            this.ShowInTaskbar = false;
            this.Text = "ViewTrayMenu";
            this.TopMost = true;
            this.pnlMain.ResumeLayout(false);
            this.pnlMain.PerformLayout();
            this.ResumeLayout(false);
        }

        internal ViewTrayMenu(NotifyIcon trayIcon)
        {
            this.trayIcon = trayIcon;

            // InitializeComponent must run before the loop below, because pnlMain is created there
            // and is null until then.
            InitializeComponent();

            // Deactivate fires when focus moves elsewhere, such as a click outside the menu, so
            // the popup closes the way a context menu would.
            Deactivate += new EventHandler(this.Form_Deactive);

            // Assign handles.
            foreach (Control current in pnlMain.Controls)
            {
                // Only Labels get the hover highlight; anything else added to pnlMain is skipped.
                if (current is Label)
                {
                    Label lbl = (Label)current;
                    lbl.MouseEnter += new EventHandler(this.lbl_MouseEnter);
                    lbl.MouseLeave += new EventHandler(this.lbl_MouseLeave);
                }
            }
        }

        // Event handlers
        void Form_Deactive(object sender, EventArgs e)
        {
            // Hide rather than Close keeps this instance and its handlers alive for the next time
            // the menu is shown.
            this.Hide();
        }

        void lbl_MouseEnter(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = System.Drawing.Color.RoyalBlue;
        }

        /// <summary>
        /// Restores the form's color rather than a fixed one, so the labels follow the form's
        /// BackColor.
        /// </summary>
        void lbl_MouseLeave(object sender, EventArgs e)
        {
            ((Control)sender).BackColor = this.BackColor;
        }

        void lblSetting_Click(object sender, EventArgs e)
        {
            // Each click opens a new settings window; existing ones are not reused.
            Form settingView = new ViewSetting();
            settingView.Show();
            settingView.Activate();
            this.Hide();
        }

        void lblExit_Click(object sender, EventArgs e)
        {
            // Hide the tray icon before exiting so it is removed before the message loop ends.
            trayIcon.Visible = false;
            Application.Exit();
        }

        void lblGraph_Click(object sender, EventArgs e)
        {
            // The Process object only launches the program; disposing it right after Start
            // releases its handle without stopping the started program.
            var proc = new System.Diagnostics.Process
            {
                StartInfo =
                {
                    FileName = "wdt_report.exe",
                },
            };

            try
            {
                proc.Start();
            }
            catch (Exception ex)
            {
                // A failed start is reported through the dialog helper, and proc is still disposed
                // and the menu still hidden afterward.
                KfUtil.DialogUtil.HandleFailure("起動に失敗しました。", ex);
            }
            proc.Dispose();

            this.Hide();
        }

        void lblPause_Click(object sender, EventArgs e)
        {
            // The pause state lives in the shared model singleton, so each click reads it there
            // instead of keeping a copy in this form.
            var modelHandler = WdtModelHandler.GetInstance();

            // The label names the action the next click will take, so it reads the opposite of the
            // current state.
            if (modelHandler.IsPause())
            {
                modelHandler.SetPause(false);
                lblPause.Text = "一時停止";
            }
            else
            {
                modelHandler.SetPause(true);
                lblPause.Text = "再開";
            }

            this.Hide();
        }
    }
}
