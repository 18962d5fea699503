/*
 * Edits a Form1.Setting: Load copies its values into the controls, and OK copies them back and
 * closes with DialogResult.OK. The ID list box mirrors LoginData by index. Add and Remove change
 * LoginData at once, so those edits stay in setting even if the dialog is cancelled.
 */
using System;
using System.Windows.Forms;

namespace CancelBid
{
    public partial class dlgSetting : Form
    {
        /// <summary>
        /// Public so the caller can hand in its own Setting before showing the dialog and read the
        /// result afterwards.
        /// </summary>
        public Form1.Setting setting = new Form1.Setting();

        public dlgSetting()
        {
            InitializeComponent();
        }

        private void dlgSetting_Load(object sender, EventArgs e)
        {
            // Items follow LoginData's key order, which lets the handlers below use a list index
            // as a LoginData index.
            for (int i = 0; i < setting.LoginData.Count; i++)
            {
                lstYahooJapanID.Items.Add(setting.LoginData.GetKey(i));
            }
            // Setting an index outside the list throws; -1 leaves nothing selected.
            lstYahooJapanID.SelectedIndex = setting.SelectedLogin;

            // A stored value outside a NumericUpDown's Minimum to Maximum range makes this
            // assignment throw.
            nudTotalGoodRating.Value = setting.TotalGoodRating;
            nudTotalBadRating.Value = setting.TotalBadRating;
            chkBlacklist.Checked = setting.Blacklist;

            nudIntervalCheckInterval.Value = setting.IntervalCheckInterval;
            chkHighestLimitedInterval.Checked = setting.HighestLimitedInterval;
            chkCancelEnableInterval.Checked = setting.CancelEnableInterval;

            nudCriticalTime.Value = setting.CriticalTime;
            nudWatchCriticalInterval.Value = setting.WatchCriticalInterval;
            chkHighestLimitedCritical.Checked = setting.HighestLimitedCritical;
            chkCancelEnableCritical.Checked = setting.CancelEnableCritical;

            nudDeadZone.Value = setting.DeadZone;
            nudRetryMaximum.Value = setting.Retry.maximum;
            nudRetryInterval.Value = setting.Retry.interval;
            nudWaitYDNApi.Value = setting.WaitYDNApi;
        }

        private void lstYahooJapanID_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (lstYahooJapanID.SelectedIndex >= 0)
            {
                txtYahooJapanID.Text = setting.LoginData.GetKey(lstYahooJapanID.SelectedIndex);
                // Only the first value stored for the ID is shown as its password.
                txtPassword.Text = setting.LoginData.GetValues(lstYahooJapanID.SelectedIndex)[0];
            }
        }

        private void btnAdd_Click(object sender, EventArgs e)
        {
            string id = txtYahooJapanID.Text.Trim();
            if (id == "" || txtPassword.Text == "")
            {
                MessageBox.Show("Yahoo JAPAN ID とパスワードを入力してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            // A null Get marks a new ID, so an existing one is not listed twice and Set just
            // stores the new password for it.
            if (setting.LoginData.Get(id) == null)
            {
                lstYahooJapanID.Items.Add(id);
            }
            setting.LoginData.Set(id, txtPassword.Text);
            // When the selection changes, this raises SelectedIndexChanged, which refills the text
            // boxes from LoginData.
            lstYahooJapanID.SelectedIndex = lstYahooJapanID.FindStringExact(id);
        }

        private void btnRemove_Click(object sender, EventArgs e)
        {
            int idx = lstYahooJapanID.SelectedIndex;
            if (idx >= 0)
            {
                // The key is read by index before the item is removed, so both collections drop
                // the same entry.
                setting.LoginData.Remove(setting.LoginData.GetKey(idx));
                lstYahooJapanID.Items.RemoveAt(idx);
            }
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // This makes SelectedLogin a valid list index whenever the dialog returns OK.
            if (lstYahooJapanID.SelectedIndex < 0)
            {
                MessageBox.Show("使用する Yahoo JAPAN ID を追加して選択してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            setting.SelectedLogin = lstYahooJapanID.SelectedIndex;

            // The decimal Value is cast to int, which drops any fraction.
            setting.TotalGoodRating = (int)nudTotalGoodRating.Value;
            setting.TotalBadRating = (int)nudTotalBadRating.Value;
            setting.Blacklist = chkBlacklist.Checked;

            setting.IntervalCheckInterval = (int)nudIntervalCheckInterval.Value;
            setting.HighestLimitedInterval = chkHighestLimitedInterval.Checked;
            setting.CancelEnableInterval = chkCancelEnableInterval.Checked;

            setting.CriticalTime = (int)nudCriticalTime.Value;
            setting.WatchCriticalInterval = (int)nudWatchCriticalInterval.Value;
            setting.HighestLimitedCritical = chkHighestLimitedCritical.Checked;
            setting.CancelEnableCritical = chkCancelEnableCritical.Checked;

            setting.DeadZone = (int)nudDeadZone.Value;
            setting.Retry.maximum = (int)nudRetryMaximum.Value;
            setting.Retry.interval = (int)nudRetryInterval.Value;
            setting.WaitYDNApi = (int)nudWaitYDNApi.Value;

            // Setting DialogResult closes the modal dialog and hands OK back to ShowDialog's
            // caller.
            DialogResult = DialogResult.OK;
        }
    }
}
