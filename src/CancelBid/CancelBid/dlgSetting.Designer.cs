namespace CancelBid
{
    partial class dlgSetting
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblYahooJapanID = new System.Windows.Forms.Label();
            this.lstYahooJapanID = new System.Windows.Forms.ListBox();
            this.lblID = new System.Windows.Forms.Label();
            this.txtYahooJapanID = new System.Windows.Forms.TextBox();
            this.lblPassword = new System.Windows.Forms.Label();
            this.txtPassword = new System.Windows.Forms.TextBox();
            this.btnAdd = new System.Windows.Forms.Button();
            this.btnRemove = new System.Windows.Forms.Button();
            this.lblTotalGoodRating = new System.Windows.Forms.Label();
            this.nudTotalGoodRating = new System.Windows.Forms.NumericUpDown();
            this.lblTotalBadRating = new System.Windows.Forms.Label();
            this.nudTotalBadRating = new System.Windows.Forms.NumericUpDown();
            this.chkBlacklist = new System.Windows.Forms.CheckBox();
            this.lblIntervalCheckInterval = new System.Windows.Forms.Label();
            this.nudIntervalCheckInterval = new System.Windows.Forms.NumericUpDown();
            this.chkHighestLimitedInterval = new System.Windows.Forms.CheckBox();
            this.chkCancelEnableInterval = new System.Windows.Forms.CheckBox();
            this.lblCriticalTime = new System.Windows.Forms.Label();
            this.nudCriticalTime = new System.Windows.Forms.NumericUpDown();
            this.lblWatchCriticalInterval = new System.Windows.Forms.Label();
            this.nudWatchCriticalInterval = new System.Windows.Forms.NumericUpDown();
            this.chkHighestLimitedCritical = new System.Windows.Forms.CheckBox();
            this.chkCancelEnableCritical = new System.Windows.Forms.CheckBox();
            this.lblDeadZone = new System.Windows.Forms.Label();
            this.nudDeadZone = new System.Windows.Forms.NumericUpDown();
            this.lblRetryMaximum = new System.Windows.Forms.Label();
            this.nudRetryMaximum = new System.Windows.Forms.NumericUpDown();
            this.lblRetryInterval = new System.Windows.Forms.Label();
            this.nudRetryInterval = new System.Windows.Forms.NumericUpDown();
            this.lblWaitYDNApi = new System.Windows.Forms.Label();
            this.nudWaitYDNApi = new System.Windows.Forms.NumericUpDown();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudTotalGoodRating)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTotalBadRating)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudIntervalCheckInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCriticalTime)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWatchCriticalInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDeadZone)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRetryMaximum)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRetryInterval)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWaitYDNApi)).BeginInit();
            this.SuspendLayout();
            // 
            // lblYahooJapanID
            // 
            this.lblYahooJapanID.AutoSize = true;
            this.lblYahooJapanID.Location = new System.Drawing.Point(12, 12);
            this.lblYahooJapanID.Name = "lblYahooJapanID";
            this.lblYahooJapanID.Text = "Yahoo JAPAN ID（選択したIDを使用）：";
            // 
            // lstYahooJapanID
            // 
            this.lstYahooJapanID.Location = new System.Drawing.Point(12, 32);
            this.lstYahooJapanID.Name = "lstYahooJapanID";
            this.lstYahooJapanID.Size = new System.Drawing.Size(200, 94);
            this.lstYahooJapanID.SelectedIndexChanged += new System.EventHandler(this.lstYahooJapanID_SelectedIndexChanged);
            this.lstYahooJapanID.TabIndex = 1;
            // 
            // lblID
            // 
            this.lblID.AutoSize = true;
            this.lblID.Location = new System.Drawing.Point(225, 35);
            this.lblID.Name = "lblID";
            this.lblID.Text = "ID：";
            // 
            // txtYahooJapanID
            // 
            this.txtYahooJapanID.Location = new System.Drawing.Point(310, 32);
            this.txtYahooJapanID.Name = "txtYahooJapanID";
            this.txtYahooJapanID.Size = new System.Drawing.Size(170, 22);
            this.txtYahooJapanID.TabIndex = 3;
            // 
            // lblPassword
            // 
            this.lblPassword.AutoSize = true;
            this.lblPassword.Location = new System.Drawing.Point(225, 65);
            this.lblPassword.Name = "lblPassword";
            this.lblPassword.Text = "パスワード：";
            // 
            // txtPassword
            // 
            this.txtPassword.Location = new System.Drawing.Point(310, 62);
            this.txtPassword.Name = "txtPassword";
            this.txtPassword.Size = new System.Drawing.Size(170, 22);
            this.txtPassword.PasswordChar = '*';
            this.txtPassword.TabIndex = 5;
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(310, 95);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(80, 25);
            this.btnAdd.Text = "追加(&A)";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            this.btnAdd.TabIndex = 6;
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(400, 95);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(80, 25);
            this.btnRemove.Text = "削除(&D)";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            this.btnRemove.TabIndex = 7;
            // 
            // lblTotalGoodRating
            // 
            this.lblTotalGoodRating.AutoSize = true;
            this.lblTotalGoodRating.Location = new System.Drawing.Point(12, 145);
            this.lblTotalGoodRating.Name = "lblTotalGoodRating";
            this.lblTotalGoodRating.Text = "良い評価の合計がこれ未満の入札者を許可しない：";
            // 
            // nudTotalGoodRating
            // 
            this.nudTotalGoodRating.Location = new System.Drawing.Point(400, 143);
            this.nudTotalGoodRating.Name = "nudTotalGoodRating";
            this.nudTotalGoodRating.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.nudTotalGoodRating.Size = new System.Drawing.Size(80, 22);
            this.nudTotalGoodRating.TabIndex = 9;
            // 
            // lblTotalBadRating
            // 
            this.lblTotalBadRating.AutoSize = true;
            this.lblTotalBadRating.Location = new System.Drawing.Point(12, 175);
            this.lblTotalBadRating.Name = "lblTotalBadRating";
            this.lblTotalBadRating.Text = "悪い評価の合計がこれを超える入札者を許可しない：";
            // 
            // nudTotalBadRating
            // 
            this.nudTotalBadRating.Location = new System.Drawing.Point(400, 173);
            this.nudTotalBadRating.Name = "nudTotalBadRating";
            this.nudTotalBadRating.Maximum = new decimal(new int[] { 999999, 0, 0, 0 });
            this.nudTotalBadRating.Size = new System.Drawing.Size(80, 22);
            this.nudTotalBadRating.TabIndex = 11;
            // 
            // chkBlacklist
            // 
            this.chkBlacklist.AutoSize = true;
            this.chkBlacklist.Location = new System.Drawing.Point(12, 203);
            this.chkBlacklist.Name = "chkBlacklist";
            this.chkBlacklist.Text = "取り消した入札者をブラックリストに登録する";
            this.chkBlacklist.TabIndex = 12;
            // 
            // lblIntervalCheckInterval
            // 
            this.lblIntervalCheckInterval.AutoSize = true;
            this.lblIntervalCheckInterval.Location = new System.Drawing.Point(12, 240);
            this.lblIntervalCheckInterval.Name = "lblIntervalCheckInterval";
            this.lblIntervalCheckInterval.Text = "インターバルチェックの間隔（分、0で停止）：";
            // 
            // nudIntervalCheckInterval
            // 
            this.nudIntervalCheckInterval.Location = new System.Drawing.Point(400, 238);
            this.nudIntervalCheckInterval.Name = "nudIntervalCheckInterval";
            this.nudIntervalCheckInterval.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.nudIntervalCheckInterval.Size = new System.Drawing.Size(80, 22);
            this.nudIntervalCheckInterval.TabIndex = 14;
            // 
            // chkHighestLimitedInterval
            // 
            this.chkHighestLimitedInterval.AutoSize = true;
            this.chkHighestLimitedInterval.Location = new System.Drawing.Point(30, 266);
            this.chkHighestLimitedInterval.Name = "chkHighestLimitedInterval";
            this.chkHighestLimitedInterval.Text = "最高額入札者のみチェックする";
            this.chkHighestLimitedInterval.TabIndex = 15;
            // 
            // chkCancelEnableInterval
            // 
            this.chkCancelEnableInterval.AutoSize = true;
            this.chkCancelEnableInterval.Location = new System.Drawing.Point(260, 266);
            this.chkCancelEnableInterval.Name = "chkCancelEnableInterval";
            this.chkCancelEnableInterval.Text = "入札を取り消す（外すとログのみ）";
            this.chkCancelEnableInterval.TabIndex = 16;
            // 
            // lblCriticalTime
            // 
            this.lblCriticalTime.AutoSize = true;
            this.lblCriticalTime.Location = new System.Drawing.Point(12, 303);
            this.lblCriticalTime.Name = "lblCriticalTime";
            this.lblCriticalTime.Text = "クリティカルチェック（終了の何分前から、0で停止）：";
            // 
            // nudCriticalTime
            // 
            this.nudCriticalTime.Location = new System.Drawing.Point(400, 301);
            this.nudCriticalTime.Name = "nudCriticalTime";
            this.nudCriticalTime.Maximum = new decimal(new int[] { 1440, 0, 0, 0 });
            this.nudCriticalTime.Size = new System.Drawing.Size(80, 22);
            this.nudCriticalTime.TabIndex = 18;
            // 
            // lblWatchCriticalInterval
            // 
            this.lblWatchCriticalInterval.AutoSize = true;
            this.lblWatchCriticalInterval.Location = new System.Drawing.Point(30, 333);
            this.lblWatchCriticalInterval.Name = "lblWatchCriticalInterval";
            this.lblWatchCriticalInterval.Text = "終了時刻の確認間隔（秒）：";
            // 
            // nudWatchCriticalInterval
            // 
            this.nudWatchCriticalInterval.Location = new System.Drawing.Point(400, 331);
            this.nudWatchCriticalInterval.Name = "nudWatchCriticalInterval";
            this.nudWatchCriticalInterval.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.nudWatchCriticalInterval.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
            this.nudWatchCriticalInterval.Size = new System.Drawing.Size(80, 22);
            this.nudWatchCriticalInterval.TabIndex = 20;
            // 
            // chkHighestLimitedCritical
            // 
            this.chkHighestLimitedCritical.AutoSize = true;
            this.chkHighestLimitedCritical.Location = new System.Drawing.Point(30, 359);
            this.chkHighestLimitedCritical.Name = "chkHighestLimitedCritical";
            this.chkHighestLimitedCritical.Text = "最高額入札者のみチェックする";
            this.chkHighestLimitedCritical.TabIndex = 21;
            // 
            // chkCancelEnableCritical
            // 
            this.chkCancelEnableCritical.AutoSize = true;
            this.chkCancelEnableCritical.Location = new System.Drawing.Point(260, 359);
            this.chkCancelEnableCritical.Name = "chkCancelEnableCritical";
            this.chkCancelEnableCritical.Text = "入札を取り消す（外すとログのみ）";
            this.chkCancelEnableCritical.TabIndex = 22;
            // 
            // lblDeadZone
            // 
            this.lblDeadZone.AutoSize = true;
            this.lblDeadZone.Location = new System.Drawing.Point(12, 396);
            this.lblDeadZone.Name = "lblDeadZone";
            this.lblDeadZone.Text = "終了直前のチェックしない時間（秒）：";
            // 
            // nudDeadZone
            // 
            this.nudDeadZone.Location = new System.Drawing.Point(400, 394);
            this.nudDeadZone.Name = "nudDeadZone";
            this.nudDeadZone.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.nudDeadZone.Size = new System.Drawing.Size(80, 22);
            this.nudDeadZone.TabIndex = 24;
            // 
            // lblRetryMaximum
            // 
            this.lblRetryMaximum.AutoSize = true;
            this.lblRetryMaximum.Location = new System.Drawing.Point(12, 426);
            this.lblRetryMaximum.Name = "lblRetryMaximum";
            this.lblRetryMaximum.Text = "通信エラーのリトライ回数：";
            // 
            // nudRetryMaximum
            // 
            this.nudRetryMaximum.Location = new System.Drawing.Point(400, 424);
            this.nudRetryMaximum.Name = "nudRetryMaximum";
            this.nudRetryMaximum.Maximum = new decimal(new int[] { 100, 0, 0, 0 });
            this.nudRetryMaximum.Size = new System.Drawing.Size(80, 22);
            this.nudRetryMaximum.TabIndex = 26;
            // 
            // lblRetryInterval
            // 
            this.lblRetryInterval.AutoSize = true;
            this.lblRetryInterval.Location = new System.Drawing.Point(12, 456);
            this.lblRetryInterval.Name = "lblRetryInterval";
            this.lblRetryInterval.Text = "リトライの間隔（秒）：";
            // 
            // nudRetryInterval
            // 
            this.nudRetryInterval.Location = new System.Drawing.Point(400, 454);
            this.nudRetryInterval.Name = "nudRetryInterval";
            this.nudRetryInterval.Maximum = new decimal(new int[] { 3600, 0, 0, 0 });
            this.nudRetryInterval.Size = new System.Drawing.Size(80, 22);
            this.nudRetryInterval.TabIndex = 28;
            // 
            // lblWaitYDNApi
            // 
            this.lblWaitYDNApi.AutoSize = true;
            this.lblWaitYDNApi.Location = new System.Drawing.Point(12, 486);
            this.lblWaitYDNApi.Name = "lblWaitYDNApi";
            this.lblWaitYDNApi.Text = "API呼び出しの間隔（ミリ秒）：";
            // 
            // nudWaitYDNApi
            // 
            this.nudWaitYDNApi.Location = new System.Drawing.Point(400, 484);
            this.nudWaitYDNApi.Name = "nudWaitYDNApi";
            this.nudWaitYDNApi.Maximum = new decimal(new int[] { 60000, 0, 0, 0 });
            this.nudWaitYDNApi.Size = new System.Drawing.Size(80, 22);
            this.nudWaitYDNApi.TabIndex = 30;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(314, 525);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(80, 25);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            this.btnOK.TabIndex = 31;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(400, 525);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(80, 25);
            this.btnCancel.Text = "キャンセル";
            this.btnCancel.TabIndex = 32;
            // 
            // dlgSetting
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(494, 562);
            this.Controls.Add(this.lblYahooJapanID);
            this.Controls.Add(this.lstYahooJapanID);
            this.Controls.Add(this.lblID);
            this.Controls.Add(this.txtYahooJapanID);
            this.Controls.Add(this.lblPassword);
            this.Controls.Add(this.txtPassword);
            this.Controls.Add(this.btnAdd);
            this.Controls.Add(this.btnRemove);
            this.Controls.Add(this.lblTotalGoodRating);
            this.Controls.Add(this.nudTotalGoodRating);
            this.Controls.Add(this.lblTotalBadRating);
            this.Controls.Add(this.nudTotalBadRating);
            this.Controls.Add(this.chkBlacklist);
            this.Controls.Add(this.lblIntervalCheckInterval);
            this.Controls.Add(this.nudIntervalCheckInterval);
            this.Controls.Add(this.chkHighestLimitedInterval);
            this.Controls.Add(this.chkCancelEnableInterval);
            this.Controls.Add(this.lblCriticalTime);
            this.Controls.Add(this.nudCriticalTime);
            this.Controls.Add(this.lblWatchCriticalInterval);
            this.Controls.Add(this.nudWatchCriticalInterval);
            this.Controls.Add(this.chkHighestLimitedCritical);
            this.Controls.Add(this.chkCancelEnableCritical);
            this.Controls.Add(this.lblDeadZone);
            this.Controls.Add(this.nudDeadZone);
            this.Controls.Add(this.lblRetryMaximum);
            this.Controls.Add(this.nudRetryMaximum);
            this.Controls.Add(this.lblRetryInterval);
            this.Controls.Add(this.nudRetryInterval);
            this.Controls.Add(this.lblWaitYDNApi);
            this.Controls.Add(this.nudWaitYDNApi);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgSetting";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "設定";
            this.Load += new System.EventHandler(this.dlgSetting_Load);
            ((System.ComponentModel.ISupportInitialize)(this.nudTotalGoodRating)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudTotalBadRating)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudIntervalCheckInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudCriticalTime)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWatchCriticalInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudDeadZone)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRetryMaximum)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudRetryInterval)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nudWaitYDNApi)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblYahooJapanID;
        private System.Windows.Forms.ListBox lstYahooJapanID;
        private System.Windows.Forms.Label lblID;
        private System.Windows.Forms.TextBox txtYahooJapanID;
        private System.Windows.Forms.Label lblPassword;
        private System.Windows.Forms.TextBox txtPassword;
        private System.Windows.Forms.Button btnAdd;
        private System.Windows.Forms.Button btnRemove;
        private System.Windows.Forms.Label lblTotalGoodRating;
        private System.Windows.Forms.NumericUpDown nudTotalGoodRating;
        private System.Windows.Forms.Label lblTotalBadRating;
        private System.Windows.Forms.NumericUpDown nudTotalBadRating;
        private System.Windows.Forms.CheckBox chkBlacklist;
        private System.Windows.Forms.Label lblIntervalCheckInterval;
        private System.Windows.Forms.NumericUpDown nudIntervalCheckInterval;
        private System.Windows.Forms.CheckBox chkHighestLimitedInterval;
        private System.Windows.Forms.CheckBox chkCancelEnableInterval;
        private System.Windows.Forms.Label lblCriticalTime;
        private System.Windows.Forms.NumericUpDown nudCriticalTime;
        private System.Windows.Forms.Label lblWatchCriticalInterval;
        private System.Windows.Forms.NumericUpDown nudWatchCriticalInterval;
        private System.Windows.Forms.CheckBox chkHighestLimitedCritical;
        private System.Windows.Forms.CheckBox chkCancelEnableCritical;
        private System.Windows.Forms.Label lblDeadZone;
        private System.Windows.Forms.NumericUpDown nudDeadZone;
        private System.Windows.Forms.Label lblRetryMaximum;
        private System.Windows.Forms.NumericUpDown nudRetryMaximum;
        private System.Windows.Forms.Label lblRetryInterval;
        private System.Windows.Forms.NumericUpDown nudRetryInterval;
        private System.Windows.Forms.Label lblWaitYDNApi;
        private System.Windows.Forms.NumericUpDown nudWaitYDNApi;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
