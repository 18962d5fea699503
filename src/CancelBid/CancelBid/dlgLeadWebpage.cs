/*
 * Message dialog with a link: Msg and Url fill the labels, a click opens the link text through the
 * shell, and with JumpClose set the dialog closes after a successful open.
 */
using System;
using System.Windows.Forms;

namespace CancelBid
{
    public partial class dlgLeadWebpage : Form
    {
        public bool JumpClose;

        public dlgLeadWebpage(Form1 value)
        {
            InitializeComponent();
            // The form is used only to choose centring on the parent; it is not stored.
            if (value != null)
            {
                StartPosition = FormStartPosition.CenterParent;
            }
        }

        public string Msg
        {
            set { lblMsg.Text = value; }
        }

        public string Url
        {
            set { lnkUrl.Text = value; }
        }

        private void lnkUrl_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            try
            {
                System.Diagnostics.Process.Start(lnkUrl.Text);
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // A failed open keeps the dialog open even with JumpClose set.
                return;
            }
            if (JumpClose)
            {
                Close();
            }
        }
    }
}
