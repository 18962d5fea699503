namespace CancelBid
{
    partial class dlgYDN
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
            this.lblAppid = new System.Windows.Forms.Label();
            this.txtAppid = new System.Windows.Forms.TextBox();
            this.lblConsumerKey = new System.Windows.Forms.Label();
            this.txtConsumerKey = new System.Windows.Forms.TextBox();
            this.lblConsumerSecret = new System.Windows.Forms.Label();
            this.txtConsumerSecret = new System.Windows.Forms.TextBox();
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // lblAppid
            // 
            this.lblAppid.AutoSize = true;
            this.lblAppid.Location = new System.Drawing.Point(12, 15);
            this.lblAppid.Name = "lblAppid";
            this.lblAppid.Text = "アプリケーションID：";
            // 
            // txtAppid
            // 
            this.txtAppid.Location = new System.Drawing.Point(160, 12);
            this.txtAppid.Name = "txtAppid";
            this.txtAppid.Size = new System.Drawing.Size(350, 22);
            this.txtAppid.TabIndex = 0;
            // 
            // lblConsumerKey
            // 
            this.lblConsumerKey.AutoSize = true;
            this.lblConsumerKey.Location = new System.Drawing.Point(12, 45);
            this.lblConsumerKey.Name = "lblConsumerKey";
            this.lblConsumerKey.Text = "コンシューマキー：";
            // 
            // txtConsumerKey
            // 
            this.txtConsumerKey.Location = new System.Drawing.Point(160, 42);
            this.txtConsumerKey.Name = "txtConsumerKey";
            this.txtConsumerKey.Size = new System.Drawing.Size(350, 22);
            this.txtConsumerKey.TabIndex = 1;
            // 
            // lblConsumerSecret
            // 
            this.lblConsumerSecret.AutoSize = true;
            this.lblConsumerSecret.Location = new System.Drawing.Point(12, 75);
            this.lblConsumerSecret.Name = "lblConsumerSecret";
            this.lblConsumerSecret.Text = "コンシューマシークレット：";
            // 
            // txtConsumerSecret
            // 
            this.txtConsumerSecret.Location = new System.Drawing.Point(160, 72);
            this.txtConsumerSecret.Name = "txtConsumerSecret";
            this.txtConsumerSecret.Size = new System.Drawing.Size(350, 22);
            this.txtConsumerSecret.TabIndex = 2;
            // 
            // btnOK
            // 
            this.btnOK.Location = new System.Drawing.Point(354, 110);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 25);
            this.btnOK.TabIndex = 3;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(435, 110);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 25);
            this.btnCancel.TabIndex = 4;
            this.btnCancel.Text = "キャンセル";
            // 
            // dlgYDN
            // 
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(522, 147);
            this.Controls.Add(this.lblAppid);
            this.Controls.Add(this.txtAppid);
            this.Controls.Add(this.lblConsumerKey);
            this.Controls.Add(this.txtConsumerKey);
            this.Controls.Add(this.lblConsumerSecret);
            this.Controls.Add(this.txtConsumerSecret);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "dlgYDN";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "独自のアプリケーションID";
            this.Load += new System.EventHandler(this.dlgYDN_Load);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label lblAppid;
        private System.Windows.Forms.TextBox txtAppid;
        private System.Windows.Forms.Label lblConsumerKey;
        private System.Windows.Forms.TextBox txtConsumerKey;
        private System.Windows.Forms.Label lblConsumerSecret;
        private System.Windows.Forms.TextBox txtConsumerSecret;
        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
    }
}
