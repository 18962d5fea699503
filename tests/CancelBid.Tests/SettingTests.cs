/*
 * Checks that settings changed through the setting dialog apply at once, and that switching the ID
 * logs in as the new one. It also checks that SaveSetting and LoadSetting round-trip every public
 * field of Form1.Setting through CancelBid.dat without the password in plain text.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using NUnit.Framework;

namespace CancelBid.Tests
{
	public class SettingTests : Harness
	{
		// A change through 設定 is in force at once; a change of ID takes a session handle for it and logs in as it.
		[Test]
		public void ChangedSettingsTakeEffectAndNewIdLogsIn()
		{
			StartWatching();
			answer["dlgSetting"] = delegate(Form f)
			{
				Ctl<NumericUpDown>(f, "nudTotalBadRating").Value = 7;
				// Index 1 picks the second ID in the list, which the asserts below expect to be
				// hanako.
				Ctl<ListBox>(f, "lstYahooJapanID").SelectedIndex = 1;
				Ctl<Button>(f, "btnOK").PerformClick();
			};
			Click(form, "tmiSetting");
			Assert.AreEqual(7, form.setting.TotalBadRating);
			Assert.AreEqual("hanako", form.setting.YahooJapanID);
			Assert.That(seen, Has.Some.StringContaining("'hanako' は Session Handle を取得していません"));
			Assert.AreEqual("hanako", LoggedInAs());
			Assert.IsTrue(Watching);
		}

		/// <summary>
		/// Flattens every public field to text: a NameValueCollection as key=value pairs, a
		/// RetryParam as maximum/interval without its field name, and any other field as
		/// name=value. Two settings can then be compared as one string.
		/// </summary>
		private static string Dump(Form1.Setting s)
		{
			StringBuilder sb = new StringBuilder();
			foreach (FieldInfo f in typeof(Form1.Setting).GetFields())
			{
				object v = f.GetValue(s);
				if (v is NameValueCollection)
					foreach (string k in ((NameValueCollection)v).AllKeys)
						sb.Append(k + "=" + ((NameValueCollection)v)[k] + ",");
				else if (v is Form1.Setting.RetryParam)
					sb.Append(((Form1.Setting.RetryParam)v).maximum + "/" + ((Form1.Setting.RetryParam)v).interval);
				else
					sb.Append(f.Name + "=" + v + ",");
			}
			return sb.ToString();
		}

		// CancelBid.dat, written at the exit and read at the start, keeps every field of the settings, the passwords encrypted.
		[Test]
		public void CancelBidDatKeepsEverySetting()
		{
			Form1 a = new Form1();
			Form1.Setting s = Setting("taro", "hanako");
			s.SelectedLogin = 1;
			s.TotalGoodRating = 3;
			s.TotalBadRating = 4;
			// The chained assignment sets all four flags true.
			s.Blacklist = s.HighestLimitedInterval = s.CancelEnableInterval = s.CancelEnableCritical = true;
			s.HighestLimitedCritical = false;
			s.IntervalCheckInterval = 15;
			s.CriticalTime = 7;
			s.WatchCriticalInterval = 20;
			s.DeadZone = 9;
			s.Retry.maximum = 5;
			s.Retry.interval = 45;
			s.WaitYDNApi = 250;
			a.setting.Copy(s);
			Call(a, "SaveSetting");
			StringAssert.DoesNotContain(Password("taro"), File.ReadAllText(Path.Combine(Bin, "CancelBid.dat")), "no password in the clear");

			Form1 b = new Form1();
			Assert.IsTrue((bool)Call(b, "LoadSetting"));
			Assert.AreEqual(Dump(s), Dump(b.setting));
			// Guards against the dumps matching only because both kept the defaults.
			Assert.AreNotEqual(Dump(new Form1.Setting()), Dump(b.setting));
		}
	}
}
