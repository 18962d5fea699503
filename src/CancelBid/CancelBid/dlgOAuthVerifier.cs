/*
 * Shows an HTML page and takes the verification code the user types, passing it to the main form's
 * GetAccessToken. The dialog closes with OK only when that call returns an empty string, and any
 * other return is shown as the failure reason.
 */
using System;
using System.Windows.Forms;

namespace CancelBid
{
    public partial class dlgOAuthVerifier : Form
    {
        private Form1 mainform;

        public dlgOAuthVerifier(Form1 value)
        {
            mainform = value;
            InitializeComponent();
        }

        public void GetDocument(string html)
        {
            webBrowser1.DocumentText = html;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            string verifier = txtVerifier.Text.Trim();
            // Whitespace-only input is rejected before any request is made.
            if (verifier == "")
            {
                MessageBox.Show("認証コードを入力してください。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            string msg = mainform.GetAccessToken(verifier);
            if (msg != "")
            {
                MessageBox.Show("Session Handle を取得できませんでした。\n" + msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }
            DialogResult = DialogResult.OK;
        }
    }
}
