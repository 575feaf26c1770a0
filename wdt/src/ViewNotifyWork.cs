/*
 * Shows a topmost borderless popup with one text label at a given place and size, then fades it
 * out by timer; fading to zero or the mouse entering closes and disposes it, then calls the
 * handler with true or false respectively.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WorkdayTimeline
{
	internal class ViewNotifyWork : Form
	{
		internal delegate void CloseHandler(bool timeout);

		internal readonly ViewNotifyWork.CloseHandler OnClose;

		private readonly Point location;

		private readonly Size size;

		private IContainer components;

		private Timer timerAction;

		private Panel pnlMain;

		private Label lblWork;

		internal ViewNotifyWork(string work, Point location, Size size, ViewNotifyWork.CloseHandler closeHandler)
		{
			this.InitializeComponent();
			base.Load += new EventHandler(this.ViewNotifyWork_Load);
			this.lblWork.Text = work;
			this.location = location;
			this.size = size;
			this.OnClose = closeHandler;
			this.pnlMain.MouseEnter += new EventHandler(this.lblWork_MouseEnter);
		}

		private void ViewNotifyWork_Load(object sender, EventArgs e)
		{
			base.Location = this.location;
			base.Size = this.size;
			// Leaves 9 pixels of the given width beside the label at x=5; for example, width 141
			// gives a 132-wide label.
			this.lblWork.Width = this.size.Width - 9;
			this.timerAction.Enabled = true;
		}

		private void timerAction_Tick(object sender, EventArgs e)
		{
			// Each tick lowers opacity by 0.05, so from full opacity about twenty ticks pass
			// before this branch closes the form.
			if (base.Opacity <= 0.0)
			{
				this.timerAction.Enabled = false;
				base.Close();
				base.Dispose();
				this.OnClose(true);
			}
			base.Opacity -= 0.05;
		}

		private void lblWork_MouseEnter(object sender, EventArgs e)
		{
			this.timerAction.Enabled = false;
			base.Close();
			base.Dispose();
			this.OnClose(false);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(ViewNotifyWork));
			this.timerAction = new Timer(this.components);
			this.pnlMain = new Panel();
			this.lblWork = new Label();
			this.pnlMain.SuspendLayout();
			base.SuspendLayout();
			this.timerAction.Tick += new EventHandler(this.timerAction_Tick);
			this.pnlMain.BackColor = Color.Transparent;
			this.pnlMain.Controls.Add(this.lblWork);
			this.pnlMain.Dock = DockStyle.Fill;
			this.pnlMain.ForeColor = Color.Transparent;
			this.pnlMain.Location = new Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new Size(141, 79);
			this.pnlMain.TabIndex = 1;
			this.lblWork.BackColor = Color.White;
			this.lblWork.BorderStyle = BorderStyle.FixedSingle;
			this.lblWork.Font = new Font("MS UI Gothic", 15.75f, FontStyle.Bold, GraphicsUnit.Point, 128);
			this.lblWork.ForeColor = Color.Black;
			this.lblWork.Location = new Point(5, 18);
			this.lblWork.Margin = new Padding(2);
			this.lblWork.Name = "lblWork";
			this.lblWork.Size = new Size(132, 28);
			this.lblWork.TabIndex = 1;
			this.lblWork.TextAlign = ContentAlignment.MiddleLeft;
			base.AutoScaleDimensions = new SizeF(6f, 12f);
			base.AutoScaleMode = AutoScaleMode.Font;
			this.BackColor = Color.Khaki;
			base.ClientSize = new Size(141, 79);
			base.Controls.Add(this.pnlMain);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Icon = (Icon)resources.GetObject("$this.Icon");
			base.Name = "ViewNotifyWork";
			base.ShowInTaskbar = false;
			this.Text = "ViewNotifyWork";
			base.TopMost = true;
			this.pnlMain.ResumeLayout(false);
			base.ResumeLayout(false);
		}
	}
}
