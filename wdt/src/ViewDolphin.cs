using System;
using System.Drawing;
using System.Windows.Forms;

namespace WorkdayTimeline
{
    /// <summary>
    /// A small picture just above the recorder's window, the sign that a new window came forward;
    /// it goes by itself after a moment.
    /// </summary>
    internal class ViewDolphin : Form
    {
        private readonly Timer timerHide = new Timer();

        internal ViewDolphin()
        {
            FormBorderStyle = FormBorderStyle.None;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            // Placeholder for the picture.
            BackColor = Color.DeepSkyBlue;
            timerHide.Interval = 1500;
            timerHide.Tick += timerHide_Tick;
        }

        internal void Show(int left, int top, int width)
        {
            Size = new Size(width, 24);
            Location = new Point(left, top - Height);
            Show();
            timerHide.Stop();
            timerHide.Start();
        }

        private void timerHide_Tick(object sender, EventArgs e)
        {
            timerHide.Stop();
            Hide();
        }
    }
}
