/*
 * Defines a borderless, zero-size, fully transparent form with no icon or taskbar entry, so
 * showing it puts nothing visible on screen.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WorkdayTimeline
{
	public class ViewEmptry : Form
	{
		private IContainer components;

		public ViewEmptry()
		{
			this.InitializeComponent();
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
			base.SuspendLayout();
			base.AutoScaleDimensions = new SizeF(8f, 15f);
			base.AutoScaleMode = AutoScaleMode.Font;
			base.ClientSize = new Size(0, 0);
			base.FormBorderStyle = FormBorderStyle.None;
			base.Name = "ViewEmptry";
			base.Opacity = 0.0;
			base.ShowIcon = false;
			base.ShowInTaskbar = false;
			this.Text = "ViewEmptry";
			base.ResumeLayout(false);
		}
	}
}
