using System;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Windows.Forms;
using NUnit.Framework;

namespace CancelBid.Tests
{
	public class StartTests : Harness
	{
		private void AssertWatching()
		{
			Assert.AreEqual(0, Call(form, "GetCurState"), "normal state");
			Assert.IsTrue(((Form1.BaseTimer)Get(form, "bstmr")).tmr.Enabled, "timers running");
		}

		// A first start asks the settings and the session handle, then watches in the tray; the next start loads the token.
		[Test]
		public void FirstStartAsksSettingsAndSessionHandleThenWatches()
		{
			StartServer(Auction("a1", "taro", 60, "good"));
			answer["dlgSetting"] = delegate(Form f)
			{
				// The first OK, pressed with no ID added, must be refused; the ID is added only
				// after that.
				Ctl<Button>(f, "btnOK").PerformClick();
				Ctl<TextBox>(f, "txtYahooJapanID").Text = "taro";
				Ctl<TextBox>(f, "txtPassword").Text = Password("taro");
				Ctl<Button>(f, "btnAdd").PerformClick();
				Ctl<Button>(f, "btnOK").PerformClick();
			};
			Start(null);

			Assert.That(seen, Has.Some.StringContaining("追加して選択"), "OK without an ID is refused");
			Assert.That(seen, Has.Some.StringContaining("Session Handle を取得しました"));
			Assert.AreEqual("taro", form.setting.YahooJapanID);
			AssertWatching();
			ToolStripItemCollection help = ((ToolStripMenuItem)Get(form, "tmiHelp")).DropDownItems;
			Assert.AreEqual(new string[] { "使い方(&U)", "よくある質問(&Q)", "バージョン情報(&A)" }, new string[] { help[0].Text, help[1].Text, help[2].Text });
			// v116 holds the day the trial of the built-in ID started.
			Assert.AreEqual(DateTime.Today.ToString("yyyy/MM/dd"), ConfigValue("v116"), "the trial of the built-in id counts from today");
			Call(form, "bstmr_Tick", 2);
			// A tick may already have passed, so the countdown can read 60:00 or a value just
			// under it.
			StringAssert.IsMatch("^taro\nインターバル：あと(60:00|59:5\\d)\nクリティカル：ポーリング$", ((NotifyIcon)Get(form, "notifyIcon1")).Text);

			// The second start reads the token file written by the first one.
			form.Dispose();
			seen.Clear();
			Start(Setting("taro"));
			AssertWatching();
			Assert.That(seen, Has.None.StringContaining("Session Handle"), "the saved token is loaded without asking");
		}

		// The help menu's version item shows the version.
		[Test]
		public void VersionItemShowsTheVersion()
		{
			StartServer();
			Start(Setting("taro"));
			string version = null;
			answer["dlgVersion"] = delegate(Form f) { version = Ctl<Label>(f, "lblVersion").Text + " / " + Ctl<Label>(f, "lblCopyright").Text; f.Close(); };
			((ToolStripMenuItem)Get(form, "tmiHelp")).DropDownItems["version"].PerformClick();
			Assert.AreEqual("CancelBid v.1.1.6 / Copyright by " + Company, version);
		}

		// A wrong verifier comes back with the oauth_problem and nothing is saved; キャンセル leaves the error state.
		[Test]
		public void WrongVerifierIsRefusedAndNothingIsSaved()
		{
			StartServer();
			answer["dlgOAuthVerifier"] = delegate(Form f)
			{
				Approve("taro");
				Verify(f, "000000");
				Ctl<Button>(f, "btnCancel").PerformClick();
			};
			Start(Setting("taro"));
			Assert.That(seen, Has.Some.StringEnding("\nOAuth oauth_problem=token_rejected"));
			Assert.IsFalse(File.Exists(TokenFile("taro")));
			Assert.AreEqual(3, Call(form, "GetCurState"), "error state");
			Assert.AreEqual("停止中（Session Handleエラー）", ((NotifyIcon)Get(form, "notifyIcon1")).Text);
		}

		// With the trial's stored day past the limit the start ends at the notice; ResetExpire in the config restarts the count.
		[Test]
		public void EndedTrialStopsTheStartUntilTheConfigResetsIt()
		{
			StartServer();
			// A start date 30 days back is past the trial limit.
			ConfigValue("v116", DateTime.Today.AddDays(-30).ToString("yyyy/MM/dd"));
			Start(Setting("taro"));
			Assert.That(seen, Has.Some.EqualTo("dlgLeadWebpage"));
			Assert.IsTrue(form.IsDisposed, "the start ends");

			string config = Path.Combine(dir, "config.xml");
			// ResetExpire sets v116 to its date, one day back, which is still within the trial.
			File.WriteAllText(config, File.ReadAllText(config).Replace("</Config>", "<ResetExpire date=\"" + DateTime.Today.AddDays(-1).ToString("yyyy/MM/dd") + "\" /></Config>"));
			Start(Setting("taro"));
			AssertWatching();
			Assert.AreEqual(DateTime.Today.AddDays(-1).ToString("yyyy/MM/dd"), ConfigValue("v116"));
		}

		// F11 held at the start asks the licence server, which refuses; no key is stored and the start runs under the trial.
		[Test]
		public void ActivationIsRefusedAndLeavesNoKey()
		{
			StartServer();
			// The key is held down through Start and released in finally, so no later test starts
			// with it still held.
			Process.Start("xdotool", "keydown F11").WaitForExit();
			try
			{
				Start(Setting("taro"));
			}
			finally
			{
				Process.Start("xdotool", "keyup F11").WaitForExit();
			}
			Assert.That(seen, Has.Some.StringStarting("アクティベーションできませんでした。"));
			Assert.IsNull(ConfigValue("licensekey"));
			AssertWatching();
		}

		// The config unreachable even at the default address: the notice leads to the homepage and the program ends.
		[Test]
		public void UnreachableConfigEndsAtTheNotice()
		{
			// No server is started, and every request fails through the dead port.
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 9);
			Start(Setting("taro"));
			Assert.That(seen, Has.Some.EqualTo("dlgLeadWebpage"));
			Assert.IsTrue(form.IsDisposed);
		}

		// F5 and F12 held at the start: the config address and an own application id are saved, every API call carries the own id and no trial runs.
		[Test]
		public void OwnApplicationIdIsUsedWithoutTrial()
		{
			// With builtin false, any call made with the built-in credentials fails, so the
			// asserts below show that the own ID was used.
			StartServer(3600, false, Auction("a1", "taro", 60, "good"));
			answer["dlgConfig"] = delegate(Form f)
			{
				Ctl<TextBox>(f, "txtUrl").Text = "http://config.example/dotnet/config/";
				Ctl<Button>(f, "btnOK").PerformClick();
			};
			answer["dlgYDN"] = delegate(Form f)
			{
				Ctl<TextBox>(f, "txtAppid").Text = "own-id";
				// The first OK has only appid filled and is refused, so the dialog stays open for
				// the other two values.
				Ctl<Button>(f, "btnOK").PerformClick();
				Ctl<TextBox>(f, "txtConsumerKey").Text = "own-key";
				Ctl<TextBox>(f, "txtConsumerSecret").Text = "own-secret";
				Ctl<Button>(f, "btnOK").PerformClick();
			};
			Process.Start("xdotool", "keydown F5 keydown F12").WaitForExit();
			try
			{
				Start(Setting("taro"));
			}
			finally
			{
				Process.Start("xdotool", "keyup F5 keyup F12").WaitForExit();
			}
			Assert.That(seen, Has.Some.StringContaining("すべて入力してください"), "only some filled is refused");
			Assert.AreEqual("http://config.example/dotnet/config/", ConfigValue("url"));
			AssertWatching();
			Assert.IsNull(ConfigValue("v116"), "no trial");
			Assert.IsFalse(form.CheckCritical(), "sellingList answers the own id");
			Check(0);
			Assert.AreEqual(0, Call(form, "GetCurState"), "mySellingList and ShowRating answer the own id");
		}
	}
}
