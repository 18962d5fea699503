/*
 * Activates a license by posting the key and process id to Url through the main form's PostData.
 * It cuts the text between <Licensekey> and </Licensekey> out of the reply and stores it as
 * licensekey in the current user's config registry key, where ReadLicensekey reads it back.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CancelBid
{
	//ライセンス認証
	public class Authentication
	{
		public string Url;

		private Form1 mainform;

		public Authentication(Form1 value)
		{
			mainform = value;
		}

		public void Activation(string key, string procid)
		{
			string msg;
			try
			{
				string result = mainform.PostData(Url, "key=" + key + "&procid=" + procid, false);
				string sta = "<Licensekey>", end = "</Licensekey>";
				int pos1 = result.IndexOf(sta), pos2 = result.IndexOf(end);
				// Both tags must be present with at least one character between them; otherwise
				// the whole reply becomes the failure message.
				if (pos1 >= 0 && pos2 > pos1 + sta.Length)
				{
					GetKey().SetValue("licensekey", result.Substring(pos1 + sta.Length, pos2 - pos1 - sta.Length));
					MessageBox.Show("アクティベーションしました。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return;
				}
				msg = result;
			}
			catch (Exception exp)
			{
				msg = exp.Message;
			}
			MessageBox.Show("アクティベーションできませんでした。\n" + msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		public string ReadLicensekey()
		{
			return (string)GetKey().GetValue("licensekey", "");
		}

		private RegistryKey GetKey()
		{
			return Registry.CurrentUser.CreateSubKey("Software\\" + Application.CompanyName + "\\config");
		}
	}
}
