namespace CancelBid
{
    partial class dlgLog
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(dlgLog));
            this.toolStripContainer1 = new System.Windows.Forms.ToolStripContainer();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel5 = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripStatusLabel6 = new System.Windows.Forms.ToolStripStatusLabel();
            this.lblCancelCount = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.dgvBid = new System.Windows.Forms.DataGridView();
            this.clmCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmYahooJapanID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmAuctionID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmTitle = new System.Windows.Forms.DataGridViewLinkColumn();
            this.clmBidder = new System.Windows.Forms.DataGridViewLinkColumn();
            this.clmTotalGoodRating = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmTotalBadRating = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmBlacklist = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmCancelTime = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.tbtCancel = new System.Windows.Forms.ToolStripButton();
            this.tbtCancelCheck = new System.Windows.Forms.ToolStripButton();
            this.tbtCancelUncheck = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.tbtBlacklistCheck = new System.Windows.Forms.ToolStripButton();
            this.tbtBlacklistUncheck = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabel3 = new System.Windows.Forms.ToolStripLabel();
            this.tbtOutput = new System.Windows.Forms.ToolStripButton();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.toolStripContainer1.BottomToolStripPanel.SuspendLayout();
            this.toolStripContainer1.ContentPanel.SuspendLayout();
            this.toolStripContainer1.TopToolStripPanel.SuspendLayout();
            this.toolStripContainer1.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBid)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripContainer1
            // 
            this.toolStripContainer1.BottomToolStripPanel.Controls.Add(this.statusStrip1);
            this.toolStripContainer1.ContentPanel.BackColor = System.Drawing.Color.White;
            this.toolStripContainer1.ContentPanel.Controls.Add(this.lblCancelCount);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.label2);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.label1);
            this.toolStripContainer1.ContentPanel.Controls.Add(this.dgvBid);
            this.toolStripContainer1.ContentPanel.Size = new System.Drawing.Size(942, 402);
            this.toolStripContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.toolStripContainer1.Location = new System.Drawing.Point(0, 0);
            this.toolStripContainer1.Name = "toolStripContainer1";
            this.toolStripContainer1.Size = new System.Drawing.Size(942, 449);
            this.toolStripContainer1.TabIndex = 0;
            this.toolStripContainer1.Text = "toolStripContainer1";
            this.toolStripContainer1.TopToolStripPanel.Controls.Add(this.toolStrip1);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.statusStrip1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel3,
            this.toolStripStatusLabel4,
            this.toolStripStatusLabel5,
            this.toolStripStatusLabel6});
            this.statusStrip1.Location = new System.Drawing.Point(0, 0);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(942, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 0;
            // 
            // toolStripStatusLabel2
            // 
            this.toolStripStatusLabel2.AutoSize = false;
            this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
            this.toolStripStatusLabel2.Size = new System.Drawing.Size(10, 17);
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.AutoSize = false;
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(740, 17);
            this.toolStripStatusLabel1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // toolStripStatusLabel3
            // 
            this.toolStripStatusLabel3.AutoSize = false;
            this.toolStripStatusLabel3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
            this.toolStripStatusLabel3.Size = new System.Drawing.Size(56, 17);
            // 
            // toolStripStatusLabel4
            // 
            this.toolStripStatusLabel4.AutoSize = false;
            this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
            this.toolStripStatusLabel4.Size = new System.Drawing.Size(30, 17);
            // 
            // toolStripStatusLabel5
            // 
            this.toolStripStatusLabel5.AutoSize = false;
            this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
            this.toolStripStatusLabel5.Size = new System.Drawing.Size(10, 17);
            // 
            // toolStripStatusLabel6
            // 
            this.toolStripStatusLabel6.AutoSize = false;
            this.toolStripStatusLabel6.Name = "toolStripStatusLabel6";
            this.toolStripStatusLabel6.Size = new System.Drawing.Size(50, 17);
            // 
            // lblCancelCount
            // 
            this.lblCancelCount.Location = new System.Drawing.Point(893, 9);
            this.lblCancelCount.Name = "lblCancelCount";
            this.lblCancelCount.Size = new System.Drawing.Size(32, 15);
            this.lblCancelCount.TabIndex = 26;
            this.lblCancelCount.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(842, 9);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 15);
            this.label2.TabIndex = 25;
            this.label2.Text = "件数：";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 9);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(154, 15);
            this.label1.TabIndex = 24;
            this.label1.Text = "許可できない入札リスト：";
            // 
            // dgvBid
            // 
            this.dgvBid.AllowUserToAddRows = false;
            this.dgvBid.AllowUserToDeleteRows = false;
            this.dgvBid.AllowUserToOrderColumns = true;
            this.dgvBid.AllowUserToResizeRows = false;
            this.dgvBid.BackgroundColor = System.Drawing.Color.White;
            this.dgvBid.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dgvBid.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableAlwaysIncludeHeaderText;
            this.dgvBid.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            this.dgvBid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            this.dgvBid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmCheck,
            this.clmYahooJapanID,
            this.clmAuctionID,
            this.clmTitle,
            this.clmBidder,
            this.clmTotalGoodRating,
            this.clmTotalBadRating,
            this.clmBlacklist,
            this.clmCancelTime});
            this.dgvBid.Location = new System.Drawing.Point(15, 33);
            this.dgvBid.Margin = new System.Windows.Forms.Padding(4);
            this.dgvBid.Name = "dgvBid";
            this.dgvBid.RowHeadersWidth = 24;
            this.dgvBid.RowHeadersWidthSizeMode = System.Windows.Forms.DataGridViewRowHeadersWidthSizeMode.DisableResizing;
            this.dgvBid.RowTemplate.Height = 21;
            this.dgvBid.ShowEditingIcon = false;
            this.dgvBid.Size = new System.Drawing.Size(910, 349);
            this.dgvBid.TabIndex = 23;
            this.dgvBid.SortCompare += new System.Windows.Forms.DataGridViewSortCompareEventHandler(this.dgvBid_SortCompare);
            this.dgvBid.CurrentCellDirtyStateChanged += new System.EventHandler(this.dgvBid_CurrentCellDirtyStateChanged);
            this.dgvBid.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBid_CellContentClick);
            // 
            // clmCheck
            // 
            this.clmCheck.HeaderText = "";
            this.clmCheck.Name = "clmCheck";
            this.clmCheck.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmCheck.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.clmCheck.Width = 24;
            // 
            // clmYahooJapanID
            // 
            this.clmYahooJapanID.HeaderText = "Yahoo JAPAN ID";
            this.clmYahooJapanID.Name = "clmYahooJapanID";
            this.clmYahooJapanID.ReadOnly = true;
            this.clmYahooJapanID.Visible = false;
            // 
            // clmAuctionID
            // 
            this.clmAuctionID.HeaderText = "商品ID";
            this.clmAuctionID.Name = "clmAuctionID";
            this.clmAuctionID.ReadOnly = true;
            this.clmAuctionID.Visible = false;
            // 
            // clmTitle
            // 
            this.clmTitle.ActiveLinkColor = System.Drawing.Color.Blue;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.clmTitle.DefaultCellStyle = dataGridViewCellStyle1;
            this.clmTitle.HeaderText = "タイトル";
            this.clmTitle.Name = "clmTitle";
            this.clmTitle.ReadOnly = true;
            this.clmTitle.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmTitle.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.clmTitle.Width = 400;
            // 
            // clmBidder
            // 
            this.clmBidder.ActiveLinkColor = System.Drawing.Color.Blue;
            this.clmBidder.HeaderText = "入札者";
            this.clmBidder.Name = "clmBidder";
            this.clmBidder.ReadOnly = true;
            this.clmBidder.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.clmBidder.Text = "";
            this.clmBidder.Width = 150;
            // 
            // clmTotalGoodRating
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.clmTotalGoodRating.DefaultCellStyle = dataGridViewCellStyle2;
            this.clmTotalGoodRating.HeaderText = "Good";
            this.clmTotalGoodRating.Name = "clmTotalGoodRating";
            this.clmTotalGoodRating.ReadOnly = true;
            this.clmTotalGoodRating.Width = 70;
            // 
            // clmTotalBadRating
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            this.clmTotalBadRating.DefaultCellStyle = dataGridViewCellStyle3;
            this.clmTotalBadRating.HeaderText = "Bad";
            this.clmTotalBadRating.Name = "clmTotalBadRating";
            this.clmTotalBadRating.ReadOnly = true;
            this.clmTotalBadRating.Width = 70;
            // 
            // clmBlacklist
            // 
            this.clmBlacklist.HeaderText = "BL";
            this.clmBlacklist.Name = "clmBlacklist";
            this.clmBlacklist.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmBlacklist.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            this.clmBlacklist.Width = 50;
            // 
            // clmCancelTime
            // 
            this.clmCancelTime.HeaderText = "取消し日時";
            this.clmCancelTime.Name = "clmCancelTime";
            this.clmCancelTime.ReadOnly = true;
            this.clmCancelTime.Width = 120;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Dock = System.Windows.Forms.DockStyle.None;
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1,
            this.tbtCancel,
            this.tbtCancelCheck,
            this.tbtCancelUncheck,
            this.toolStripSeparator1,
            this.toolStripLabel2,
            this.tbtBlacklistCheck,
            this.tbtBlacklistUncheck,
            this.toolStripSeparator2,
            this.toolStripLabel3,
            this.tbtOutput});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(942, 25);
            this.toolStrip1.Stretch = true;
            this.toolStrip1.TabIndex = 0;
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.AutoSize = false;
            this.toolStripLabel1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(10, 22);
            // 
            // tbtCancel
            // 
            this.tbtCancel.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.tbtCancel.Image = ((System.Drawing.Image)(resources.GetObject("tbtCancel.Image")));
            this.tbtCancel.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtCancel.Name = "tbtCancel";
            this.tbtCancel.Size = new System.Drawing.Size(97, 22);
            this.tbtCancel.Text = "取り消し(&C)";
            this.tbtCancel.ToolTipText = "取り消す";
            this.tbtCancel.Click += new System.EventHandler(this.tbtCancel_Click);
            // 
            // tbtCancelCheck
            // 
            this.tbtCancelCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtCancelCheck.Image = ((System.Drawing.Image)(resources.GetObject("tbtCancelCheck.Image")));
            this.tbtCancelCheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtCancelCheck.Name = "tbtCancelCheck";
            this.tbtCancelCheck.Size = new System.Drawing.Size(23, 22);
            this.tbtCancelCheck.ToolTipText = "チェックを付ける";
            this.tbtCancelCheck.Click += new System.EventHandler(this.tbtCancelCheck_Click);
            // 
            // tbtCancelUncheck
            // 
            this.tbtCancelUncheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtCancelUncheck.Image = ((System.Drawing.Image)(resources.GetObject("tbtCancelUncheck.Image")));
            this.tbtCancelUncheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtCancelUncheck.Name = "tbtCancelUncheck";
            this.tbtCancelUncheck.Size = new System.Drawing.Size(23, 22);
            this.tbtCancelUncheck.ToolTipText = "チェックを消す";
            this.tbtCancelUncheck.Click += new System.EventHandler(this.tbtCancelUncheck_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.BackColor = System.Drawing.Color.White;
            this.toolStripLabel2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(33, 22);
            this.toolStripLabel2.Text = "BL：";
            // 
            // tbtBlacklistCheck
            // 
            this.tbtBlacklistCheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtBlacklistCheck.Image = ((System.Drawing.Image)(resources.GetObject("tbtBlacklistCheck.Image")));
            this.tbtBlacklistCheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtBlacklistCheck.Name = "tbtBlacklistCheck";
            this.tbtBlacklistCheck.Size = new System.Drawing.Size(23, 22);
            this.tbtBlacklistCheck.ToolTipText = "ブラックリストに登録する";
            this.tbtBlacklistCheck.Click += new System.EventHandler(this.tbtBlacklistCheck_Click);
            // 
            // tbtBlacklistUncheck
            // 
            this.tbtBlacklistUncheck.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtBlacklistUncheck.Image = ((System.Drawing.Image)(resources.GetObject("tbtBlacklistUncheck.Image")));
            this.tbtBlacklistUncheck.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtBlacklistUncheck.Name = "tbtBlacklistUncheck";
            this.tbtBlacklistUncheck.Size = new System.Drawing.Size(23, 22);
            this.tbtBlacklistUncheck.ToolTipText = "ブラックリストに登録しない";
            this.tbtBlacklistUncheck.Click += new System.EventHandler(this.tbtBlacklistUncheck_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripLabel3
            // 
            this.toolStripLabel3.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabel3.AutoSize = false;
            this.toolStripLabel3.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            this.toolStripLabel3.Name = "toolStripLabel3";
            this.toolStripLabel3.Size = new System.Drawing.Size(10, 22);
            // 
            // tbtOutput
            // 
            this.tbtOutput.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tbtOutput.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbtOutput.Image = ((System.Drawing.Image)(resources.GetObject("tbtOutput.Image")));
            this.tbtOutput.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbtOutput.Name = "tbtOutput";
            this.tbtOutput.Size = new System.Drawing.Size(23, 22);
            this.tbtOutput.ToolTipText = "HTML出力";
            this.tbtOutput.Click += new System.EventHandler(this.tbtOutput_Click);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList1.Images.SetKeyName(0, "Cancel");
            this.imageList1.Images.SetKeyName(1, "Stop");
            this.imageList1.Images.SetKeyName(2, "Exception");
            // 
            // dlgLog
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(942, 449);
            this.Controls.Add(this.toolStripContainer1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "dlgLog";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "ログ";
            this.Load += new System.EventHandler(this.dlgLog_Load);
            this.Shown += new System.EventHandler(this.dlgLog_Shown);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.dlgLog_FormClosing);
            this.toolStripContainer1.BottomToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.BottomToolStripPanel.PerformLayout();
            this.toolStripContainer1.ContentPanel.ResumeLayout(false);
            this.toolStripContainer1.ContentPanel.PerformLayout();
            this.toolStripContainer1.TopToolStripPanel.ResumeLayout(false);
            this.toolStripContainer1.TopToolStripPanel.PerformLayout();
            this.toolStripContainer1.ResumeLayout(false);
            this.toolStripContainer1.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBid)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.ToolStripContainer toolStripContainer1;
        private System.Windows.Forms.DataGridView dgvBid;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripButton tbtCancel;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tbtCancelCheck;
        private System.Windows.Forms.ToolStripButton tbtCancelUncheck;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton tbtBlacklistCheck;
        private System.Windows.Forms.ToolStripButton tbtBlacklistUncheck;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripLabel toolStripLabel3;
        private System.Windows.Forms.ToolStripButton tbtOutput;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel5;
        private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel6;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label lblCancelCount;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clmCheck;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmYahooJapanID;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmAuctionID;
        private System.Windows.Forms.DataGridViewLinkColumn clmTitle;
        private System.Windows.Forms.DataGridViewLinkColumn clmBidder;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmTotalGoodRating;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmTotalBadRating;
        private System.Windows.Forms.DataGridViewCheckBoxColumn clmBlacklist;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmCancelTime;
    }
}
