namespace CreaEnvChecker
{
    partial class MainForm
    {
        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Button btnCheckVersion;
        private System.Windows.Forms.GroupBox grpCheckVersion;
        private System.Windows.Forms.Label lblCheckVersion;
        private System.Windows.Forms.GroupBox grpDownload;
        private System.Windows.Forms.Label lblDesignData;
        private System.Windows.Forms.Button btnDownload;
        private System.Windows.Forms.CheckBox chkBackedUp;
        private System.Windows.Forms.LinkLabel lnkDesignBackup;
        private System.Windows.Forms.Label lblBackup;
        private System.Windows.Forms.LinkLabel lnkXmDataBackup;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.LinkLabel lnkMarkerBackup;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.LinkLabel lnkMasterBackup;
        private System.Windows.Forms.Label label1;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージド リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナーで生成されたコード

        private void InitializeComponent()
        {
            this.btnCheckVersion = new System.Windows.Forms.Button();
            this.grpCheckVersion = new System.Windows.Forms.GroupBox();
            this.lblCheckVersion = new System.Windows.Forms.Label();
            this.grpDownload = new System.Windows.Forms.GroupBox();
            this.lnkXmDataBackup = new System.Windows.Forms.LinkLabel();
            this.label3 = new System.Windows.Forms.Label();
            this.lnkMarkerBackup = new System.Windows.Forms.LinkLabel();
            this.label2 = new System.Windows.Forms.Label();
            this.lnkMasterBackup = new System.Windows.Forms.LinkLabel();
            this.label1 = new System.Windows.Forms.Label();
            this.lnkDesignBackup = new System.Windows.Forms.LinkLabel();
            this.lblBackup = new System.Windows.Forms.Label();
            this.chkBackedUp = new System.Windows.Forms.CheckBox();
            this.lblDesignData = new System.Windows.Forms.Label();
            this.btnDownload = new System.Windows.Forms.Button();
            this.grpCheckVersion.SuspendLayout();
            this.grpDownload.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCheckVersion
            // 
            this.btnCheckVersion.Location = new System.Drawing.Point(380, 31);
            this.btnCheckVersion.Name = "btnCheckVersion";
            this.btnCheckVersion.Size = new System.Drawing.Size(75, 23);
            this.btnCheckVersion.TabIndex = 0;
            this.btnCheckVersion.Text = "チェックする";
            this.btnCheckVersion.UseVisualStyleBackColor = true;
            this.btnCheckVersion.Click += new System.EventHandler(this.btnCheck_Click);
            // 
            // grpCheckVersion
            // 
            this.grpCheckVersion.Controls.Add(this.lblCheckVersion);
            this.grpCheckVersion.Controls.Add(this.btnCheckVersion);
            this.grpCheckVersion.Location = new System.Drawing.Point(15, 12);
            this.grpCheckVersion.Name = "grpCheckVersion";
            this.grpCheckVersion.Size = new System.Drawing.Size(461, 82);
            this.grpCheckVersion.TabIndex = 3;
            this.grpCheckVersion.TabStop = false;
            this.grpCheckVersion.Text = "バージョンチェック";
            // 
            // lblCheckVersion
            // 
            this.lblCheckVersion.AutoSize = true;
            this.lblCheckVersion.Location = new System.Drawing.Point(7, 19);
            this.lblCheckVersion.Name = "lblCheckVersion";
            this.lblCheckVersion.Size = new System.Drawing.Size(331, 48);
            this.lblCheckVersion.TabIndex = 0;
            this.lblCheckVersion.Text = "SQL Server 2017未満の場合は Windows11に更新する前に\r\nSQL Server のバージョンアップが必要です。\r\n\r\n右のボタンをクリックして SQL Serve" +
    "r のバージョンをチェックしてください。";
            // 
            // grpDownload
            // 
            this.grpDownload.Controls.Add(this.lnkXmDataBackup);
            this.grpDownload.Controls.Add(this.label3);
            this.grpDownload.Controls.Add(this.lnkMarkerBackup);
            this.grpDownload.Controls.Add(this.label2);
            this.grpDownload.Controls.Add(this.lnkMasterBackup);
            this.grpDownload.Controls.Add(this.label1);
            this.grpDownload.Controls.Add(this.lnkDesignBackup);
            this.grpDownload.Controls.Add(this.lblBackup);
            this.grpDownload.Controls.Add(this.chkBackedUp);
            this.grpDownload.Controls.Add(this.lblDesignData);
            this.grpDownload.Controls.Add(this.btnDownload);
            this.grpDownload.Enabled = false;
            this.grpDownload.Location = new System.Drawing.Point(15, 100);
            this.grpDownload.Name = "grpDownload";
            this.grpDownload.Size = new System.Drawing.Size(461, 231);
            this.grpDownload.TabIndex = 4;
            this.grpDownload.TabStop = false;
            this.grpDownload.Text = "SQL Server インストーラのダウンロード";
            // 
            // lnkXmDataBackup
            // 
            this.lnkXmDataBackup.AutoSize = true;
            this.lnkXmDataBackup.Location = new System.Drawing.Point(152, 167);
            this.lnkXmDataBackup.Name = "lnkXmDataBackup";
            this.lnkXmDataBackup.Size = new System.Drawing.Size(224, 12);
            this.lnkXmDataBackup.TabIndex = 9;
            this.lnkXmDataBackup.TabStop = true;
            this.lnkXmDataBackup.Text = "[動画マニュアル：XiForm全データのバックアップ]";
            this.lnkXmDataBackup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkXmDataBackup_LinkClicked);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(21, 167);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(87, 12);
            this.label3.TabIndex = 8;
            this.label3.Text = "・XiForm全データ";
            // 
            // lnkMarkerBackup
            // 
            this.lnkMarkerBackup.AutoSize = true;
            this.lnkMarkerBackup.Location = new System.Drawing.Point(152, 143);
            this.lnkMarkerBackup.Name = "lnkMarkerBackup";
            this.lnkMarkerBackup.Size = new System.Drawing.Size(186, 12);
            this.lnkMarkerBackup.TabIndex = 7;
            this.lnkMarkerBackup.TabStop = true;
            this.lnkMarkerBackup.Text = "[動画マニュアル：マーカーのバックアップ]";
            this.lnkMarkerBackup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMarkerBackup_LinkClicked);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(21, 143);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(77, 12);
            this.label2.TabIndex = 6;
            this.label2.Text = "・マーカーデータ";
            // 
            // lnkMasterBackup
            // 
            this.lnkMasterBackup.AutoSize = true;
            this.lnkMasterBackup.Location = new System.Drawing.Point(152, 120);
            this.lnkMasterBackup.Name = "lnkMasterBackup";
            this.lnkMasterBackup.Size = new System.Drawing.Size(184, 12);
            this.lnkMasterBackup.TabIndex = 5;
            this.lnkMasterBackup.TabStop = true;
            this.lnkMasterBackup.Text = "[動画マニュアル：マスターのバックアップ]";
            this.lnkMasterBackup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkMasterBackup_LinkClicked);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(21, 103);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(293, 12);
            this.label1.TabIndex = 4;
            this.label1.Text = "・各種マスター（生地区分、パーツ名、グレーディングルール等）";
            // 
            // lnkDesignBackup
            // 
            this.lnkDesignBackup.AutoSize = true;
            this.lnkDesignBackup.Location = new System.Drawing.Point(152, 76);
            this.lnkDesignBackup.Name = "lnkDesignBackup";
            this.lnkDesignBackup.Size = new System.Drawing.Size(200, 12);
            this.lnkDesignBackup.TabIndex = 3;
            this.lnkDesignBackup.TabStop = true;
            this.lnkDesignBackup.Text = "[動画マニュアル：CADデータのバックアップ]";
            this.lnkDesignBackup.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.lnkDesignBackup_LinkClicked);
            // 
            // lblBackup
            // 
            this.lblBackup.AutoSize = true;
            this.lblBackup.Location = new System.Drawing.Point(7, 15);
            this.lblBackup.Name = "lblBackup";
            this.lblBackup.Size = new System.Drawing.Size(332, 48);
            this.lblBackup.TabIndex = 2;
            this.lblBackup.Text = "SQL Server のバージョンアップ前に必ずバックアップを取得してください。\r\nバックアップ手順がわからない場合は下記リンクを参照ください。\r\nまた、Windows Update を適用し、Wi" +
    "ndows Updateの\r\n指示に従い、Windows 再起動を実施ください。";
            // 
            // chkBackedUp
            // 
            this.chkBackedUp.AutoSize = true;
            this.chkBackedUp.Location = new System.Drawing.Point(209, 199);
            this.chkBackedUp.Name = "chkBackedUp";
            this.chkBackedUp.Size = new System.Drawing.Size(143, 16);
            this.chkBackedUp.TabIndex = 1;
            this.chkBackedUp.Text = "バックアップを取得しました";
            this.chkBackedUp.UseVisualStyleBackColor = true;
            this.chkBackedUp.CheckedChanged += new System.EventHandler(this.chkBackedUp_CheckedChanged);
            // 
            // lblDesignData
            // 
            this.lblDesignData.AutoSize = true;
            this.lblDesignData.Location = new System.Drawing.Point(21, 76);
            this.lblDesignData.Name = "lblDesignData";
            this.lblDesignData.Size = new System.Drawing.Size(77, 12);
            this.lblDesignData.TabIndex = 0;
            this.lblDesignData.Text = "・デザインデータ";
            // 
            // btnDownload
            // 
            this.btnDownload.Enabled = false;
            this.btnDownload.Location = new System.Drawing.Point(380, 195);
            this.btnDownload.Name = "btnDownload";
            this.btnDownload.Size = new System.Drawing.Size(75, 23);
            this.btnDownload.TabIndex = 0;
            this.btnDownload.Text = "ダウンロード";
            this.btnDownload.UseVisualStyleBackColor = true;
            this.btnDownload.Click += new System.EventHandler(this.btnDownload_Click);
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(490, 341);
            this.Controls.Add(this.grpDownload);
            this.Controls.Add(this.grpCheckVersion);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "MainForm";
            this.ShowIcon = false;
            this.Text = "データベースソフトバージョン確認ツール";
            this.grpCheckVersion.ResumeLayout(false);
            this.grpCheckVersion.PerformLayout();
            this.grpDownload.ResumeLayout(false);
            this.grpDownload.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

    }
}
