/*
 * Edits one optional "url" string kept under the current user's registry config key; it is loaded
 * into the text box on Load and written back on OK.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CancelBid
{
    public partial class dlgConfig : Form
    {
        public dlgConfig()
        {
            InitializeComponent();
        }

        private void dlgConfig_Load(object sender, EventArgs e)
        {
            RegistryKey key = GetConfigKey();
            txtUrl.Text = (string)key.GetValue("url", "");
            key.Close();
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            RegistryKey key = GetConfigKey();
            // Blank or whitespace-only input removes the value, and passing false keeps
            // DeleteValue from throwing when the value is already absent.
            if (txtUrl.Text.Trim() == "")
            {
                key.DeleteValue("url", false);
            }
            else
            {
                key.SetValue("url", txtUrl.Text.Trim());
            }
            key.Close();
            DialogResult = DialogResult.OK;
        }

        private RegistryKey GetConfigKey()
        {
            // CreateSubKey opens the key for writing, creating it first if it is missing.
            return Registry.CurrentUser.CreateSubKey("Software\\" + Application.CompanyName + "\\config");
        }
    }
}
