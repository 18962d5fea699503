/*
 * Ad window that renders the HTML given to AdsDoc, takes its client size from ContentsSize,
 * centres itself on the main form when CenterParent is set, and raises NoticeClosing once closed
 * so its owner can react.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace CancelBid
{
    public partial class dlgAds : Form
    {
        public delegate void NoticeClosingDelegate(object sender);
        public event NoticeClosingDelegate NoticeClosing;

        public bool CenterParent;

        private Form1 mainform;

        public dlgAds(Form1 value)
        {
            mainform = value;
            InitializeComponent();
        }

        public string AdsDoc
        {
            set { webBrowser1.DocumentText = value; }
        }

        public Size ContentsSize
        {
            set { ClientSize = value; }
        }

        private void dlgAds_Load(object sender, EventArgs e)
        {
            if (CenterParent)
            {
                // Example: a main form at Left 100 and 800 wide, with this window 400 wide, gives
                // Left 100 + 200 = 300.
                Location = new Point(mainform.Left + (mainform.Width - Width) / 2, mainform.Top + (mainform.Height - Height) / 2);
            }
        }

        private void dlgAds_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (NoticeClosing != null)
            {
                NoticeClosing(this);
            }
        }
    }
}
