// Test helpers: the stand-in server (stubs/yahoo) started with each test's own data, answers to the
// dialogs that a job opens (a timer hands each new modal form to the answer for its type), and
// Form1's private members through reflection.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Web.Script.Serialization;
using System.Windows.Forms;
using Microsoft.Win32;
using NUnit.Framework;

namespace CancelBid.Tests
{
	/// <summary>
	/// Forms, modal dialogs and the answering timer need a single-threaded apartment thread.
	/// </summary>
	[RequiresSTA]
	public abstract class Harness
	{
		/// <summary>
		/// Clean, TokenFile and ConfigValue reach the same registry key as dlgYDN only while this
		/// equals the program's Application.CompanyName.
		/// </summary>
		protected const string Company = "CancelBid Developers";
		protected static readonly string Bin = AppDomain.CurrentDomain.BaseDirectory;
		protected string dir;
		protected int port;
		protected Form1 form;
		/// <summary>
		/// In order, the message-box text or the type name of each modal form that was answered.
		/// </summary>
		protected List<string> seen;
		/// <summary>
		/// Type name of a form to the action run on it; a type with no entry is simply closed.
		/// </summary>
		protected Dictionary<string, Action<Form>> answer;
		private Process server;
		private System.Windows.Forms.Timer timer;
		/// <summary>
		/// Forms already handed to an answer, so a dialog still open on later ticks is not answered
		/// twice.
		/// </summary>
		private List<Form> done;
		/// <summary>
		/// First exception thrown inside an answer; TearDown rethrows it after cleanup so the test
		/// fails.
		/// </summary>
		private Exception failure;

		// What a start leaves: the registry values, CancelBid.dat and the saved tokens.
		private static void Clean()
		{
			// The false argument and File.Delete both ignore what is missing, so Clean works
			// before and after a test.
			Registry.CurrentUser.DeleteSubKeyTree("Software\\" + Company, false);
			File.Delete(Path.Combine(Bin, "CancelBid.dat"));
			foreach (string id in new string[] { "taro", "hanako" })
				File.Delete(TokenFile(id));
		}

		[SetUp]
		public void SetUp()
		{
			Clean();
			// A fresh directory per test keeps one test's data.json from reaching another.
			dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.Copy(Path.Combine(Bin, "../stubs/yahoo/config.xml"), Path.Combine(dir, "config.xml"));

			seen = new List<string>();
			done = new List<Form>();
			failure = null;
			answer = new Dictionary<string, Action<Form>>();
			answer["MessageBoxForm"] = delegate(Form f) { f.DialogResult = DialogResult.Yes; };
			// Looked up when the dialog appears, so it approves as whichever login is selected at
			// that moment.
			answer["dlgOAuthVerifier"] = delegate(Form f) { Verify(f, Approve(form.setting.YahooJapanID)); };
			timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			timer.Tick += Answer;
			timer.Start();
		}

		[TearDown]
		public void TearDown()
		{
			timer.Dispose();
			// OpenForms is copied first because disposing a form removes it from the collection
			// being walked.
			foreach (Form f in new ArrayList(Application.OpenForms))
				f.Dispose();
			if (server != null && !server.HasExited)
				server.Kill();
			Directory.Delete(dir, true);
			Clean();
			if (failure != null)
				throw failure;
		}

		// Each new modal form goes to its answer, run from the message queue so that a dialog it opens is answered too.
		private void Answer(object sender, EventArgs e)
		{
			foreach (Form f in new ArrayList(Application.OpenForms))
			{
				// Only visible modal forms not answered yet; the main form is not modal.
				if (!f.Modal || !f.Visible || done.Contains(f))
					continue;
				done.Add(f);
				// Forms with a msgbox_text field are recorded by their text, all others by type
				// name.
				FieldInfo text = f.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
				seen.Add(text != null ? (string)text.GetValue(f) : f.GetType().Name);
				Action<Form> act;
				if (!answer.TryGetValue(f.GetType().Name, out act))
					act = delegate(Form g) { g.Close(); };
				// The action is queued on the form's message loop rather than run inside Tick, so
				// the modal loop stays responsive and a dialog it opens is found by a later tick.
				f.BeginInvoke((MethodInvoker)delegate
				{
					try { act(f); }
					catch (Exception exp) { failure = failure ?? exp; f.Close(); }
				});
			}
		}

		protected void StartServer(int lifetime, bool builtin, params string[] auctions)
		{
			string apps = "{'appid':'own-id','consumer_key':'own-key','consumer_secret':'own-secret'}";
			if (builtin)
				apps += ",{'appid':'YOUR_APP_ID','consumer_key':'YOUR_CONSUMER_KEY','consumer_secret':'YOUR_CONSUMER_SECRET'}";
			// lifetime sets token_lifetime, e.g. 2 lets a test sleep 2.5 s and find the access
			// token expired.
			string data = "{'token_lifetime':" + lifetime + ",'applications':[" + apps + "],'users':["
				+ "{'id':'taro','password':'" + Password("taro") + "','good':50,'bad':0},{'id':'hanako','password':'" + Password("hanako") + "','good':50,'bad':0},"
				+ "{'id':'good','password':'x','good':30,'bad':0},{'id':'bad1','password':'x','good':1,'bad':3},"
				+ "{'id':'bad2','password':'x','good':0,'bad':2},{'id':'bad3','password':'x','good':0,'bad':5}],"
				+ "'auctions':[" + string.Join(",", auctions) + "]}";
			// Single quotes are written for readability and swapped for double quotes, so no value
			// may contain an apostrophe.
			File.WriteAllText(Path.Combine(dir, "data.json"), data.Replace('\'', '"'));

			// Port 0 lets the system choose; the server's first output line "listening on N" gives
			// N.
			ProcessStartInfo psi = new ProcessStartInfo("python3", "../stubs/yahoo/server.py \"" + Path.Combine(dir, "data.json") + "\" --port 0");
			psi.WorkingDirectory = Bin;
			psi.UseShellExecute = false;
			psi.RedirectStandardOutput = true;
			server = Process.Start(psi);
			port = int.Parse(server.StandardOutput.ReadLine().Replace("listening on ", ""));
			// Every request through the default proxy goes to this server, so the program's own
			// URLs reach it unchanged.
			WebRequest.DefaultWebProxy = new WebProxy("127.0.0.1", port);
		}

		protected void StartServer(params string[] auctions)
		{
			StartServer(3600, true, auctions);
		}

		// An auction of the stand-in: ID, seller, minutes to its end, bidders in the order of their bids.
		protected static string Auction(string id, string seller, double end, params string[] bids)
		{
			// Invariant culture keeps 0.5 as "0.5"; with no bidders the list is [], and "x","y"
			// gives ['x','y'].
			return "{'id':'" + id + "','seller':'" + seller + "','title':'" + id + " の品','end':" + end.ToString(System.Globalization.CultureInfo.InvariantCulture)
				+ ",'bids':[" + (bids.Length > 0 ? "'" + string.Join("','", bids) + "'" : "") + "]}";
		}

		// A password with the form's reserved characters.
		protected static string Password(string id)
		{
			// "&" and "+" must be percent-encoded in a form body, e.g. "a" gives "a&pw+1".
			return id + "&pw+1";
		}

		protected static Form1.Setting Setting(params string[] ids)
		{
			Form1.Setting s = new Form1.Setting();
			foreach (string id in ids)
				s.LoginData.Add(id, Password(id));
			// First login selected, no wait between API calls, and two retries one apart keep
			// failing tests short.
			s.SelectedLogin = 0;
			s.WaitYDNApi = 0;
			s.Retry.maximum = 2;
			s.Retry.interval = 1;
			return s;
		}

		// Starts Form1 as Program does (its Load runs in Show), with CancelBid.dat written from the setting when there is one.
		protected Form1 Start(Form1.Setting s)
		{
			if (s != null)
			{
				// Create overwrites; with a null setting no file is written, and the one Clean
				// removed stays absent.
				using (FileStream fs = new FileStream(Path.Combine(Bin, "CancelBid.dat"), FileMode.Create))
					s.Serialize(fs, new BinaryFormatter());
			}
			form = new Form1();
			// Show runs Load, and dialogs opened during it are answered by the timer.
			form.Show();
			return form;
		}

		protected Form1 StartWatching(params string[] auctions)
		{
			StartServer(auctions);
			Start(Setting("taro", "hanako"));
			Assert.AreEqual(0, Call(form, "GetCurState"), "normal state");
			return form;
		}

		// The user approves at the stand-in's authorization page and reads the verifier there.
		protected string Approve(string id)
		{
			// Proxy null posts straight to the server's port instead of through the default proxy.
			WebClient wc = new WebClient();
			wc.Proxy = null;
			wc.Headers[HttpRequestHeader.ContentType] = "application/x-www-form-urlencoded";
			// The password is escaped here because its "&" and "+" would otherwise split or alter
			// the form fields.
			string page = wc.UploadString("http://127.0.0.1:" + port + "/oauth/v2/request_auth", "oauth_token=" + form.response["oauth_token"] + "&login=" + id + "&passwd=" + Uri.EscapeDataString(Password(id)));
			// Empty when the page has no verifier element.
			return Regex.Match(page, "id=\"verifier\">(\\w+)<").Groups[1].Value;
		}

		protected static void Verify(Form f, string verifier)
		{
			Ctl<TextBox>(f, "txtVerifier").Text = verifier;
			Ctl<Button>(f, "btnOK").PerformClick();
		}

		protected static T Ctl<T>(Control parent, string name) where T : class
		{
			// Searches nested controls too; no match throws on [0], and a different type gives
			// null.
			return parent.Controls.Find(name, true)[0] as T;
		}

		protected static object Get(object o, string name)
		{
			// Instance fields only, public or not; an unknown name throws NullReferenceException.
			return o.GetType().GetField(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).GetValue(o);
		}

		protected static object Call(object o, string name, params object[] args)
		{
			// Looked up by name alone, so an overloaded method would throw
			// AmbiguousMatchException.
			return o.GetType().GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance).Invoke(o, args);
		}

		protected static void Click(object o, string item)
		{
			((ToolStripItem)Get(o, item)).PerformClick();
		}

		protected bool Busy
		{
			get { return (bool)Get(Get(form, "checkbid"), "busy"); }
		}

		// Runs the checking thread as the base timer's tick does (0: interval, 1: critical) and waits for its end.
		protected void Check(int channel)
		{
			Call(form, "bstmr_Tick", channel);
			Pump(delegate { return !Busy; });
		}

		// The logged bids: auction/bidder/actually cancelled.
		protected string Log()
		{
			// For example "a2/bad3/False" is a bid logged on a2 by bad3 and left in place.
			return string.Join(" ", form.CancelList.ConvertAll(delegate(Form1.CancelData d) { return d.AuctionID + "/" + d.Bidder + "/" + d.actual; }).ToArray());
		}

		protected bool Watching
		{
			// Both the normal state and a running base timer are needed; the error state stops the
			// timer.
			get { return (int)Call(form, "GetCurState") == 0 && ((Form1.BaseTimer)Get(form, "bstmr")).tmr.Enabled; }
		}

		protected string LoggedInAs()
		{
			return Regex.Match(form.GetPage("http://user.auctions.yahoo.co.jp/jp/show/mystatus", false), "ログイン中：(\\w+)").Groups[1].Value;
		}

		protected static void Pump(Func<bool> until)
		{
			// Up to 60 s, pumping messages so the checking thread's callbacks and the answer timer
			// run on this thread.
			DateTime end = DateTime.Now.AddSeconds(60);
			while (!until())
			{
				Assert.Less(DateTime.Now, end, "timed out");
				Application.DoEvents();
				Thread.Sleep(20);
			}
		}

		protected static string TokenFile(string id)
		{
			return Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + Company + "\\" + id + ".txt";
		}

		protected static object ConfigValue(string name)
		{
			// The key is created if absent; a missing value gives null.
			return Registry.CurrentUser.CreateSubKey("Software\\" + Company + "\\config").GetValue(name);
		}

		protected static void ConfigValue(string name, string value)
		{
			Registry.CurrentUser.CreateSubKey("Software\\" + Company + "\\config").SetValue(name, value);
		}

		protected Dictionary<string, object> State(string part, string key)
		{
			WebClient wc = new WebClient();
			wc.Proxy = null;
			wc.Encoding = Encoding.UTF8;
			// Fetched directly with UTF-8 so Japanese titles decode; part is "auctions" or "users"
			// and key an ID.
			object state = new JavaScriptSerializer().DeserializeObject(wc.DownloadString("http://127.0.0.1:" + port + "/state"));
			return (Dictionary<string, object>)((Dictionary<string, object>)((Dictionary<string, object>)state)[part])[key];
		}

		protected string Bids(string auction)
		{
			// Bidders joined with commas, in the order the server lists them; no bidders gives "".
			return string.Join(",", Array.ConvertAll((object[])State("auctions", auction)["bids"], delegate(object o) { return (string)o; }));
		}

		protected string Blacklist(string user)
		{
			return string.Join(",", Array.ConvertAll((object[])State("users", user)["blacklist"], delegate(object o) { return (string)o; }));
		}
	}
}
