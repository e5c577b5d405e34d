// The program's jobs through MainForm, as Program joins it.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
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

        /// <summary>Clicks the button and gives the caption and text of the message box it shows.</summary>
        private static string[] ClickAndReadDialog(Button button)
        {
            string[] dialog = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>()
                        .FirstOrDefault(f => f.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm");
                    if (box == null) return;
                    timer.Stop();
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    dialog = new[] { box.Text, (string)text.GetValue(box) };
                    box.Close();
                };
                timer.Start();
                button.PerformClick();
            }
            return dialog;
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

        // Each case is one service list and the result the check must show for it.
        [TestCase("", "チェック結果：タイプ４", null, TestName = "Check_NothingRunning_Type4")]
        [TestCase("OracleServiceORCL Running\nOracleServiceXM01 Running\nMSSQL$STD2017 Stopped",
            "チェック結果：タイプ５", "インスタンス名：STD2017が実行中ではありません。", TestName = "Check_OracleOnly_Type5")]
        public void Check_ShowsResultOfServiceList(string services, string expected, string logLine)
        {
            string servicesFile = Path.Combine(directory, "services.txt");
            File.WriteAllText(servicesFile, services);
            Environment.SetEnvironmentVariable("CREA_SERVICES_FILE", servicesFile);
            using (var form = new MainForm())
            {
                form.Show();
                Button check = Find<Button>(form, "btnCheckVersion");

                string[] dialog = ClickAndReadDialog(check);

                Assert.AreEqual("チェック結果", dialog[0]);
                StringAssert.StartsWith(expected, dialog[1]);
                Assert.IsFalse(Find<GroupBox>(form, "grpDownload").Enabled);
                Assert.Contains("実行中の データベースサービスを確認します。", Log());
                if (logLine != null) Assert.Contains(logLine, Log());
            }
        }
    }
}
