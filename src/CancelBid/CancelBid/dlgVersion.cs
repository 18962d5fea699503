using System.Windows.Forms;

namespace CancelBid
{
    public partial class dlgVersion : Form
    {
        public dlgVersion()
        {
            InitializeComponent();
        }

        public string Version
        {
            set { lblVersion.Text = value; }
        }

        public string Copyright
        {
            set { lblCopyright.Text = value; }
        }
    }
}
