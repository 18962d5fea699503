/*
 * Keeps the user's own application ID, consumer key and consumer secret as values of the current
 * user's registry config key. Load copies the stored values into the three boxes. OK either saves
 * all three trimmed or, when every box is blank, deletes all three. A partly filled set is refused
 * with a message, and the dialog stays open.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CancelBid
{
    public partial class dlgYDN : Form
    {
        /// <summary>
        /// Index i pairs a registry value name with the box at the same index in GetTextBoxes, so
        /// the two arrays must keep the same order.
        /// </summary>
        private string[] names = { "appid", "consumerKey", "consumerSecret" };

        public dlgYDN()
        {
            InitializeComponent();
        }

        private TextBox[] GetTextBoxes()
        {
            return new TextBox[] { txtAppid, txtConsumerKey, txtConsumerSecret };
        }

        private void dlgYDN_Load(object sender, EventArgs e)
        {
            RegistryKey key = GetConfigKey();
            TextBox[] txt = GetTextBoxes();
            for (int i = 0; i < names.Length; i++)
            {
                // A value that is not there reads as "", so boxes start empty before anything is
                // saved.
                txt[i].Text = (string)key.GetValue(names[i], "");
            }
            key.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            RegistryKey key = GetConfigKey();
            TextBox[] txt = GetTextBoxes();
            int n = 0;
            foreach (TextBox t in txt)
            {
                if (t.Text.Trim() != "")
                {
                    n++;
                }
            }
            // All or none: with three boxes, n of 1 or 2 warns and returns without setting
            // DialogResult, so the dialog stays open.
            if (n != 0 && n != txt.Length)
            {
                MessageBox.Show("アプリケーションID、コンシューマキー、コンシューマシークレットをすべて入力してください。\nすべて空欄にすると組み込みのアプリケーションIDを使います。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                key.Close();
                return;
            }
            for (int i = 0; i < names.Length; i++)
            {
                if (n == 0)
                {
                    // The false argument makes a missing value no error, so clearing an already
                    // empty setting works.
                    key.DeleteValue(names[i], false);
                }
                else
                {
                    key.SetValue(names[i], txt[i].Text.Trim());
                }
            }
            key.Close();
            // btnOK has no DialogResult of its own, so only this line closes the modal dialog with
            // OK.
            DialogResult = DialogResult.OK;
        }

        private RegistryKey GetConfigKey()
        {
            // CreateSubKey opens the key writable and creates it if absent; each caller closes it.
            return Registry.CurrentUser.CreateSubKey("Software\\" + Application.CompanyName + "\\config");
        }
    }
}
