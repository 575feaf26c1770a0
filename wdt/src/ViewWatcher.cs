using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using KfUtil;

namespace WorkdayTimeline
{
    internal partial class ViewWatcher : Form
    {
        private readonly Form viewTrayMenu;
        private readonly ViewDolphin viewDolphin = new ViewDolphin();
        private readonly WdtModelHandler handler = WdtModelHandler.GetInstance();
        private Point mousePoint;
        private Size viewSize;
        private bool folding;
        private bool pinning;
        private bool byUser = true;
        private List<string> workList = new List<string>();
        private WdtModelValue model;
        private WdtSetting setting;

        /// <summary>
        /// Hooks handlers that the designer does not wire; the tray menu is built once here and
        /// reused for every tray click.
        /// </summary>
        internal ViewWatcher()
        {
            InitializeComponent();
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            FormClosing += ViewWatcher_FormClosing;

            viewTrayMenu = new ViewTrayMenu(trayIcon);

            pnlMain.MouseDown += Form_MouseDown;
            pnlMain.MouseMove += Form_MouseMove;
            pnlMain.MouseUp += Form_MouseUp;
            pnlResize.MouseDown += Form_MouseDown;
            pnlResize.MouseMove += pnlResize_MouseMove;
            pnlResize.MouseUp += Form_MouseUp;

            lblExit.MouseEnter += icon_MouseEnter;
            lblExit.MouseLeave += icon_MouseLeave;
            lblFold.MouseEnter += icon_MouseEnter;
            lblFold.MouseLeave += icon_MouseLeave;
            lblPin.MouseEnter += icon_MouseEnter;
            lblPin.MouseLeave += icon_MouseLeave;
            lblFixWork.MouseEnter += icon_MouseEnter;
            lblFixWork.MouseLeave += icon_MouseLeave;
            lblFixCategory.MouseEnter += icon_MouseEnter;
            lblFixCategory.MouseLeave += icon_MouseLeave;

            // Registers this form with Terminater so it is disposed along with the other
            // registered objects.
            Terminater.AddDisposable(this);
        }

        private void ViewWatcher_Load(object sender, EventArgs e)
        {
            // Handlers are attached before Start so that events raised during start-up are not
            // missed.
            handler.errorHandler += errorHandler;
            handler.modelChangeHandler += modelChangeHandler;
            handler.settingChangeHandler += settingChangeHandler;
            handler.Start(this);

            WdtSetting s = GetSetting();
            if (s == null)
            {
                Close();
                return;
            }
            // Must run before SetInitialPosition, which reads this.setting; it also fills the work
            // list on first use.
            settingChangeHandler(s);

            viewSize = s.viewSize;
            folding = s.folding;
            pinning = s.pinning;

            SetInitialPosition();

            // An empty work list opens the settings dialog so the user can define tasks.
            if (s.workList.Count == 0)
            {
                Form f = new ViewSetting();
                f.Show();
            }
        }

        internal void Init()
        {
        }

        private WdtSetting GetSetting()
        {
            try
            {
                return handler.GetSetting();
            }
            catch (Exception e)
            {
                DialogUtil.HandleError("設定ファイルの読み込みに失敗しました。", e);
                return null;
            }
        }

        /// <summary>
        /// Pinning and folding are applied first so that Width and Height are final before the
        /// position is clamped.
        /// </summary>
        private void SetInitialPosition()
        {
            applyPinning();
            applyFolding();

            int x = setting.viewPosition.X;
            int y = setting.viewPosition.Y;

            Rectangle workingArea = Screen.GetWorkingArea(this);
            int width = workingArea.Width;
            int height = workingArea.Height;

            // Only a position past the right or bottom edge is pulled back. With a working-area
            // width of 1920, x = 2000 and Width = 141, x becomes 1779.
            if (width < x)
            {
                x = width - Width;
            }

            if (height < y)
            {
                y = height - Height;
            }

            Left = x;
            Top = y;
        }

        private void applyFolding()
        {
            icon_SetStyle(lblFold, folding);

            btnSetting.Visible = !folding;
            btnMemo.Visible = !folding;
            pnlResize.Visible = !folding;

            SetSize();
        }

        private void applyPinning()
        {
            icon_SetStyle(lblPin, pinning);

            TopMost = pinning;
        }

        private void icon_SetStyle(Label icon, bool check)
        {
            if (check)
            {
                icon.BorderStyle = BorderStyle.Fixed3D;
                icon.BackColor = Color.Lavender;
            }
            else
            {
                icon.BorderStyle = BorderStyle.None;
                icon.BackColor = Color.Transparent;
            }
        }

        private void SetSize()
        {
            SetSize(viewSize.Width, viewSize.Height);
        }

        /// <summary>
        /// Both sides are kept at 20 or more. viewSize always holds the unfolded size, so unfolding
        /// restores it.
        /// </summary>
        private void SetSize(int width, int height)
        {
            width = Math.Max(20, width);
            height = Math.Max(20, height);

            viewSize.Width = width;
            viewSize.Height = height;

            // When folded, only the combo box row is shown: a 29-pixel combo box gives a height of
            // 49. The stored viewSize is unchanged.
            if (folding)
            {
                height = cbWork.Height + 20;
            }
            else
            {
                // Keeps the 16x16 grip in the bottom-right corner.
                pnlResize.Left = width - 16;
                pnlResize.Top = height - 16;
            }

            cbWork.Width = width - 9;

            Width = width;
            Height = height;
        }

        /// <summary>
        /// The handler may raise this off the UI thread, so the work is marshalled onto it.
        /// </summary>
        private void errorHandler(Exception e)
        {
            BeginInvoke((MethodInvoker)(() => errorHandlerInSafeThread(e)));
        }

        private void errorHandlerInSafeThread(Exception e)
        {
            DialogUtil.HandleError("", e);
        }

        private void modelChangeHandler(WdtModelValue model)
        {
            BeginInvoke((MethodInvoker)(() => modelChangeHandlerInSafeThread(model)));
        }

        /// <summary>
        /// byUser stays false while the selection is set here, so cbWork_SelectedIndexChanged does
        /// not send the change back to the handler.
        /// </summary>
        private void modelChangeHandlerInSafeThread(WdtModelValue model)
        {
            byUser = false;
            string work = model.work;
            string appPath = model.appPath;

            if (!model.active)
            {
                cbWork.Enabled = false;
                BackColor = Color.Silver;
            }
            else
            {
                cbWork.Enabled = true;
                BackColor = Color.LightSteelBlue;

                int index = workList.IndexOf(work);
                if (index != -1)
                {
                    cbWork.SelectedIndex = index;
                }

                // 通知表示
                if (!model.newHandle && this.model != null && this.model.work != work)
                {
                    string w = work;
                    Point p = Location;
                    Size s = Size;

                    // The callback runs when the notice closes. If the user closed it rather than
                    // a timeout, this window is brought forward.
                    ViewNotifyWork.CloseHandler h = timeout =>
                                                    {
                                                        if (!timeout)
                                                        {
                                                            ToFront(false);
                                                        }
                                                    };

                    Form f = new ViewNotifyWork(w, p, s, h);
                    f.Show();
                }
            }

            // Assigned only after the comparison above, which needs the previous model.
            this.model = model;

            byUser = true;

            // When a new window takes focus, the form briefly comes forward. timerToBack then
            // sends it back after its 5000 ms interval.
            if (model.newHandle)
            {
                ToFront(true);
                viewDolphin.Show(Left, Top, Width);
            }
        }

        /// <summary>
        /// When pinned, the form is already TopMost and is left as it is. With deactive set, the
        /// form is sent back after the timer interval.
        /// </summary>
        internal void ToFront(bool deactive)
        {
            if (pinning)
            {
                return;
            }

            timerToBack.Enabled = false;

            // Trick to Flip top window
            TopMost = true;
            TopMost = false;

            if (deactive)
            {
                timerToBack.Enabled = true;
            }
        }

        /// <summary>
        /// The combo box is rebuilt only on the first call or when the work list changed, so other
        /// setting changes keep the current list.
        /// </summary>
        private void settingChangeHandler(WdtSetting setting)
        {
            WdtSetting prevSetting = this.setting;
            this.setting = setting;

            byUser = false;
            if (prevSetting == null || !ListUtil.Equals(prevSetting.workList, setting.workList))
            {
                UpdateCbWork();
            }
            byUser = true;
        }

        /// <summary>
        /// Only values that differ from the stored setting are written back. Any failure while
        /// saving is ignored so that closing still goes ahead.
        /// </summary>
        private void ViewWatcher_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                bool changed = false;

                WdtSetting setting = handler.GetSetting();

                if (!setting.viewPosition.Equals(Location))
                {
                    setting.viewPosition = Location;
                    changed = true;
                }

                if (!setting.viewSize.Equals(viewSize))
                {
                    setting.viewSize = viewSize;
                    changed = true;
                }

                if (setting.folding != folding)
                {
                    setting.folding = folding;
                    changed = true;
                }

                if (setting.pinning != pinning)
                {
                    setting.pinning = pinning;
                    changed = true;
                }

                if (changed)
                {
                    handler.ChangeSetting(setting);
                }
            }
            catch
            {
            }

            handler.Dispose();
        }

        private void trayIcon_MouseClick(object sender, MouseEventArgs e)
        {
            ToFront(false);

            // メニューを表示
            int x = Cursor.Position.X;
            int y = Cursor.Position.Y;

            int areaWidth = Screen.GetWorkingArea(this).Width;
            int viewWidth = viewTrayMenu.Width;
            int viewHeight = viewTrayMenu.Height;
            // The menu is kept inside the right edge of the working area. It opens 4 pixels above
            // the cursor if it fits there, otherwise at the cursor. For example, a cursor y of
            // 1000 and a menu height of 200 give y2 = 796.
            int x2 = Math.Min(x, areaWidth - viewWidth);
            int y2 = y - viewHeight - 4 > 0 ? y - viewHeight - 4 : y;

            viewTrayMenu.Show();
            viewTrayMenu.Location = new Point(x2, y2);
            viewTrayMenu.Activate();
        }

        /// <summary>
        /// Any click cancels a pending send-to-back. A left click records the grab point for a drag
        /// or resize, and a right click sends the form back.
        /// </summary>
        private void Form_MouseDown(object sender, MouseEventArgs e)
        {
            timerToBack.Enabled = false;

            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                ToFront(false);

                mousePoint = new Point(e.X, e.Y);
            }

            else if ((e.Button & MouseButtons.Right) == MouseButtons.Right)
            {
                ToBack();
            }
        }

        /// <summary>
        /// mousePoint is the press point within the grip, so the size follows the pointer offset.
        /// Pressing at (5,5) and moving to (15,8) adds 10 to the width and 3 to the height.
        /// </summary>
        private void pnlResize_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                int x = Width + e.X - mousePoint.X;
                int y = Height + e.Y - mousePoint.Y;
                SetSize(x, y);
            }
        }

        /// <summary>
        /// Moves the form by the pointer offset from the press point, so the grabbed spot stays
        /// under the cursor.
        /// </summary>
        private void Form_MouseMove(object sender, MouseEventArgs e)
        {
            if ((e.Button & MouseButtons.Left) == MouseButtons.Left)
            {
                Left += e.X - mousePoint.X;
                Top += e.Y - mousePoint.Y;
            }
        }

        private void Form_MouseUp(object sender, MouseEventArgs e)
        {
        }

        private void btnSetting_Click(object sender, EventArgs e)
        {
            timerToBack.Enabled = false;

            Form f = new ViewWatcherSetting(
                model,
                setting,
                new Rectangle(Location, Size));
            f.Show();
        }

        private void btnMemo_Click(object sender, EventArgs e)
        {
            timerToBack.Enabled = false;

            Form f = new ViewMemoInput(
                model,
                new Rectangle(Location, Size));
            f.Show();
        }

        /// <summary>
        /// Only selections made by the user reach the handler; programmatic ones return early.
        /// </summary>
        private void cbWork_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (!byUser)
            {
                return;
            }

            timerToBack.Enabled = false;

            string work = (string)cbWork.SelectedItem;

            if (work == null)
            {
                return;
            }

            handler.SetWork(work);
        }

        private void icon_MouseEnter(object sender, EventArgs e)
        {
            var label = (Label)sender;
            label.BackColor = Color.Lavender;
        }

        /// <summary>
        /// A checked icon (Fixed3D border) keeps its Lavender highlight after the pointer leaves.
        /// </summary>
        private void icon_MouseLeave(object sender, EventArgs e)
        {
            var label = (Label)sender;

            if (label.BorderStyle == BorderStyle.None)
            {
                label.BackColor = Color.Transparent;
            }
        }

        private void lblFixWork_Click(object sender, EventArgs e)
        {
            bool fixWorking = handler.IsFixedWork();

            handler.FixWork(!fixWorking);
            icon_SetStyle(lblFixWork, !fixWorking);
        }

        /// <summary>
        /// Toggles the category lock. Locking needs a current non-empty task and takes that task's
        /// category. The list is refiltered in either case.
        /// </summary>
        private void lblFixCategory_Click(object sender, EventArgs e)
        {
            string fixedCategory = handler.GetFixedCategory();

            if (fixedCategory != null)
            {
                handler.FixCategory(null);
                icon_SetStyle(lblFixCategory, false);
            }
            else if (model != null && model.work != "")
            {
                fixedCategory = setting.GetWorkCategory(model.work);

                handler.FixCategory(fixedCategory);
                icon_SetStyle(lblFixCategory, true);
            }

            byUser = false;
            UpdateCbWork();
            byUser = true;
        }

        private void lblExit_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Workday Timelineを終了します。\nよろしいですか？", "確認", MessageBoxButtons.YesNo,
                MessageBoxIcon.Question) ==
                DialogResult.No)
            {
                return;
            }
            Application.Exit();
        }

        private void lblPin_Click(object sender, EventArgs e)
        {
            pinning = !pinning;
            applyPinning();
        }

        private void lblFold_Click(object sender, EventArgs e)
        {
            folding = !folding;
            applyFolding();
        }

        /// <summary>
        /// One-shot: the timer is stopped before the form is sent back.
        /// </summary>
        private void timerToBack_Tick(object sender, EventArgs e)
        {
            timerToBack.Enabled = false;
            ToBack();
        }

        private void ToBack()
        {
            if (pinning)
            {
                return;
            }

            TopMost = false;
            SendToBack();
        }

        private void trayIcon_MouseDoubleClick(object sender, MouseEventArgs e)
        {
        }

        private string GetCurrentWork()
        {
            if (model == null)
            {
                return "";
            }

            return model.work;
        }

        private string GetCurrentAppPath()
        {
            if (model == null)
            {
                return "";
            }

            return model.appPath;
        }

        /// <summary>
        /// The selection is restored only if the current task is still in the filtered list;
        /// otherwise nothing is selected.
        /// </summary>
        private void UpdateCbWork()
        {
            string fixedCategory = handler.GetFixedCategory();
            workList = setting.FilterWorkList(fixedCategory);

            cbWork.Items.Clear();
            cbWork.Items.AddRange(workList.ToArray());

            string work = GetCurrentWork();
            if (work != "" && workList.Contains(work))
            {
                cbWork.SelectedItem = work;
            }
        }

        //リソースのクリーンアップを行う
        protected override void Dispose(bool disposing)
        {
            handler.Dispose();

            if (disposing)
            {
                if (components != null)
                    components.Dispose();
                // Mono's NotifyIcon does not join components: left to its finalizer, the tray icon
                // keeps the process from ending.
                trayIcon.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
