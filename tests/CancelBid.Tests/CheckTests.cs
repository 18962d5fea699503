using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using NUnit.Framework;

namespace CancelBid.Tests
{
	public class CheckTests : Harness
	{
		// The interval check reads every page, logs or cancels only the bidders whose rating breaks the settings,
		// the highest only when so set, each bidder once; with the log window open the rows come in live.
		[Test]
		public void IntervalCheckCancelsOnlyBiddersThatBreakTheRules()
		{
			// Bidders are listed in bid order, so the last one is the highest bidder: a1's is good
			// and a2's is bad3. h1 belongs to hanako, not the selected ID, so no check ever
			// touches it.
			StartWatching(Auction("a1", "taro", 60, "bad1", "good"), Auction("a2", "taro", 120, "bad2", "bad3"), Auction("a3", "taro", 180, "bad1"), Auction("h1", "hanako", 60, "bad1"));
			form.setting.HighestLimitedInterval = true;
			Check(0);
			Assert.AreEqual("a2/bad3/False a3/bad1/False", Log(), "highest only, logged only");

			form.setting.HighestLimitedInterval = false;
			form.setting.CancelEnableInterval = true;
			form.setting.Blacklist = true;
			// The second check runs while the log is open, to count rows as they arrive. The two
			// earlier rows plus the two new ones make 4, because bidders already logged are not
			// logged again.
			answer["dlgLog"] = delegate(Form f)
			{
				Check(0);
				Assert.AreEqual(4, Ctl<DataGridView>(f, "dgvBid").Rows.Count);
				f.Close();
			};
			Click(form, "tmiLog");
			Assert.That(seen, Has.Some.EqualTo("dlgLog"));
			// The rows from the first check keep actual False; only the new rows are cancelled.
			Assert.AreEqual("a2/bad3/False a3/bad1/False a1/bad1/True a2/bad2/True", Log());
			Assert.AreEqual("good", Bids("a1"));
			Assert.AreEqual("bad3", Bids("a2"));
			Assert.AreEqual("bad1", Bids("a3"));
			// With Blacklist on, each cancelled bidder is added to the seller's blacklist.
			Assert.AreEqual("bad1,bad2", Blacklist("taro"));
			Assert.IsTrue(Watching);
		}

		// An auction ending within CriticalTime and outside DeadZone starts the critical check, which goes over it until none is left.
		[Test]
		public void CriticalWatchChecksAuctionsAboutToEnd()
		{
			// c0 ends in half a minute, inside DeadZone 60. c1 ends in 3 minutes, beyond
			// CriticalTime 2 but within 5. c2 ends in 30 minutes and stays outside both.
			StartWatching(Auction("c0", "taro", 0.5, "bad3"), Auction("c1", "taro", 3, "bad1"), Auction("c2", "taro", 30, "bad2"));
			form.setting.DeadZone = 60;
			form.setting.CriticalTime = 2;
			Assert.IsFalse(form.CheckCritical(), "c0 in the dead zone, c1 outside the window");
			form.setting.CriticalTime = 5;
			form.setting.CancelEnableCritical = true;
			Call(form, "bstmr_Tick", 1);
			Assert.IsTrue(Busy);
			Assert.AreEqual(2, Call(form, "GetCurState"), "critical icon");
			// The critical loop repeats while any auction is in the window. After the first
			// cancel, CriticalTime 0 empties the window so the loop can end.
			Pump(delegate { return form.CancelList.Count > 0; });
			form.setting.CriticalTime = 0;
			Pump(delegate { return !Busy; });
			Assert.AreEqual("c1/bad1/True", Log());
			Assert.AreEqual("bad3", Bids("c0"));
			Assert.AreEqual("", Bids("c1"));
			Assert.AreEqual("bad2", Bids("c2"));
			Assert.AreEqual(0, Call(form, "GetCurState"));
		}

		// An expired access token is renewed with the session handle and saved, and the check goes on.
		[Test]
		public void ExpiredTokenIsRenewedDuringTheCheck()
		{
			StartServer(2, true, Auction("a1", "taro", 60, "bad1"));
			Start(Setting("taro"));
			string token = File.ReadAllText(TokenFile("taro"));
			// The wait is longer than the 2-second token lifetime, so the check's first call meets
			// an expired token.
			Thread.Sleep(2500);
			Check(0);
			Assert.AreEqual("a1/bad1/False", Log());
			Assert.AreNotEqual(token, File.ReadAllText(TokenFile("taro")));
			Assert.IsTrue(Watching);
		}

		// A check that cannot reach the server ends in the error state with the message; 再開する leaves it.
		[Test]
		public void FailedCheckStopsUntilRestart()
		{
			StartWatching(Auction("a1", "taro", 60, "bad1"));
			IWebProxy proxy = WebRequest.DefaultWebProxy;
			// A proxy at loopback port 9 makes every request fail to connect.
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 9);
			Check(0);
			Assert.That(seen, Has.Some.StringStarting("例外の発生により機能を停止しました。"));
			Assert.AreEqual(3, Call(form, "GetCurState"));
			// The error state also stops the base timer, so no further check fires until a
			// restart.
			Assert.IsFalse(((Form1.BaseTimer)Get(form, "bstmr")).tmr.Enabled);

			WebRequest.DefaultWebProxy = proxy;
			Click(form, "tmiRestart");
			Assert.IsTrue(Watching);
		}

		// A critical watch tick that fails goes on in the retry channel; once that succeeds the interval and critical checks fire again.
		[Test]
		public void CriticalWatchGoesOnAfterASuccessfulRetry()
		{
			StartWatching(Auction("a1", "taro", 60, "bad1"));
			IWebProxy proxy = WebRequest.DefaultWebProxy;
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 9);
			// Channel 1 fails here, and the work goes on through channel 3 once the proxy is
			// restored.
			Call(form, "bstmr_Tick", 1);
			WebRequest.DefaultWebProxy = proxy;
			Call(form, "bstmr_Tick", 3);
			Form1.BaseTimer bstmr = (Form1.BaseTimer)Get(form, "bstmr");
			// A count of 1 lets the next timer tick fire channel 0 at once.
			bstmr.channel[0].count = 1;
			Call(bstmr, "tmr_Tick", null, EventArgs.Empty);
			Assert.IsTrue(Busy, "the interval check fires");
			Pump(delegate { return !Busy; });
			Assert.AreEqual("a1/bad1/False", Log());
		}

		// A proxy that answers every request with 500 Internal Server Error.
		private static TcpListener ServerError()
		{
			// Port 0 lets the system pick a free port, which is then read back from LocalEndpoint.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			Thread thread = new Thread(delegate()
			{
				// Stop closes the listener, so AcceptSocket throws SocketException and the thread
				// ends.
				try
				{
					while (true)
					{
						using (Socket s = listener.AcceptSocket())
						{
							string request = "";
							byte[] buf = new byte[4096];
							int n = 1;
							// Reading stops at the end of the headers or when the peer closes; the
							// body is never read.
							while (n > 0 && !request.Contains("\r\n\r\n"))
								request += Encoding.ASCII.GetString(buf, 0, n = s.Receive(buf));
							s.Send(Encoding.ASCII.GetBytes("HTTP/1.1 500 Internal Server Error\r\nContent-Length: 0\r\nConnection: close\r\n\r\n"));
						}
					}
				}
				catch (SocketException)
				{
				}
			});
			// As a background thread it cannot keep the test process alive.
			thread.IsBackground = true;
			thread.Start();
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", ((IPEndPoint)listener.LocalEndpoint).Port);
			return listener;
		}

		// An API that keeps answering 500 is retried Retry.maximum times, then the check ends in the error state.
		[Test]
		public void ServerErrorIsRetriedThenStops()
		{
			StartWatching();
			int retries = 0;
			((WebUtility)Get(Get(form, "checkbid"), "webutl")).StartRetry += delegate { retries++; };
			IWebProxy proxy = WebRequest.DefaultWebProxy;
			TcpListener listener = ServerError();
			try
			{
				Check(0);
			}
			finally
			{
				WebRequest.DefaultWebProxy = proxy;
				listener.Stop();
			}
			// 2 is the Retry.maximum that Setting sets.
			Assert.AreEqual(2, retries);
			Assert.That(seen, Has.Some.StringStarting("例外の発生により機能を停止しました。").And.StringContaining("(500)"));
			Assert.AreEqual(3, Call(form, "GetCurState"));
		}

		// 終了する during a check waits for it, saves CancelBid.dat and ends.
		[Test]
		public void ExitWaitsForTheRunningCheckAndSaves()
		{
			StartWatching(Auction("a1", "taro", 60, "bad1"), Auction("a2", "taro", 60, "bad2"));
			string dat = Path.Combine(Bin, "CancelBid.dat");
			File.Delete(dat);
			// A 500 ms wait on each API call keeps the check running when 終了する is clicked.
			form.setting.WaitYDNApi = 500;
			Call(form, "bstmr_Tick", 0);
			Click(form, "tmiExit");
			Assert.That(seen, Has.Some.EqualTo("終了してよろしいですか？"));
			Assert.IsFalse(form.IsDisposed, "waits for the check");
			Pump(delegate { return form.IsDisposed; });
			Assert.IsTrue(File.Exists(dat));
		}

		// The ad timer shows the config's ad page, purged, and closing the dialog clears it.
		[Test]
		public void AdTimerShowsTheAdPage()
		{
			StartWatching();
			Call(form, "tmrAds_Tick", null, EventArgs.Empty);
			object ads = Get(form, "adsctrl");
			Form dlg = (Form)Get(ads, "dlg");
			Assert.IsTrue(dlg.Visible);
			StringAssert.Contains("ご利用いただき", (string)Get(ads, "doc"));
			StringAssert.DoesNotContain("ヘッダー", (string)Get(ads, "doc"));
			dlg.Close();
			// Closing the dialog sets the field back to null.
			Assert.IsNull(Get(ads, "dlg"));
		}
	}
}
