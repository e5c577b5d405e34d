// The program's jobs through MainForm, as Program joins it.
// The SQL Server cases need the stand-in stubs/sqlserver.py running with stubs/sqlserver.json (tests/run.sh starts it).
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
    /// <summary>
    /// Windows Forms controls and the modal message box run on this thread's message loop, so the
    /// fixture runs in a single-threaded apartment.
    /// </summary>
    [TestFixture, Apartment(ApartmentState.STA)]
    public class MainFormTests
    {
        /// <summary>
        /// Each test gets its own empty folder, so log lines and service lists from earlier tests
        /// never show up in the files a test reads.
        /// </summary>
        private string directory;

        [SetUp]
        public void SetUp()
        {
            directory = Path.Combine(Path.GetTempPath(), "crea-test-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(directory);
            // Log() opens the log by a relative name, so making the new folder current is what
            // lets it find the file there.
            Environment.CurrentDirectory = directory;
        }

        [TearDown]
        public void TearDown()
        {
            // The current directory is moved out of the folder before the folder and its contents
            // are deleted.
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(directory, true);
        }

        private static string[] Log()
        {
            // The log is decoded as Shift_JIS so its Japanese text compares equal to the literals
            // in the assertions.
            return File.ReadAllLines("CreaDbVerCheckLog.txt", Encoding.GetEncoding("Shift_JIS"));
        }

        private static T Find<T>(Form form, string name) where T : Control
        {
            // The search goes through nested controls too, and Single throws on zero or several
            // matches, so a renamed or duplicated control fails the test.
            return (T)form.Controls.Find(name, true).Single();
        }

        /// <summary>Clicks the button and gives the caption and text of the message box it shows.</summary>
        private static string[] ClickAndReadDialog(Button button)
        {
            // PerformClick does not return while the modal box is open, so the timer is what ends
            // it. The timer ticks inside the box's own message loop, reads the caption and text,
            // and closes the box, which lets the click return. If no box ever opens, dialog stays
            // null.
            string[] dialog = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 100 })
            {
                timer.Tick += (s, e) =>
                {
                    Form box = Application.OpenForms.Cast<Form>()
                        .FirstOrDefault(f => f.GetType().FullName == "System.Windows.Forms.MessageBox+MessageBoxForm");
                    // Ticks that come before the box opens just wait for the next one.
                    if (box == null) return;
                    timer.Stop();
                    // The shown text is not a public property of the box form, so it is read from
                    // its private field.
                    FieldInfo text = box.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                    // Index 0 holds the caption and index 1 holds the message text.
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
            // The defaults are the opposite of what the test expects, so the assertions fail if
            // the tick never ran.
            bool checkEnabled = false, downloadEnabled = true;
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            // Invoking the entry point blocks, so after 200 ms this tick reads the open window's
            // state and closes it. Closing the window lets the invoke return.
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
            // Single holds because the folder is new, so the start line is the only line in the
            // log.
            StringAssert.EndsWith("ツールが起動しました。", Log().Single());
        }

        // Each case is one service list and the result the check must show for it.
        [TestCase("", "チェック結果：タイプ４", null, TestName = "Check_NothingRunning_Type4")]
        [TestCase("OracleServiceORCL Running\nOracleServiceXM01 Running\nMSSQL$STD2017 Stopped",
            "チェック結果：タイプ５", "インスタンス名：STD2017が実行中ではありません。", TestName = "Check_OracleOnly_Type5")]
        [TestCase("MSSQL$STD2017 Running", "チェック結果：タイプ１",
            "Microsoft SQL Server 2017 (RTM) - 14.0.1000.169 (X64) ", TestName = "Check_Sql2017_Type1")]
        [TestCase("MSSQL$EXPRESS2016 Running", "チェック結果：タイプ２",
            "Express Edition (64-bit) on Windows 10 Pro 10.0 <X64> (Build 19045: )", TestName = "Check_Express2016_Type2")]
        [TestCase("MSSQL$STD2016 Running", "チェック結果：タイプ３", "select @@version の実行結果", TestName = "Check_Standard2016_Type3")]
        [TestCase("MSSQL$EXPRESS2016 Running\nOracleServiceACS01 Running", "チェック結果：タイプ６",
            "OracleServiceACS01 サービスが実行中です。", TestName = "Check_SqlAndOracle_Type6")]
        [TestCase("MSSQLSERVER Running", "チェック結果：タイプ１",
            "Microsoft SQL Server 2019 (RTM) - 15.0.2000.5 (X64) ", TestName = "Check_DefaultInstance_Type1")]
        [TestCase("MSSQLFDLauncher Running\nMSSQL$EXPRESS2016 Running", "チェック結果：タイプ２", null, TestName = "Check_OtherMssqlService_NotAnInstance")]
        [TestCase("MSSQL$OTHERPW Running", "チェック結果：タイプEx\r\nLogin failed for user 'sa'.",
            "Login failed for user 'sa'.", TestName = "Check_WrongPassword_Error")]
        public void Check_ShowsResultOfServiceList(string services, string expected, string logLine)
        {
            string servicesFile = Path.Combine(directory, "services.txt");
            File.WriteAllText(servicesFile, services);
            // GetServices reads the path in this variable ahead of its fallback file. An empty
            // list writes an empty file, which means no services.
            Environment.SetEnvironmentVariable("CREA_SERVICES_FILE", servicesFile);
            using (var form = new MainForm())
            {
                form.Show();
                Button check = Find<Button>(form, "btnCheckVersion");

                string[] dialog = ClickAndReadDialog(check);

                // Error results contain "Ex" and get the error caption. For example,
                // "チェック結果：タイプEx\r\nLogin failed…" expects "バージョンチェック中にエラーが発生しました。", while
                // "チェック結果：タイプ４" expects "チェック結果".
                Assert.AreEqual(expected.Contains("Ex") ? "バージョンチェック中にエラーが発生しました。" : "チェック結果", dialog[0]);
                StringAssert.StartsWith(expected, dialog[1]);
                // Only results ending in the full-width ２ enable downloading. Both the Express2016
                // and the MSSQLFDLauncher cases expect it enabled.
                Assert.AreEqual(expected.EndsWith("２"), Find<GroupBox>(form, "grpDownload").Enabled);
                Assert.Contains("実行中の データベースサービスを確認します。", Log());
                // A null logLine checks only the common line written at the start of each check.
                if (logLine != null) Assert.Contains(logLine, Log());
            }
        }

        [Test]
        public void BackupCheckbox_GatesDownloadButton()
        {
            using (var form = new MainForm())
            {
                form.Show();
                // The group is enabled by hand, since otherwise only a type ２ check result enables
                // it.
                Find<GroupBox>(form, "grpDownload").Enabled = true;
                CheckBox backup = Find<CheckBox>(form, "chkBackedUp");
                Button download = Find<Button>(form, "btnDownload");

                backup.Checked = true;
                Assert.IsTrue(download.Enabled);
                backup.Checked = false;
                Assert.IsFalse(download.Enabled);
            }
        }

        // Mono never hands the address to a URL handler, so Process.Start throws after the log line.
        [Test]
        public void Download_LogsAddressAndStartsIt()
        {
            using (var form = new MainForm())
            {
                form.Show();
                // Downloading is opened up by hand: the group is enabled and the backup box is
                // ticked, which the previous test shows enables the button.
                Find<GroupBox>(form, "grpDownload").Enabled = true;
                Find<CheckBox>(form, "chkBackedUp").Checked = true;

                Assert.Throws<System.ComponentModel.Win32Exception>(() => Find<Button>(form, "btnDownload").PerformClick());
                Assert.AreEqual("https://downloads.example/shared/download/SQLEXPRADV_x64_JPN.exeをダウンロードします。", Log().Last());
            }
        }
    }
}
