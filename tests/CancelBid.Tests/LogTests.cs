/*
 * Drives the log dialog of a watching form: it cancels checked bids from the dialog, one of them
 * under a second login, and exports the log as HTML. It also checks that a cancel against an
 * unreachable proxy retries and can be stopped early. Each test registers handlers in answer,
 * keyed by dialog name, that act on the dialog once tmiLog opens it. The assertions after that
 * Click then read the recorded messages, bids, blacklists and log.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;
using NUnit.Framework;

namespace CancelBid.Tests
{
	public class LogTests : Harness
	{
		/// <summary>
		/// Blocks through Pump until tbtCancel's text is back to 取り消し(&amp;C), so the cancel run
		/// has ended before the next step.
		/// </summary>
		private static void AwaitCancelEnd(Form log)
		{
			Pump(delegate { return ((ToolStripItem)Get(log, "tbtCancel")).Text == "取り消し(&C)"; });
		}

		// The checked rows are cancelled from the log, a row of another ID after logging in with it,
		// the tray goes on with its own ID, and the log is exported as HTML.
		[Test]
		public void CancelFromTheLogThenExport()
		{
			StartWatching(Auction("a1", "taro", 60, "bad1"), Auction("h1", "hanako", 60, "bad2"));
			Check(0);
			// Copies the first row and points the copy at auction h1, bidder bad2 and login index
			// 1, so the cancel has to switch to the second ID for that row.
			Form1.CancelData other = new Form1.CancelData(form.CancelList[0]);
			other.SelectedLogin = 1;
			other.AuctionID = "h1";
			other.Title = "h1 の品";
			other.ItemUrl = "http://page.auctions.yahoo.co.jp/jp/auction/h1";
			other.Bidder = "bad2";
			other.Blacklist = true;
			form.CancelList.Add(other);
			string html = Path.Combine(dir, "log.html");
			answer["DialogForm"] = delegate(Form f)
			{
				foreach (Control c in f.Controls)
				{
					// An exact type test, so only a plain ComboBox with empty text receives the
					// path.
					if (c.GetType() == typeof(ComboBox) && c.Text == "")
						c.Text = html;
				}
				foreach (Control c in f.Controls)
				{
					if (c is Button && c.Text == "Save")
						((Button)c).PerformClick();
				}
			};
			answer["dlgLog"] = delegate(Form f)
			{
				foreach (DataGridViewRow row in Ctl<DataGridView>(f, "dgvBid").Rows)
					row.Selected = true;
				Click(f, "tbtCancelCheck");
				Click(f, "tbtCancel");
				// Waiting here lets the export see the results of both cancels.
				AwaitCancelEnd(f);
				Click(f, "tbtOutput");
				f.Close();
			};
			Click(form, "tmiLog");

			Assert.That(seen, Has.Some.EqualTo("完了しました。"));
			Assert.AreEqual("a1/bad1/True h1/bad2/True", Log());
			Assert.AreEqual("", Bids("a1") + Bids("h1"));
			Assert.AreEqual("bad2", Blacklist("hanako"));
			Assert.AreEqual("taro", LoggedInAs());
			Assert.IsTrue(Watching);
			string text = File.ReadAllText(html, Encoding.GetEncoding("Shift-Jis"));
			StringAssert.Contains("<a href='http://page.auctions.yahoo.co.jp/jp/auction/a1'><font size='2' color='#a9a9a9'>a1 ", text);
			StringAssert.Contains("/jp/auction/h1'><font size='2' color='#a9a9a9'>h1 ", text);
			StringAssert.Contains("bad2</font></a></td>", text);
		}

		// With the server's port closed a cancel retries Retry.maximum times, then reports the error;
		// 停止 ends the retrying at once.
		[Test]
		public void CancelRetriesThenReportsTheErrorAndStopEndsIt()
		{
			StartWatching(Auction("a1", "taro", 60, "bad1"));
			Check(0);
			IWebProxy proxy = WebRequest.DefaultWebProxy;
			int retries = 0;
			answer["dlgLog"] = delegate(Form f)
			{
				((WebUtility)Get(Get(f, "canprc"), "webutl")).StartRetry += delegate { retries++; };
				Ctl<DataGridView>(f, "dgvBid").Rows[0].Cells["clmCheck"].Value = true;
				WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", 9);
				Click(f, "tbtCancel");
				AwaitCancelEnd(f);
				Assert.AreEqual(2, retries);

				// A 60-second interval keeps the second run waiting in its retry, so the next
				// click stops it. The check for under 5 seconds and the third StartRetry show that
				// the wait was cut short.
				form.setting.Retry.interval = 60;
				Click(f, "tbtCancel");
				Pump(delegate { return Ctl<StatusStrip>(f, "statusStrip1").Items["toolStripStatusLabel3"].Text == "リトライ："; });
				Click(f, "tbtCancel");
				DateTime stop = DateTime.Now;
				AwaitCancelEnd(f);
				Assert.Less((DateTime.Now - stop).TotalSeconds, 5);
				Assert.AreEqual(3, retries);
				WebRequest.DefaultWebProxy = proxy;
				f.Close();
			};
			Click(form, "tmiLog");
			Assert.AreEqual(2, seen.FindAll(delegate(string s) { return s.Contains("\n場所 System.String PostData"); }).Count, "the error is reported each time");
			Assert.AreEqual("bad1", Bids("a1"));
			Assert.AreEqual("a1/bad1/False", Log());
		}
	}
}
