// The program's jobs through MainForm, as Program joins it.
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using CreaEnvChecker;
using NUnit.Framework;

namespace CreaDbVersionChecker.Tests
{
    [TestFixture, Apartment(ApartmentState.STA)]
    public class MainFormTests
    {
        private string directory;

        [SetUp]
        public void SetUp()
        {
            directory = Path.Combine(Path.GetTempPath(), "crea-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            Environment.CurrentDirectory = directory;
        }

        [TearDown]
        public void TearDown()
        {
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(directory, true);
        }

        private static string[] Log()
        {
            return File.ReadAllLines("CreaDbVerCheckLog.txt", Encoding.GetEncoding("Shift_JIS"));
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true).Single();
        }

        [Test]
        public void Start_OpensMainWindowAndLogsStart()
        {
            string title = null;
            bool checkEnabled = false, downloadEnabled = true;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                timer.Stop();
                Form form = Application.OpenForms[0];
                title = form.Text;
                checkEnabled = Find<Button>(form, "btnCheckVersion").Enabled;
                downloadEnabled = Find<GroupBox>(form, "grpDownload").Enabled;
                form.Close();
            };
            timer.Start();

            typeof(MainForm).Assembly.EntryPoint.Invoke(null, null);

            Assert.AreEqual("データベースソフトバージョン確認ツール", title);
            Assert.IsTrue(checkEnabled);
            Assert.IsFalse(downloadEnabled);
            StringAssert.EndsWith("ツールが起動しました。", Log().Single());
        }
    }
}
