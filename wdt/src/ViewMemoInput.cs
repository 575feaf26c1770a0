using System;
using System.Drawing;
using System.Windows.Forms;
using KfUtil;

namespace WorkdayTimeline
{
    /// <summary>
    /// A memo for the current task and application at this moment, beside the recorder's window.
    /// </summary>
    internal class ViewMemoInput : Form
    {
        private readonly WdtModelHandler handler = WdtModelHandler.GetInstance();
        private readonly DateTime time = DateTime.Now;
        private readonly string work;
        private readonly string appPath;
        private readonly TextBox txtMemo = new TextBox();
        private readonly Button btnOk = new Button();
        private readonly Button btnCancel = new Button();

        internal ViewMemoInput(WdtModelValue model, Rectangle watcherRect)
        {
            work = model == null ? "" : model.work;
            appPath = model == null ? "" : model.appPath;

            Label lblWork = new Label();
            lblWork.Text = time.ToString("HH:mm") + " " + work + " " + WinAppUtil.GetAppName(appPath);
            lblWork.Location = new Point(8, 8);
            lblWork.AutoSize = true;
            txtMemo.Multiline = true;
            txtMemo.Location = new Point(8, 28);
            txtMemo.Size = new Size(224, 80);
            btnOk.Text = "OK";
            btnOk.Location = new Point(76, 116);
            btnOk.Click += btnOk_Click;
            btnCancel.Text = "キャンセル";
            btnCancel.Location = new Point(157, 116);
            btnCancel.Click += delegate { Close(); };

            Controls.AddRange(new Control[] { lblWork, txtMemo, btnOk, btnCancel });
            ClientSize = new Size(240, 146);
            FormBorderStyle = FormBorderStyle.FixedToolWindow;
            StartPosition = FormStartPosition.Manual;
            TopMost = true;
            Text = "メモ";
            CancelButton = btnCancel;

            // To the right of the recorder's window, or to its left where the screen ends.
            Rectangle area = Screen.GetWorkingArea(watcherRect);
            int left = watcherRect.Right;
            if (area.Right < left + Width)
            {
                left = watcherRect.Left - Width;
            }
            Location = new Point(left, watcherRect.Top);
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            try
            {
                string category = handler.GetSetting().GetWorkCategory(work);
                using (WdtDb db = new WdtDb(true))
                {
                    db.InsertMemo(time.Ticks, work, category, -1, appPath, txtMemo.Text);
                }
            }
            catch (Exception ex)
            {
                DialogUtil.HandleFailure("メモを保存できませんでした。", ex);
                return;
            }
            Close();
        }
    }
}
