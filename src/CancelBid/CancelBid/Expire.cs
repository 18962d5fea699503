/*
 * Keeps a trial period per version name in the current user's registry: the first Check stores
 * today as the start, and later checks pass until start plus limit days, after which a dialog
 * points to the home page and Check returns false.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using Microsoft.Win32;

namespace CancelBid
{
	//組み込みアプリケーションIDの試用期間
	public class Expire
	{
		public string Url;
		public bool CenterParent;

		private Form1 mainform;

		public Expire(Form1 value)
		{
			mainform = value;
		}

		public bool Check(string ver, int limit, string home)
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\" + Application.CompanyName + "\\config");
			DateTime start;
			if (!GetStart(key, ver, out start))
			{
				start = DateTime.Today;
				// The invariant culture keeps the slash separator, so GetStart's exact parse reads
				// the value back.
				key.SetValue(ver, start.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));
			}

			// With limit 30, the start day and the next 29 days pass; day 30 fails.
			if (DateTime.Today < start.AddDays(limit))
				return true;

			dlgLeadWebpage dlg = new dlgLeadWebpage(CenterParent ? mainform : null);
			dlg.Text = Application.ProductName;
			dlg.Msg = "組み込みアプリケーションIDの試用期間（" + limit.ToString() + "日）が終了しました。\n引き続きご使用になるには、独自のアプリケーションIDが必要です。\n詳しくはホームページ " + home + " をご覧ください。";
			dlg.Url = Url;
			dlg.ShowDialog();
			return false;
		}

		public void ResetExpire(string ver, DateTime date)
		{
			RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\" + Application.CompanyName + "\\config");
			DateTime start;
			// ResetExpire only moves an existing start later; it never creates one.
			if (GetStart(key, ver, out start) && start < date)
				key.SetValue(ver, date.ToString("yyyy/MM/dd", CultureInfo.InvariantCulture));
		}

		private bool GetStart(RegistryKey key, string ver, out DateTime start)
		{
			return DateTime.TryParseExact((string)key.GetValue(ver, ""), "yyyy/MM/dd", CultureInfo.InvariantCulture, DateTimeStyles.None, out start);
		}
	}
}
