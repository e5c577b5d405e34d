/*
 * Looks for SQL Server and specific Oracle services on the local machine and reads the version
 * text of each running SQL Server instance. It then sorts the server into one result type and
 * shows that type in a message box. btnCheck_Click drives everything: it walks the service list,
 * updates local flags, then picks one result in a fixed priority order. Only the upgrade-needed
 * Express result enables the download group, where the backup checkbox in turn gates the installer
 * download button. Each step is appended to a text log through WriteLog.
 */
using System;
using System.Configuration;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceProcess;
using System.Text;
using System.Windows.Forms;

namespace CreaEnvChecker
{
    public partial class MainForm : Form
    {
        public MainForm()
        {
            InitializeComponent();

            // Logs the start time in the current culture's format, joined to the message with no
            // separator between them.
            this.WriteLog(DateTime.Now.ToString() + "ツールが起動しました。");
        }

        /// <summary>
        /// チェックボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCheck_Click(object sender, EventArgs e)
        {
            // The button stays disabled for the rest of the session, since nothing in this class
            // enables it again, so each launch performs one check.
            this.btnCheckVersion.Enabled = false;

            // Both flags start true and are only ever cleared, so one instance is enough to clear
            // each. isNewVersion ends false if any instance reports major version 13 or lower.
            // isExpress ends false if any instance's edition line lacks Express.
            bool isNewVersion = true;
            bool isExpress = true;
            // found_instance and oracle_available only ever turn true, while errMessage keeps
            // only the text of the last failure.
            bool found_instance = false;
            bool oracle_available = false;
            bool isErr = false;
            string errMessage = string.Empty;

            this.WriteLog("実行中の データベースサービスを確認します。");

            foreach (ServiceController service in ServiceController.GetServices())
            {
                // Only the default instance's service MSSQLSERVER and the named instances' MSSQL$...
                // are database instances; other MSSQL services such as MSSQLFDLauncher are not.
                if (service.ServiceName == "MSSQLSERVER" || service.ServiceName.StartsWith("MSSQL$"))
                {
                    // The instance name is the text after the first '$', so MSSQL$SQLEXPRESS gives
                    // SQLEXPRESS. MSSQLSERVER has no '$', so IndexOf returns -1, the +1 makes it
                    // 0, and the whole name is used.
                    string instance = service.ServiceName.Substring(service.ServiceName.IndexOf('$') + 1);

                    this.WriteLog("インスタンス名：" + instance + "が見つかりました。");

                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        this.WriteLog("インスタンス名：" + instance + "が実行中です。");

                        SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder();
                        // The dot means the local machine, so this connects to the named instance,
                        // or to the default instance for MSSQLSERVER, on this server with SQL Server
                        // authentication as sa against master. The sa password is the SaPassword
                        // setting in the exe's config file.
                        builder.DataSource = service.ServiceName == "MSSQLSERVER" ? "." : @".\" + instance;
                        builder.IntegratedSecurity = false;
                        builder.InitialCatalog = "master";
                        builder.UserID = "sa";
                        builder.Password = ConfigurationManager.AppSettings["SaPassword"];

                        using (SqlConnection connection = new SqlConnection(builder.ConnectionString))
                        using (SqlCommand command = connection.CreateCommand())
                        {
                            // Starts as four null slots; if the query returns no row they stay
                            // null, the parse below throws, and the catch records the error.
                            string[] versionAndEdition = new string[4];

                            try
                            {
                                //接続
                                connection.Open();

                                command.CommandText = "select @@version";
                                this.WriteLog("select @@version の実行結果");

                                //SqlDataReaderの取得
                                using (SqlDataReader dr = command.ExecuteReader())
                                {
                                    while (dr.Read())
                                    {
                                        versionAndEdition = dr.GetString(0).Split(new string[] { "\n\t" }, StringSplitOptions.None);
                                        foreach (var item in versionAndEdition)
                                        {
                                            this.WriteLog(item);
                                        }
                                    }
                                }
                                // Set before parsing, so an instance that connects but fails to
                                // parse counts as found and also sets isErr; the error result
                                // takes priority anyway.
                                found_instance = true;
                                // Takes the text up to the first dot, then the part after ' - '.
                                // Example: 'Microsoft SQL Server 2014 ... - 12.0.6024.0 (X64)'
                                // becomes '... - 12', then 12; since 12 <= 13, isNewVersion is
                                // cleared. A line with version 14 leaves it true.
                                if (int.Parse(versionAndEdition[0].Substring(0, versionAndEdition[0].IndexOf(".")).Split(new string[] { " - " }, StringSplitOptions.None)[1]) <= 13)
                                {
                                    isNewVersion = false;
                                }
                                // Throws if the split gave fewer than four lines, and the catch
                                // records that as an error.
                                if (!versionAndEdition[3].Contains("Express"))
                                {
                                    isExpress = false;
                                }

                            }
                            catch (Exception e2)
                            {
                                // Connection, query and parse failures are logged and flagged
                                // instead of ending the loop, so the remaining services are still
                                // checked.
                                this.WriteLog(e2.Message);
                                errMessage = e2.Message;
                                isErr = true;
                            }
                            finally
                            {
                                connection.Close();
                            }
                        }
                    }
                    else
                    {
                        this.WriteLog("インスタンス名：" + instance + "が実行中ではありません。");
                    }
                }
                else if (service.ServiceName.Contains("OracleServiceORCL"))
                {
                    // Each of the four fixed Oracle service names is handled the same way: if it
                    // is running it sets oracle_available, and if it is stopped it only logs. A
                    // name already matched by MSSQL is never tested here.
                    this.WriteLog("OracleServiceORCL サービスが見つかりました。");
                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        this.WriteLog("OracleServiceORCL サービスが実行中です。");
                        oracle_available = true;
                    }
                    else
                    {
                        this.WriteLog("OracleServiceORCL サービスが実行されていません。");
                    }
                }
                else if (service.ServiceName.Contains("OracleServiceACS01"))
                {
                    this.WriteLog("OracleServiceACS01 サービスが見つかりました。");
                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        this.WriteLog("OracleServiceACS01 サービスが実行中です。");
                        oracle_available = true;
                    }
                    else
                    {
                        this.WriteLog("OracleServiceACS01 サービスが実行されていません。");
                    }
                }
                else if (service.ServiceName.Contains("OracleServiceXIFORM"))
                {
                    this.WriteLog("OracleServiceXIFORMサービスが見つかりました。");
                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        this.WriteLog("OracleServiceXIFORM サービスが実行中です。");
                        oracle_available = true;
                    }
                    else
                    {
                        this.WriteLog("OracleServiceXIFORM サービスが実行されていません。");
                    }
                }
                else if (service.ServiceName.Contains("OracleServiceXM01"))
                {
                    this.WriteLog("OracleServiceXM01サービスが見つかりました。");
                    if (service.Status == ServiceControllerStatus.Running)
                    {
                        this.WriteLog("OracleServiceXM01 サービスが実行中です。");
                        oracle_available = true;
                    }
                    else
                    {
                        this.WriteLog("OracleServiceXM01 サービスが実行されていません。");
                    }
                }
            }
            // Results are chosen in this order: any error; then SQL Server found, split into mixed
            // with Oracle, no old version, all Express, and otherwise; then Oracle only; then
            // nothing running.
            if (isErr)
            {
                MessageBox.Show(this, "チェック結果：タイプEx" +
                    "\r\n" + errMessage
                    , "バージョンチェック中にエラーが発生しました。");
                return;
            }
            else if (found_instance)
            {
                //タイプ6
                if (oracle_available)
                {
                    // Any running SQL Server instance that parsed, together with any running
                    // listed Oracle service, gives this result before the version is considered.
                    MessageBox.Show(this, "チェック結果：タイプ６" +
                        "\r\nSQL Server とOracle Server が混在しています。" +
                        "\r\n弊社サポートまでご連絡ください。" +
                        "", "チェック結果");
                    return;
                }

                //タイプ1
                else if (isNewVersion)
                {
                    // isNewVersion still being true means no connected instance reported version
                    // 13 or lower, so no upgrade is reported.
                    MessageBox.Show(this, "チェック結果：タイプ１" +
                        "\r\nSQL Server のバージョンアップの必要はありません。"
                        , "チェック結果");
                    return;
                }
                //タイプ2
                else if (isExpress)
                {
                    // Reached when some instance is at version 13 or lower and every instance's
                    // edition line mentions Express.
                    MessageBox.Show(this, "チェック結果：タイプ２" +
                        "\r\nSQL Server のバージョンアップが必要です。" +
                        "\r\nバックアップを取得の上、インストーラをダウンロードし、" +
                        "\r\nSQL Server のバージョンアップを実施してください。"
                        , "チェック結果");

                    // Only this result enables the download group, and its button stays disabled
                    // until the backup checkbox is ticked.
                    this.grpDownload.Enabled = true;
                    return;
                }
                //タイプ3
                else
                {
                    // At least one instance is at version 13 or lower and at least one edition
                    // line lacks Express.
                    MessageBox.Show(this, "チェック結果：タイプ３" +
                        "\r\nSQL Server のバージョンアップが必要ですが、" +
                        "\r\n無償版ではないため、ライセンスの買いなおしが必要な可能性があります。" +
                        "\r\n弊社サポートまたは担当営業までご連絡ください。"
                        , "チェック結果");
                    return;
                }
            }
            //タイプ5
            else if (oracle_available)
            {
                // No SQL Server instance was reached, but a listed Oracle service is running.
                MessageBox.Show(this, "チェック結果：タイプ５" +
                    "\r\n当サーバはOracleサーバです。" +
                    "\r\n弊社サポートまたは担当営業までご連絡ください。"
                    , "チェック結果");
            }
            //タイプ4
            else
            {
                // Also reached when SQL Server services exist but all of them are stopped.
                MessageBox.Show(this, "チェック結果：タイプ４" +
                    "\r\nデータベースが稼働していませんでした。" +
                    "\r\n当ツールはサーバ機で実行いただくようお願いします。"
                    , "チェック結果");
            }
        }

        /// <summary>
        /// ダウンロードボタン押下時
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnDownload_Click(object sender, EventArgs e)
        {
            // With UseShellExecute the address goes to its default handler, which performs the
            // download; this method does not wait for the process or check its result.
            ProcessStartInfo psInfo = new ProcessStartInfo
            {
                FileName = @"https://downloads.example/shared/download/SQLEXPRADV_x64_JPN.exe",
                UseShellExecute = true
            };

            this.WriteLog(psInfo.FileName + "をダウンロードします。");

            Process.Start(psInfo);
        }

        /// <summary>
        /// バックアップを取得ボタンチェック変更イベント
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void chkBackedUp_CheckedChanged(object sender, EventArgs e)
        {
            // Ticking the backup confirmation enables the download button, and unticking it
            // disables the button again.
            this.btnDownload.Enabled = this.chkBackedUp.Checked;
        }

        /// <summary>
        /// リンクラベル押下時イベント（設計データ）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkDesignBackup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Opens its tutorial video through the shell; the other link handlers differ from this
            // one only in the address.
            ProcessStartInfo url = new ProcessStartInfo
            {
                FileName = "https://youtu.be/UH8YFj8JWm4",
                UseShellExecute = true

            };
            Process.Start(url);
        }

        /// <summary>
        /// リンクラベル押下時イベント（マスター）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkMasterBackup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessStartInfo url = new ProcessStartInfo
            {
                FileName = "https://youtu.be/ObPVrbgI9Bc",
                UseShellExecute = true

            };
            Process.Start(url);
        }

        /// <summary>
        /// リンクラベル押下時イベント（マーカー）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkMarkerBackup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessStartInfo url = new ProcessStartInfo
            {
                FileName = "https://youtu.be/T8HW2JX1KqU",
                UseShellExecute = true

            };
            Process.Start(url);
        }

        /// <summary>
        /// リンクラベル押下時イベント（ｘｍデータ）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkXmDataBackup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessStartInfo url = new ProcessStartInfo
            {
                FileName = "https://youtu.be/IYLm-O8iTao",
                UseShellExecute = true

            };
            Process.Start(url);
        }

        /// <summary>
        /// リンクラベル押下時イベント（XMレイアウト）
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void lnkLayoutBackup_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            ProcessStartInfo url = new ProcessStartInfo
            {
                FileName = "https://youtu.be/rezgcYCTAyw",
                UseShellExecute = true

            };
            Process.Start(url);
        }

        /// <summary>
        /// ログ出力
        /// </summary>
        /// <param name="log">ログ</param>
        private void WriteLog(string log)
        {
            // The path is relative, so the log is written to the process's current working
            // directory.
            string path = "CreaDbVerCheckLog.txt";
            // Any file error is swallowed, so a logging failure never interrupts the check.
            try
            {
                // The file is opened in append mode and closed on every call, so entries from
                // earlier runs are kept and each line is on disk before the next step.
                using (StreamWriter sw = new StreamWriter(path, true, Encoding.GetEncoding("Shift_JIS")))
                {
                    //ファイルに書き込む
                    sw.WriteLine(log);
                }
            }
            catch { }
        }
    }
}
