/*
 * Shows the log of cancelled bids in a grid and runs a background task that cancels the bids the
 * user ticks. Rows come from the main form's CancelList at load and from its PutCancelLog event
 * afterwards. Each row's Tag holds its CancelData, and several cell Tags hold raw values that are
 * read later. Pressing the cancel button raises NoticePreCancel, and the run starts only when the
 * main form's CancelReady event arrives. The nested CancelProcess thread then asks the dialog for
 * the next ticked row, switches login when needed, calls the main form's CancelBid and reports
 * back. Every callback from that thread is marshalled to the UI thread with BeginInvoke, and
 * PostCancel restores the controls when the run ends.
 */
using System;
using System.Text;
using System.Windows.Forms;
using System.IO;

namespace CancelBid
{
    public partial class dlgLog : Form
    {
        /// <summary>
        /// Raised by tbtCancel_Click when the button shows its start caption; the run itself begins
        /// later, in mainform_CancelReadyHandler.
        /// </summary>
        public delegate void NoticePreCancelDelegate();
        public event NoticePreCancelDelegate NoticePreCancel;

        /// <summary>
        /// Raised from PostCancel after every run, whether finished, stopped or failed. login is
        /// true when lastlogin differs from the main form's selected login, for example after a
        /// failed login set it to -1.
        /// </summary>
        public delegate void NoticePostCancelDelegate(bool login);
        public event NoticePostCancelDelegate NoticePostCancel;

        /// <summary>
        /// Owns the worker thread, the stop request and the WebUtility used for posting. It is
        /// created once per dialog and reused for every run.
        /// </summary>
        private CancelProcess canprc;
        private Form1 mainform;

        /// <summary>
        /// Retry state shared with canprc.webutl. The retry handlers read its count and use its
        /// wait control to show the countdown.
        /// </summary>
        private Form1.RetryCtrl rtctcancel = new Form1.RetryCtrl();

        /// <summary>
        /// Index of the login the run is currently using. It is set from the main form's setting
        /// when a run starts, updated by the worker thread after each successful login, and set to
        /// -1 after a failed one.
        /// </summary>
        private int lastlogin;

        /// <summary>
        /// Connects the worker's events to handlers that marshal onto the UI thread. It also gives
        /// the WebUtility the main form, this dialog's retry control and the retry settings, so
        /// retries during a run show in this dialog's status bar.
        /// </summary>
        public dlgLog(Form1 value)
        {
            mainform = value;
            InitializeComponent();
            canprc = new CancelProcess(this);
            canprc.GetCancelParam += new CancelProcess.GetCancelParamDelegate(canprc_GetCancelParamHandler);
            canprc.CancelComplete += new CancelProcess.CancelCompleteDelegate(canprc_CancelCompleteHandler);
            canprc.CompleteProcess += new CancelProcess.CompleteProcessDelegate(canprc_CompleteProcessHandler);
            canprc.ExceptionExit += new CancelProcess.ExecptionExitDelegate(canprc_ExceptionExitHandler);
            canprc.webutl.StartRetry +=new WebUtility.StartRetryDelegate(webutl_StartRetryHandler);
            canprc.webutl.EndRetry += new WebUtility.EndRetryDelegate(webutl_EndRetryHandler);

            canprc.webutl.main = mainform;
            canprc.webutl.retryctrl = rtctcancel;
            canprc.webutl.retryparam = mainform.setting.Retry;
        }

        /// <summary>
        /// Fills the grid from the main form's existing CancelList, then subscribes to the main
        /// form's events; dlgLog_FormClosing removes those subscriptions. The output button stays
        /// disabled while the grid is empty.
        /// </summary>
        private void dlgLog_Load(object sender, EventArgs e)
        {
            int n;
            foreach (Form1.CancelData data in mainform.CancelList)
            {
                n = dgvBid.Rows.Add();
                SetCancelData(dgvBid.Rows[n], data);
            }
            tbtOutput.Enabled = (dgvBid.Rows.Count > 0);
            lblCancelCount.Text = dgvBid.Rows.Count.ToString();

            mainform.PutCancelLog += new Form1.PutCancelLogDelegate(mainform_PutCancelLogHandler);
            mainform.CancelReady += new Form1.CancelReadyDelegate(mainform_CancelReadyHandler);
        }

        private void dlgLog_Shown(object sender, EventArgs e)
        {
            // Clears the current cell so that no cell is highlighted when the form first appears.
            dgvBid.CurrentCell = null;
        }

        private void dlgLog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closing is refused while a run is in progress, because the worker thread keeps
            // calling back into this form.
            if (canprc.busy)
            {
                e.Cancel = true;
                return;
            }
            // Removing with new delegate instances works because delegates compare equal when
            // their target and method match.
            mainform.PutCancelLog -= new Form1.PutCancelLogDelegate(mainform_PutCancelLogHandler);
            mainform.CancelReady -= new Form1.CancelReadyDelegate(mainform_CancelReadyHandler);
        }

        /// <summary>
        /// Copies one CancelData into a row. Value holds what is shown, and Tag holds data read
        /// later: the login index for GetCancelParam, the item and rating URLs for link clicks and
        /// export, and the numeric ratings beside their text. A row already cancelled (actual) is
        /// greyed and locked first, and its check box is still set to false, which the check-column
        /// sort relies on.
        /// </summary>
        private void SetCancelData(DataGridViewRow row,Form1.CancelData data)
        {
            row.Tag = data;
            if (data.actual)
            {
                SetCanceled(row);
            }
            row.Cells["clmCheck"].Value = false;
            row.Cells["clmYahooJapanID"].Value = mainform.setting.LoginData.GetKey(data.SelectedLogin);
            row.Cells["clmYahooJapanID"].Tag = data.SelectedLogin;
            row.Cells["clmAuctionID"].Value = data.AuctionID;
            row.Cells["clmTitle"].Value = data.Title;
            row.Cells["clmTitle"].Tag = data.ItemUrl;
            row.Cells["clmBidder"].Value = data.Bidder;
            row.Cells["clmBidder"].Tag = data.RatingUrl;
            row.Cells["clmTotalGoodRating"].Value = data.TotalGoodRating.ToString();
            row.Cells["clmTotalGoodRating"].Tag = data.TotalGoodRating;
            row.Cells["clmTotalBadRating"].Value = data.TotalBadRating.ToString();
            row.Cells["clmTotalBadRating"].Tag = data.TotalBadRating;
            row.Cells["clmBlacklist"].Value = data.Blacklist;
            // Two-digit year and an hour without a leading zero; the export copies this text
            // unchanged.
            row.Cells["clmCancelTime"].Value = data.CancelTime.ToString("yy/MM/dd H:mm");
        }

        /// <summary>
        /// Marks a row as cancelled: grey text and links, and read-only check and blacklist cells.
        /// The read-only flag is how the rest of the code recognises cancelled rows: SetCheck skips
        /// them, the check-column sort puts them last and the export greys them.
        /// </summary>
        private void SetCanceled(DataGridViewRow row)
        {
            row.DefaultCellStyle.ForeColor = System.Drawing.Color.DarkGray;
            row.Cells["clmCheck"].ReadOnly = true;
            row.Cells["clmBlacklist"].ReadOnly = true;
            ((DataGridViewLinkCell)row.Cells["clmTitle"]).LinkColor = System.Drawing.Color.DarkGray;
            ((DataGridViewLinkCell)row.Cells["clmTitle"]).ActiveLinkColor = System.Drawing.Color.DarkGray;
            ((DataGridViewLinkCell)row.Cells["clmTitle"]).VisitedLinkColor = System.Drawing.Color.DarkGray;
            ((DataGridViewLinkCell)row.Cells["clmBidder"]).LinkColor = System.Drawing.Color.DarkGray;
            ((DataGridViewLinkCell)row.Cells["clmBidder"]).ActiveLinkColor = System.Drawing.Color.DarkGray;
            ((DataGridViewLinkCell)row.Cells["clmBidder"]).VisitedLinkColor = System.Drawing.Color.DarkGray;

        }

        /// <summary>
        /// Called for each new log entry from the main form. It appends the entry the same way
        /// dlgLog_Load does and makes the new row current, which scrolls it into view.
        /// </summary>
        private void mainform_PutCancelLogHandler(Form1.CancelData data)
        {
            int n;
            n = dgvBid.Rows.Add();
            SetCancelData(dgvBid.Rows[n],data);

            tbtOutput.Enabled = (dgvBid.Rows.Count > 0);
            lblCancelCount.Text = dgvBid.Rows.Count.ToString();

            dgvBid.CurrentCell = dgvBid["clmCheck", n];
        }

        /// <summary>
        /// Custom order applies only to the check column; other columns use the default comparison.
        /// Editable rows come before read-only (cancelled) rows, and within a group ticked rows
        /// come before unticked ones. An ascending sort therefore gives ticked, then unticked, then
        /// cancelled rows.
        /// </summary>
        private void dgvBid_SortCompare(object sender, DataGridViewSortCompareEventArgs e)
        {
            if (e.Column.Name == "clmCheck")
            {
                if (dgvBid[e.Column.Index, e.RowIndex1].ReadOnly == dgvBid[e.Column.Index, e.RowIndex2].ReadOnly)
                {
                    if (Equals(e.CellValue1, e.CellValue2))
                    {
                        e.SortResult = 0;
                    }
                    else
                    {
                        // The values differ, so exactly one is true, and the true one sorts first.
                        if ((bool)e.CellValue1)
                        {
                            e.SortResult = -1;
                        }
                        else
                        {
                            e.SortResult = 1;
                        }
                    }
                }
                else
                {
                    // One row is editable and one is read-only; the editable row sorts first.
                    if (dgvBid[e.Column.Index, e.RowIndex1].ReadOnly == false)
                    {
                        e.SortResult = -1;
                    }
                    else
                    {
                        e.SortResult = 1;
                    }
                }

                // Without Handled the grid ignores SortResult and compares the values itself.
                e.Handled = true;
            }
        }

        /// <summary>
        /// Opens the URL stored in the Tag of a title or bidder cell with the system's default
        /// handler. Header clicks, which have negative indices, are ignored. A missing URL or a
        /// failed start is reported in a message box.
        /// </summary>
        private void dgvBid_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0)
            {
                return;
            }

            if (dgvBid.Columns[e.ColumnIndex].Name == "clmTitle" ||
                dgvBid.Columns[e.ColumnIndex].Name == "clmBidder")
            {
                if (dgvBid[e.ColumnIndex, e.RowIndex].Tag != null)
                {
                    try
                    {
                        System.Diagnostics.Process.Start((string)dgvBid[e.ColumnIndex,e.RowIndex].Tag);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
                else
                {
                    MessageBox.Show("リンク先はありません。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        private void tbtCancelCheck_Click(object sender, EventArgs e)
        {
            SetCheck("clmCheck", true);
        }
    
        private void tbtCancelUncheck_Click(object sender, EventArgs e)
        {
            SetCheck("clmCheck", false);
        }

        private void tbtBlacklistCheck_Click(object sender, EventArgs e)
        {
            SetCheck("clmBlacklist", true);
        }

        private void tbtBlacklistUncheck_Click(object sender, EventArgs e)
        {
            SetCheck("clmBlacklist", false);
        }

        /// <summary>
        /// Sets the named check column on every selected row whose cell is editable, so cancelled
        /// rows keep their values. It then clears the selection and the current cell. When no rows
        /// are selected, nothing changes.
        /// </summary>
        private void SetCheck(string name, bool chk)
        {
            foreach (DataGridViewRow row in dgvBid.SelectedRows)
            {
                if (row.Cells[name].ReadOnly == false)
                {
                    row.Cells[name].Value = chk;
                }
            }
            for (int i = 0; i < dgvBid.Rows.Count; i++)
            {
                if (dgvBid.Rows[i].Selected)
                {
                    dgvBid.Rows[i].Selected = false;
                }
            }
            dgvBid.CurrentCell = null;
        }

        /// <summary>
        /// Commits a check-box click at once rather than when the cell is left. This keeps the
        /// cell's Value, which GetCancelParam and SetCheck read, equal to what the user sees.
        /// </summary>
        private void dgvBid_CurrentCellDirtyStateChanged(object sender, EventArgs e)
        {
            string name;
            name = dgvBid.Columns[dgvBid.CurrentCellAddress.X].Name;
            if ((name == "clmCheck") || (name == "clmBlacklist"))
            {
                if (dgvBid.IsCurrentCellDirty)
                {
                    dgvBid.CommitEdit(DataGridViewDataErrorContexts.Commit);
                }
            }
         }

        private void tbtCancel_Click(object sender, EventArgs e)
        {
            // The button caption doubles as the mode flag. With the start caption that PostCancel
            // sets, the click raises NoticePreCancel; otherwise a run is active and the click
            // requests a stop.
            if (tbtCancel.Text == "取り消し(&C)")
            {
                NoticePreCancel();
            }
            else
            {
                // The worker loop checks webutl.stpreq.stop, which is the same object as this one,
                // only after a row has been processed.
                canprc.stpreq.Set(-1);
            }
        }

        /// <summary>
        /// Starts a run once the main form signals it is ready. The button switches to its stop
        /// caption, and the other buttons and editing are disabled. Sorting is turned off on
        /// visible columns because the worker identifies a row by index between GetCancelParam and
        /// CancelComplete, and a re-sort in between would mark the wrong row.
        /// </summary>
        private void mainform_CancelReadyHandler()
        {
            toolStripStatusLabel1.Text = "";
            tbtCancel.Text = "停止(&S)";
            tbtCancel.ToolTipText = "停止する";
            tbtCancel.Image = imageList1.Images["Stop"];
            tbtCancelCheck.Enabled = false;
            tbtCancelUncheck.Enabled = false;
            tbtBlacklistCheck.Enabled = false;
            tbtBlacklistUncheck.Enabled = false;
            tbtOutput.Enabled = false;

            dgvBid.ReadOnly = true;
            foreach(DataGridViewColumn column in dgvBid.Columns)
            {
                if (column.Visible)
                {
                    column.SortMode = DataGridViewColumnSortMode.NotSortable;
                }
            }

            // Starts from the main form's selected login, so rows for that login skip the logout
            // and login steps.
            lastlogin = mainform.setting.SelectedLogin;

            // The stop request is cleared and busy is set before the thread starts, so an old stop
            // cannot end the new run and the form cannot close during it.
            canprc.stpreq.Reset();
            canprc.busy = true;
            canprc.Start(null);
        }

        /// <summary>
        /// Reverses mainform_CancelReadyHandler after a run ends for any reason. It clears busy so
        /// the form may close, and tells NoticePostCancel whether lastlogin now differs from the
        /// selected login.
        /// </summary>
        private void PostCancel()
        {
            toolStripStatusLabel1.Text = "";

            foreach (DataGridViewColumn column in dgvBid.Columns)
            {
                if (column.Visible)
                {
                    column.SortMode = DataGridViewColumnSortMode.Automatic;
                }
            }
            dgvBid.ReadOnly = false;

            tbtCancelCheck.Enabled = true;
            tbtCancelUncheck.Enabled = true;
            tbtBlacklistCheck.Enabled = true;
            tbtBlacklistUncheck.Enabled = true;
            tbtOutput.Enabled = true;
            tbtCancel.Text = "取り消し(&C)";
            tbtCancel.ToolTipText = "取り消す";
            tbtCancel.Image = imageList1.Images["Cancel"];

            canprc.stpreq.Reset();
            canprc.busy = false;

            NoticePostCancel(lastlogin != mainform.setting.SelectedLogin);
        }

        private delegate bool GetCancelParamDelegate(CancelProcess.CancelParam param);
        /// <summary>
        /// Runs on the UI thread. It finds the first ticked row in current display order and fills
        /// param from it. It returns false when no ticked row is left, which ends the run.
        /// </summary>
        private bool canprc_GetCancelParam(CancelProcess.CancelParam param)
        {
            Uri uri;
            string url;

            foreach (DataGridViewRow row in dgvBid.Rows)
            {
                if ((bool)row.Cells["clmCheck"].Value)
                {
                    param.index = row.Index;
                    param.SelectedLogin = (int)row.Cells["clmYahooJapanID"].Tag;
                    uri = new Uri((string)row.Cells["clmTitle"].Tag);
                    // Removes the path text from the item URL and then replaces every occurrence
                    // of page with edit, giving the base URL passed to CancelBid. For example, a
                    // host name containing page becomes the same name with edit in that place.
                    url = uri.AbsoluteUri.Replace(uri.AbsolutePath, "");
                    param.url = url.Replace("page", "edit");
                    param.AuctionID = (string)row.Cells["clmAuctionID"].Value;
                    param.cancelBidUserID = (string)row.Cells["clmBidder"].Value;
                    param.blacklist = (bool)row.Cells["clmBlacklist"].Value;
                    toolStripStatusLabel1.Text = (string)row.Cells["clmTitle"].Value + " / " + (string)row.Cells["clmBidder"].Value;
                    // Making the row current shows which row is being processed; sorting is off
                    // during a run, so the row stays in place.
                    dgvBid.CurrentCell = row.Cells["clmCheck"];
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Called on the worker thread. BeginInvoke queues the lookup on the UI thread and
        /// EndInvoke blocks until it returns, so the worker never touches the controls itself.
        /// </summary>
        private bool canprc_GetCancelParamHandler(CancelProcess.CancelParam param)
        {
            GetCancelParamDelegate d = new GetCancelParamDelegate(canprc_GetCancelParam);
            IAsyncResult iaRslt = this.BeginInvoke(d, param);
            return (bool)this.EndInvoke(iaRslt);
        }


        private delegate bool CancelCompleteDelegate(int index);
        /// <summary>
        /// Marks the CancelData as actually cancelled and unticks the row. Unticking is what moves
        /// the run forward: without it, the next GetCancelParam would return the same row again.
        /// </summary>
        private bool canprc_CancelComplete(int index)
        {
            DataGridViewRow row;
            row = dgvBid.Rows[index];
            ((Form1.CancelData)row.Tag).actual = true;
            row.Cells["clmCheck"].Value = false;
            SetCanceled(row);
            return true;
        }

        /// <summary>
        /// Blocks the worker in the same way as the parameter lookup, so the row is unticked before
        /// the next lookup runs.
        /// </summary>
        private bool canprc_CancelCompleteHandler(int index)
        {
            CancelCompleteDelegate d = new CancelCompleteDelegate(canprc_CancelComplete);
            IAsyncResult iaRslt = this.BeginInvoke(d, index);
            return (bool)this.EndInvoke(iaRslt);
        }


        private delegate void CompleteProcessDelegate(string msg);
        private void canprc_CompleteProcess(string msg)
        {
            MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
            PostCancel();
        }

        /// <summary>
        /// Queued without waiting, so the worker thread can return and end while the message box is
        /// open.
        /// </summary>
        private void canprc_CompleteProcessHandler(string msg)
        {
            CompleteProcessDelegate d = new CompleteProcessDelegate(canprc_CompleteProcess);
            this.BeginInvoke(d, msg);
        }


        private delegate void ExceptionExitDelegate(int index, string msg);
        /// <summary>
        /// index is not used here. The failed row stays ticked, so it is the first row picked if
        /// the user starts again.
        /// </summary>
        private void canprc_ExceptionExit(int index,string msg)
        {
            MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            PostCancel();
        }

        private void canprc_ExceptionExitHandler(int index, string msg)
        {
            ExceptionExitDelegate d = new ExceptionExitDelegate(canprc_ExceptionExit);
            this.BeginInvoke(d, index, msg);
        }


        private delegate void StartRetryDelegate(string msg);
        /// <summary>
        /// Shows the retry message and count in the status bar, and starts the wait display in
        /// toolStripStatusLabel6 using the configured retry interval.
        /// </summary>
        private void webutl_StartRetry(string msg)
        {
            toolStripStatusLabel1.Image = imageList1.Images["Exception"];
            toolStripStatusLabel1.Text = msg;
            toolStripStatusLabel3.Text = "リトライ：";
            toolStripStatusLabel4.Text = rtctcancel.count.ToString() + "回";
            rtctcancel.wtctrl.Wait( 1000, mainform.setting.Retry.interval, toolStripStatusLabel6 );
        }

        private void webutl_StartRetryHandler(string msg)
        {
            // The wait state is set on the calling thread before the display update is queued, so
            // it is already set when this handler returns, even though webutl_StartRetry runs
            // later.
            rtctcancel.wtctrl.state = Form1.WaitCtrl.StateType.Wait;
            this.BeginInvoke(new StartRetryDelegate(webutl_StartRetry), msg);
        }


        private delegate void EndRetryDelegate();
        /// <summary>
        /// Cancels the wait display and clears the retry fields of the status bar.
        /// </summary>
        private void webutl_EndRetry()
        {
            rtctcancel.wtctrl.Cancel();
            toolStripStatusLabel1.Image = null;
            toolStripStatusLabel1.Text = "";
            toolStripStatusLabel3.Text = "";
            toolStripStatusLabel4.Text = "";
        }

        private void webutl_EndRetryHandler()
        {
            this.BeginInvoke(new EndRetryDelegate(webutl_EndRetry));
        }

        /// <summary>
        /// Exports the grid as an HTML table in Shift-JIS, one table row per grid row in display
        /// order. Cancelled rows (read-only check cell) are written in #a9a9a9, the same grey as
        /// the grid. Title and bidder text and their URLs are HTML-encoded and wrapped in links
        /// only when a URL exists. Ratings and the cancel time are written as stored.
        /// </summary>
        private void tbtOutput_Click(object sender, EventArgs e)
        {
            SaveFileDialog oDlg = new SaveFileDialog();
            oDlg.AddExtension = true;
            oDlg.CheckFileExists = false;
            oDlg.CheckPathExists = true;
            oDlg.OverwritePrompt = true;
            oDlg.Filter = "HTML ファイル (*.html)|*.html";
            oDlg.ShowHelp = false;
            if (oDlg.ShowDialog() == DialogResult.OK)
            {
                StreamWriter sw = null;
                try
                {
                    // false overwrites an existing file; the save dialog has already asked before
                    // overwriting.
                    sw = new StreamWriter(oDlg.FileName, false, Encoding.GetEncoding("Shift-Jis")); 
                    sw.WriteLine("<html>");
                    sw.WriteLine("<head>");
                    sw.WriteLine("<title>" + Application.ProductName + " " + DateTime.Now.ToString("yy/MM/dd H:mm") + "</title>");
                    sw.WriteLine("<style type=\"text/css\">");
                    sw.WriteLine("td{");
                    sw.WriteLine("padding-left : 5px;");
                    sw.WriteLine("padding-right : 5px;");
                    sw.WriteLine("}");
                    sw.WriteLine("</style>");
                    sw.WriteLine("</head>");
                    sw.WriteLine("<body>");
                    sw.WriteLine("<table border='1' width='100%'>");
                    sw.WriteLine("<tbody>");
                    sw.WriteLine("<tr>");
                    sw.WriteLine("<th><font size='2'>");
                    sw.WriteLine(dgvBid.Columns["clmTitle"].HeaderText);
                    sw.WriteLine("</font></th>");
                    sw.WriteLine("<th><font size='2'>");
                    sw.WriteLine(dgvBid.Columns["clmBidder"].HeaderText);
                    sw.WriteLine("</font></th>");
                    sw.WriteLine("<th><font size='2'>");
                    sw.WriteLine(dgvBid.Columns["clmTotalGoodRating"].HeaderText);
                    sw.WriteLine("</font></th>");
                    sw.WriteLine("<th><font size='2'>");
                    sw.WriteLine(dgvBid.Columns["clmTotalBadRating"].HeaderText);
                    sw.WriteLine("</font></th>");
                    sw.WriteLine("<th><font size='2'>");
                    sw.WriteLine(dgvBid.Columns["clmBlacklist"].HeaderText);
                    sw.WriteLine("</font></th>");
                    sw.WriteLine("<th><font size='2'>");
                    sw.WriteLine(dgvBid.Columns["clmCancelTime"].HeaderText);
                    sw.WriteLine("</font></th>");
                    sw.WriteLine("</tr>");
                    foreach (DataGridViewRow row in dgvBid.Rows)
                    {
                        string strChk;
                        string html;
                        if ((bool)row.Cells["clmCheck"].ReadOnly)
                        {
                            strChk = "<font size='2' color='#a9a9a9'>";
                        }
                        else
                        {
                            strChk = "<font size='2'>";
                        } 
                        sw.WriteLine("<tr>");
                        html = "<td>";
                        if (row.Cells["clmTitle"].Tag != null){
                            html += "<a href='" + System.Net.WebUtility.HtmlEncode((string)row.Cells["clmTitle"].Tag) + "'>";
                        }
                        html += strChk;
                        html += System.Net.WebUtility.HtmlEncode((string)row.Cells["clmTitle"].Value);
                        html += "</font>";
                        if (row.Cells["clmTitle"].Tag != null){
                            html += "</a>";
                        }
                        html += "</td>";
                        sw.WriteLine(html);
                        html = "<td>";
                        if (row.Cells["clmBidder"].Tag != null){
                            html += "<a href='" + System.Net.WebUtility.HtmlEncode((string)row.Cells["clmBidder"].Tag) + "'>";
                        }
                        html += strChk;
                        html += System.Net.WebUtility.HtmlEncode((string)row.Cells["clmBidder"].Value);
                        html += "</font>";
                        if (row.Cells["clmBidder"].Tag != null){
                            html += "</a>";
                        }
                        html += "</td>";
                        sw.WriteLine(html);
                        html = "<td align='right'>" + strChk;
                        html += (string)row.Cells["clmTotalGoodRating"].Value;
                        html += "</font></td>";
                        sw.WriteLine(html);
                        html = "<td align='right'>" + strChk;
                        html += (string)row.Cells["clmTotalBadRating"].Value;
                        html += "</font></td>";
                        sw.WriteLine(html);
                        html = "<td align='center'>" + strChk;
                        // A ticked blacklist cell gets a mark; otherwise it gets a full-width
                        // space, so the cell is not left empty.
                        if ((bool)row.Cells["clmBlacklist"].Value)
                        {
                             html += "ｖ";
                        }
                        else
                        {
                             html += "　";
                        }
                        html += "</font></td>";
                        sw.WriteLine(html);
                        html = "<td>" + strChk;
                        html += (string)row.Cells["clmCancelTime"].Value;
                        html += "</font></td>";
                        sw.WriteLine(html);
                        sw.WriteLine("</tr>");
                    }
                    sw.WriteLine("</tbody>");
                    sw.WriteLine("</table>");
                    sw.WriteLine("</body>");
                    sw.WriteLine("</html>");
                    sw.Close();
                }
                catch(Exception ex)
                {
                    // The writer is closed on failure too. An error while closing is ignored, so
                    // the first error is the one shown.
                    try
                    {
                        if (sw != null)
                            sw.Close();
                    }
                    catch (Exception)
                    {
                    }
                    MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }

        /// <summary>
        /// Runs the cancel loop on its own thread. It reaches the dialog through its events, and
        /// reads lastlogin and the main form directly through maindlg.
        /// </summary>
        private class CancelProcess
        {
            public delegate bool GetCancelParamDelegate(CancelParam param);
            public event GetCancelParamDelegate GetCancelParam;

            public delegate bool CancelCompleteDelegate(int index);
            public event CancelCompleteDelegate CancelComplete;

            public delegate void CompleteProcessDelegate(string msg);
            public event CompleteProcessDelegate CompleteProcess;

            public delegate void ExecptionExitDelegate(int index, string msg);
            public event ExecptionExitDelegate ExceptionExit;


            /// <summary>
            /// Replaced by a new thread on every Start.
            /// </summary>
            public System.Threading.Thread CancelProcessThread;

            private dlgLog maindlg;

            /// <summary>
            /// True from the start of a run until PostCancel. The dialog sets and clears it, and
            /// dlgLog_FormClosing reads it.
            /// </summary>
            public bool busy;

            /// <summary>
            /// Shared with webutl in the constructor, so a stop set from the dialog reaches both
            /// the web calls and the loop condition.
            /// </summary>
            public Form1.StopRequest stpreq = new Form1.StopRequest();
            public WebUtility webutl = new WebUtility();


            /// <summary>
            /// Delegate to webutl.PostData. It is passed to the main form's CancelBid so that
            /// method posts through this WebUtility instance.
            /// </summary>
            private Form1.PostDataDelegate postfunc;

            public CancelProcess(dlgLog value)
            {
                maindlg = value;
               
                webutl.stpreq = stpreq;
                postfunc = new Form1.PostDataDelegate(webutl.PostData);
            }

            /// <summary>
            /// Creates a new STA thread each time. Callers must set busy and reset the stop request
            /// first, as mainform_CancelReadyHandler does.
            /// </summary>
            public void Start(object parameter)
            {
                CancelProcessThread = new System.Threading.Thread(new System.Threading.ParameterizedThreadStart(CancelProcessThreadMain));
                CancelProcessThread.SetApartmentState(System.Threading.ApartmentState.STA);
                CancelProcessThread.Start(parameter);
            }

            /// <summary>
            /// Each pass fetches the next ticked row, logs in with that row's account if it differs
            /// from lastlogin, then cancels the bid. The loop ends with CompleteProcess when no
            /// ticked row is left or a stop was requested, and with ExceptionExit on any failure.
            /// Every exit path raises exactly one of these two, and that is what runs PostCancel.
            /// </summary>
            private void CancelProcessThreadMain(object parameter)
            {
                CancelParam param = new CancelParam();
                System.Diagnostics.StackTrace tr = new System.Diagnostics.StackTrace();
                // Frame 0 is this method, so its signature is added to error messages as the
                // location.
                string MethodName = tr.GetFrame(0).GetMethod().ToString();
                do
                {
                    if (!GetCancelParam(param))
                    {
                        CompleteProcess("完了しました。");
                        return;
                    }
                    if (param.SelectedLogin != maindlg.lastlogin)
                    {
                        string id; string pass;
                        if ((id = maindlg.mainform.setting.LoginData.GetKey(param.SelectedLogin)) == null)
                        {
                            ExceptionExit(param.index, "ログインデータが見つかりません。" + "\n" + "場所 " + MethodName);
                            return;
                        }
                        // The password is the first value stored under the account key.
                        pass = maindlg.mainform.setting.LoginData.GetValues(id)[0];

                        maindlg.mainform.Logout();

                        try
                        {
                            Login(id, pass);
                            maindlg.lastlogin = param.SelectedLogin;
                        }
                        catch (Exception ex)
                        {
                            maindlg.lastlogin = -1;
                            ExceptionExit(param.index, ex.Message + "\n" + MethodName);
                            return;
                        }

                    }
                    try
                    {
                        // A false result means the cancellation could not be confirmed. The run
                        // stops there instead of going on to other rows.
                        if (maindlg.mainform.CancelBid(param.url, param.AuctionID, param.cancelBidUserID, param.blacklist, postfunc))
                        {
                            CancelComplete(param.index);
                        }
                        else
                        {
                            ExceptionExit(param.index, "取り消しの確認が取れませんでした。" + "\n" + "場所 " + MethodName);
                            return;
                        }
                    }
                    catch (Exception ex)
                    {
                        ExceptionExit(param.index, ex.Message + "\n" + MethodName);
                        return;
                    }
                } while (!webutl.stpreq.stop);
                CompleteProcess("停止しました。");
            }

            /// <summary>
            /// Calls the main form's Login until it succeeds. After each failure webutl.Retry
            /// decides whether to try again; when it declines, the error is rethrown with this
            /// method's location added. InitRetry runs first so this login starts with fresh retry
            /// state.
            /// </summary>
            private void Login(string id, string pass)
            {
                webutl.InitRetry();
                do
                {
                    try
                    {
                        maindlg.mainform.Login(id, pass, true);
                    }
                    catch (Exception ex)
                    {
                        if (!webutl.Retry(ex.Message))
                        {
                            System.Diagnostics.StackTrace tr = new System.Diagnostics.StackTrace();
                            string MethodName = tr.GetFrame(0).GetMethod().ToString();
                            throw new Exception(ex.Message + "\n" + "場所 " + MethodName);
                        }
                        else
                        {
                            continue;
                        }
                    }
                    break;
                } while (true);
            }

            /// <summary>
            /// Filled by canprc_GetCancelParam for one row. A single instance is reused for every
            /// pass of the loop.
            /// </summary>
            public class CancelParam
            {
                public int index;
                public int SelectedLogin;
                public string url;
                public string AuctionID;
                public string cancelBidUserID;
                public bool blacklist;

            }
        }
    }
}
