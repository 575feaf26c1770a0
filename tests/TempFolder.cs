using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WorkdayTimeline.Tests
{
    /// <summary>
    /// Runs each test in a fresh working folder, since the code reads and writes relative names.
    /// </summary>
    public class TempFolder : IDisposable
    {
        private readonly string previous = Directory.GetCurrentDirectory();
        protected readonly string folder =
            Path.Combine(Path.GetTempPath(), "wdt-test-" + Guid.NewGuid().ToString("N"));

        public TempFolder()
        {
            Directory.CreateDirectory(folder);
            Directory.SetCurrentDirectory(folder);
        }

        /// <summary>
        /// Makes and shows a form while a timer closes each error dialog; the form must have
        /// closed itself. Gives the number of dialogs.
        /// </summary>
        protected static int ClosesAfterTheErrors(Func<Form> create)
        {
            int errors = 0;
            using (Timer ok = new Timer { Interval = 200 }) {
                ok.Tick += delegate {
                    foreach (Form dialog in Application.OpenForms.Cast<Form>().Where(f => f.Text == "エラー").ToList()) {
                        errors++;
                        dialog.Close();
                    }
                };
                ok.Start();
                using (Form form = create()) {
                    form.Show();
                    Assert.True(form.IsDisposed);
                }
            }
            return errors;
        }

        public virtual void Dispose()
        {
            Directory.SetCurrentDirectory(previous);
            Directory.Delete(folder, true);
        }
    }
}
