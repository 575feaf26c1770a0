using System;
using System.Windows.Forms;

namespace WorkdayTimeline
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.Run(new ViewWatcher());
        }
    }
}
