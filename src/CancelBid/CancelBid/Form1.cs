/*
 * Runs as a tray-only program that signs one auction account in, keeps an OAuth access token for
 * it, and on timers scans the account's selling list for bids whose bidders miss the configured
 * rating limits, recording and optionally cancelling those bids. At startup Form1 reads a remote
 * XML config and the local settings, then a BaseTimer ticking once a second drives channels for a
 * periodic full scan, a near-end poll that triggers a "critical" scan, and a tooltip refresh. Each
 * scan runs on a CheckBid worker thread whose events Form1 posts back to the UI thread with
 * BeginInvoke. What Form1 does after a scan depends on the StopRequest type left on the worker.
 * Both threads share the cookie jar, the OAuth response collection, CancelList and the busy,
 * interrupt and stop flags.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Net;
using System.Drawing;
using System.Threading;
using System.Xml;
using System.IO;
using System.Text;
using OAuth;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Web;
using Microsoft.Win32;
using System.ComponentModel;

namespace CancelBid
{
	/// <summary>
	/// Tray host form: it owns the settings, the timers, the tray icon and menu, and the HTTP and
	/// OAuth helpers that the worker calls back into through its mainform reference.
	/// </summary>
	public class Form1 : Form
	{
		/// <summary>
		/// Used with its dots removed, for example "v.1.1.6" becomes "v116", to build the config
		/// file name, the activation id and the expiry checks.
		/// </summary>
		private const string version = "v.1.1.6";

		/// <summary>
		/// Built-in credential set. defaultYDN starts as a copy and may be replaced by
		/// GetDefaultYDN, and execYDN, read from the registry with defaultYDN as fallback, is the
		/// set every API call uses.
		/// </summary>
		private YDNParam embedYDN = new YDNParam("YOUR_APP_ID", "YOUR_CONSUMER_KEY", "YOUR_CONSUMER_SECRET");
		private YDNParam defaultYDN;
		private YDNParam execYDN;

		/// <summary>
		/// oauthbase builds nonces, timestamps and signatures. response holds the token endpoint's
		/// name/value pairs (oauth_token, oauth_token_secret, oauth_session_handle,
		/// oauth_verifier), is saved per account ID, and is read by the worker thread when it signs
		/// requests.
		/// </summary>
		public OAuthBase oauthbase = new OAuthBase();
		public OAuthAPIError oautherror = new OAuthAPIError();
		public NameValueCollection response = new NameValueCollection();

		/// <summary>
		/// An empty value leaves the request's default user agent in place; the config's UserAgent
		/// element sets it.
		/// </summary>
		private string MyUserAgent = "";
		/// <summary>
		/// Shared cookie jar. Each request copies the cookies that match its URI into a fresh
		/// container and merges the reply's cookies back, so a login made through GetPage/PostData
		/// carries over to the worker's requests; Logout replaces the jar.
		/// </summary>
		private CookieContainer Cookies = new CookieContainer();

		/// <summary>
		/// svsetting parks settings that are waiting for a running scan to stop after an account ID
		/// change. CancelList collects every detected bid; the worker appends to it, and
		/// IsCanceledBidder consults it so a bidder is handled once per auction.
		/// </summary>
		public Setting setting = new Setting();
		private Setting svsetting = new Setting();
		public List<CancelData> CancelList = new List<CancelData>();

		/// <summary>
		/// Order must match IconResource, since the value is used as an index into StateIcon, and
		/// GetCurState maps the current tray icon back to this value.
		/// </summary>
		private enum StateType
		{
			Normal, Interval, Critical, Disable
		}

		/// <summary>
		/// Tooltip labels indexed by CheckBid.CheckType (Interval = 0, Critical = 1).
		/// </summary>
		private string[] checktype = { "インターバル", "クリティカル" };
		private string[] IconResource = { "normal.Icon", "interval.Icon", "critical.Icon", "disable.Icon" };
		private Icon[] StateIcon;

		/// <summary>
		/// Channel indexes into bstmr. The Retry channel is armed only after a failed near-end poll
		/// in bstmr_Tick.
		/// </summary>
		private enum BaseCounter
		{
			Interval, Critical, State, Retry
		}

		/// <summary>
		/// wtctchkbid paces the worker's API calls. rtctchkbid holds the countdown the web utility
		/// waits on between retries.
		/// </summary>
		private CheckBid checkbid;
		private WaitCtrl wtctchkbid = new WaitCtrl();
		private RetryCtrl rtctchkbid = new RetryCtrl();

		/// <summary>
		/// Four channels, one for each BaseCounter value.
		/// </summary>
		private BaseTimer bstmr = new BaseTimer(4);
		/// <summary>
		/// Number of dialogs currently open from the tray; EnableCommand detaches the tray menu
		/// while it is above zero.
		/// </summary>
		private int opnfrm = 0;

		private List<HelpItem> hlpcol = new List<HelpItem>();
		private ExpireDefaultApplicationId expdefid = new ExpireDefaultApplicationId();

		private enum AccessStatistics
		{
			Embed, Original
		}

		/// <summary>
		/// HTML for the hidden browser, filled from the AccessStatistics element and indexed by
		/// AccessStatistics: 0 while the built-in credentials are in use, 1 otherwise.
		/// </summary>
		private string[] accspt = new string[2];
		private AdsCtrl adsctrl = new AdsCtrl();

		/// <summary>
		/// Loads the four tray icons by resource name and subscribes to the worker's events. The
		/// handlers may run off the UI thread, so each one posts its real work back with
		/// BeginInvoke.
		/// </summary>
		public Form1()
		{
			InitializeComponent();

			// A separate copy, so GetDefaultYDN can overwrite it while embedYDN stays unchanged as
			// the reference value for CheckEmbedYDN.
			defaultYDN = new YDNParam(embedYDN);

			StateIcon = new Icon[IconResource.Length];
			ComponentResourceManager resources = new ComponentResourceManager(typeof(Form1));
			for (int i = 0; i < IconResource.Length; i++)
				StateIcon[i] = (Icon)resources.GetObject(IconResource[i]);

			bstmr.Tick += new BaseTimer.TickDelegate(bstmr_Tick);

			checkbid = new CheckBid(this);
			checkbid.CheckComplete += new CheckBid.CheckCompleteDelegate(checkbid_CheckCompleteHandler);
			checkbid.WaitChkbid += new CheckBid.WaitChkbidDelegate(checkbid_WaitChkbidHandler);
			checkbid.ExceptionExit += new CheckBid.ExceptionExitDelegate(checkbid_ExceptionExitHandler);
			checkbid.PutCancelMain += new CheckBid.PutCancelMainDelegate(checkbid_PutCancelMainHandler);
			checkbid.PermissionDenied += new CheckBid.PermissionDeniedDelegate(checkbid_PermissionDeniedHandler);
			checkbid.AdsOpen += new CheckBid.AdsOpenDelegate(AdsOpenHandler);

			checkbid.chktype = CheckBid.CheckType.Interval;
			checkbid.wtctchkbid = wtctchkbid;

			// retryparam receives the setting.Retry object itself. Setting.Copy and Deserialize
			// both assign into that same object rather than replacing it, so later settings
			// changes reach the web utility.
			checkbid.webutl.StartRetry += new WebUtility.StartRetryDelegate(webutl_StartRetryHandler);
			checkbid.webutl.EndRetry += new WebUtility.EndRetryDelegate(webutl_EndRetryHandler);
			checkbid.webutl.main = this;
			checkbid.webutl.retryctrl = rtctchkbid;
			checkbid.webutl.retryparam = setting.Retry;
		}

		//WaitYDNApi待ち対応。CancelReadyイベントを追加、ブラックリスト応札拒否者対応。

		private void Form1_Load(object sender, EventArgs e)
		{
			// Startup order matters: config, then credentials (ReadConfig may replace defaultYDN),
			// then expiry, settings, hiding to the tray, token and login. The high bit 0x8000 of
			// GetAsyncKeyState means the key is down at that moment, so holding F5 or F12 during
			// launch opens the matching dialog first.
			if ((GetAsyncKeyState(Keys.F5) & 0x8000) != 0)
			{
				dlgConfig dlg = new dlgConfig();
				dlg.ShowDialog();
			}
			if ((GetAsyncKeyState(Keys.F12) & 0x8000) != 0)
			{
				dlgYDN dlg = new dlgYDN();
				dlg.ShowDialog();
			}

			// ReadConfig has already shown its own message when it fails, so the form only closes.
			if (!ReadConfig())
			{
				Close();
				return;
			}

			// Must follow ReadConfig, because a YDNParams element may have replaced defaultYDN,
			// which serves as the registry fallback here.
			GetYDN();

			int YDN;
			// The expiry check runs only with the built-in credentials (index 0) and only when the
			// config gave both a URL and a positive limit. Its result is also kept in
			// expdefid.state, and false ends the program.
			if ((YDN = CheckEmbedYDN()) == 0)
			{
				Expire exp = new Expire(this);
				if (expdefid.url != null && expdefid.limit > 0)
				{
					exp.Url = expdefid.url;
					exp.CenterParent = false;
					if (!(expdefid.state = exp.Check(version.Replace(".", ""), expdefid.limit, GetHomepage())))
					{
						Close();
						return;
					}
				}
			}

			//統計処理
			if (accspt[YDN] != null)
				webBrowser1.DocumentText = accspt[YDN];

			// A missing or unreadable settings file opens the settings dialog instead; cancelling
			// it ends the program before anything shows in the tray.
			if (!LoadSetting())
			{
				dlgSetting dlg = new dlgSetting();
				dlg.setting.Copy(setting);

				if (dlg.ShowDialog() == DialogResult.OK)
					setting.Copy(dlg.setting);
				else
				{
					Close();
					return;
				}
			}

			// Minimized, kept out of the taskbar and invisible, so the notify icon and its menu
			// are the only interface.
			WindowState = FormWindowState.Minimized;
			ShowInTaskbar = false;

			Visible = false;

			notifyIcon1.Icon = StateIcon[(int)StateType.Normal];
			notifyIcon1.Visible = true;

			// A token must exist before login. A failure here leaves the program running but
			// disabled, with the restart menu item shown.
			if (!GetSessionHandle())
			{
				SetDisable("Session Handleエラー");
				return;
			}

			// Passing true reloads every channel from the current settings before the 1-second
			// timer starts.
			if (Login(setting.YahooJapanID, setting.Password, false))
				StartBaseTimer(true);
			else
				SetDisable("ログインエラー");
		}

		private void Form1_Shown(object sender, EventArgs e)
		{
			// The ad timer runs only when the config supplied both an interval and ad items. The
			// interval is in minutes, so 30 becomes 1,800,000 ms.
			if (adsctrl.HasAds)
			{
				tmrAds.Interval = adsctrl.interval * 60 * 1000;
				tmrAds.Enabled = true;
				tmrAds.Start();
			}
		}

		private void GetYDN()
		{
			// CreateSubKey opens the key under HKCU, creating it when absent. Each value falls
			// back to defaultYDN when the registry lacks it.
			RegistryKey pKey = Registry.CurrentUser.CreateSubKey("Software\\" + Application.CompanyName + "\\config");
			execYDN = new YDNParam((string)pKey.GetValue("appid", defaultYDN.appid), (string)pKey.GetValue("consumerKey", defaultYDN.consumerKey), (string)pKey.GetValue("consumerSecret", defaultYDN.consumerSecret));
		}

		/// <summary>
		/// Returns the index into accspt: 0 when the running appid equals the built-in one, 1
		/// otherwise.
		/// </summary>
		private int CheckEmbedYDN()
		{
			if (execYDN.appid == embedYDN.appid)
				return 0;
			return 1;
		}

		/// <summary>
		/// Plain holder for the three credential strings; the copy constructor copies the field
		/// values one by one.
		/// </summary>
		public class YDNParam
		{
			public string appid;
			public string consumerKey;
			public string consumerSecret;

			public YDNParam()
			{
				this.appid = "";
				this.consumerKey = "";
				this.consumerSecret = "";
			}

			public YDNParam(string value1, string value2, string value3)
			{
				this.appid = value1;
				this.consumerKey = value2;
				this.consumerSecret = value3;
			}

			public YDNParam(YDNParam value)
			{
				this.appid = value.appid;
				this.consumerKey = value.consumerKey;
				this.consumerSecret = value.consumerSecret;
			}
		}

		/// <summary>
		/// Builds the config URL, parses its elements in one pass and applies each as it is read.
		/// On the first exception it deletes the stored base URL and loops once more, so the
		/// built-in base is tried. A second failure shows a dialog pointing to the homepage and
		/// returns false. The help menu entries are added only after a full successful parse.
		/// </summary>
		private bool ReadConfig()
		{
			string value;
			Authentication aut = new Authentication(this);
			// With product name P this gives "P_v116"; it identifies the install to Authentication
			// and GetDefaultYDN.
			string procid = Application.ProductName + "_" + version.Replace(".", "");
			int retry = 0, i;

			while (true)
			{
				RegistryKey key = Registry.CurrentUser.CreateSubKey("Software\\" + Application.CompanyName + "\\config");
				// With the default base and product name P, the URI is the base followed by
				// "Pv116.xml". A CfgUrl element can change the base for later runs.
				string uri = (string)key.GetValue("url", "http://config.example/dotnet/config/") + Application.ProductName + version.Replace(".", "") + ".xml";
				bool eof = false;
				try
				{
					XmlReader rdr = XmlReader.Create(uri);
					// XmlReader reports NodeType None once Read has passed the end of the input,
					// which ends this loop.
					while (!eof)
					{
						rdr.Read();
						switch (rdr.NodeType)
						{
							case XmlNodeType.Element:
								switch (rdr.LocalName)
								{
									case "AccessStatistics":
										accspt[0] = rdr.GetAttribute("def");
										accspt[1] = rdr.GetAttribute("org");
										break;

									case "HelpItem":
										HelpItem hlp = new HelpItem();
										// The text is URL-decoded as UTF-8, so menu labels can
										// carry non-ASCII characters.
										hlp.text = HttpUtility.UrlDecode(rdr.GetAttribute("text"), Encoding.UTF8);
										hlp.url = rdr.GetAttribute("url");
										hlpcol.Add(hlp);
										break;

									case "ExpDefId":
										expdefid.url = rdr.GetAttribute("url");
										// int.Parse throws on a missing or non-numeric attribute,
										// and the catch below then treats the whole config as
										// unreadable.
										expdefid.limit = int.Parse(rdr.GetAttribute("limit"));
										expdefid.home = rdr.GetAttribute("home");
										break;

									case "ResetExpire":
										Expire exp = new Expire(this);
										exp.ResetExpire(version.Replace(".", ""), DateTime.Parse(rdr.GetAttribute("date")));
										break;

									case "Authentication":
										aut.Url = rdr.GetAttribute("url");
										// Holding F11 while the config loads runs activation with
										// an empty key for this install id.
										if ((GetAsyncKeyState(Keys.F11) & 0x8000) != 0)
											aut.Activation("", procid);
										break;

									case "YDNParams":
										// The built-in credentials are replaced only when a
										// license key has been stored.
										if ((value = aut.ReadLicensekey()) != "")
											GetDefaultYDN(rdr.GetAttribute("url"), value, procid);
										break;

									case "UserAgent":
										MyUserAgent = rdr.GetAttribute("code");
										break;

									case "CfgUrl":
										// Stores a new config base URL, which the next start uses
										// instead of the default.
										key.SetValue("url", rdr.GetAttribute("url"));
										break;

									case "Homepage":
										SetHomepage(rdr.GetAttribute("url"));
										break;

									case "AdsCtrl":
										adsctrl.interval = int.Parse(rdr.GetAttribute("interval"));
										adsctrl.purge = rdr.GetAttribute("purge");
										// Compared after lowercasing, so "True" and "TRUE" also
										// enable modal ads. A missing attribute throws and fails
										// the config read.
										adsctrl.modal = (rdr.GetAttribute("modal").ToLower() == "true");
										break;

									case "AdsItem":
										HtmlSource ads = new HtmlSource();
										ads.width = int.Parse(rdr.GetAttribute("width"));
										ads.height = int.Parse(rdr.GetAttribute("height"));
										ads.spurge = rdr.GetAttribute("spurge");
										ads.epurge = rdr.GetAttribute("epurge");
										ads.url = rdr.GetAttribute("url");
										// The list is created when the first item arrives, which
										// is why HasAds checks for null.
										if (adsctrl.contents == null)
											adsctrl.contents = new List<HtmlSource>();
										adsctrl.contents.Add(ads);
										break;
								}
								break;

							case XmlNodeType.None:
								eof = true;
								break;
						}
					}
					rdr.Close();

					//リンク集
					if (hlpcol.Count > 0)
					{
						// Items are named "helpitem0", "helpitem1" and so on, so tmiHelp_Click can
						// parse the index back out of the name.
						for (i = 0; i < hlpcol.Count; i++)
							tmiHelp.DropDownItems.Add(new ToolStripMenuItem(hlpcol[i].text, null, new EventHandler(tmiHelp_Click), "helpitem" + i.ToString()));
					}

					//バージョン情報
					tmiHelp.DropDownItems.Add(new ToolStripMenuItem("バージョン情報(&A)", null, new EventHandler(tmiHelp_Click), "version"));

					return true;
				}
				catch (Exception)
				{
					// Only the first failure retries, after removing the stored base URL; the
					// retry counter keeps the loop to two attempts.
					if (retry == 0)
					{
						key.DeleteValue("url", false);
						retry++;
						continue;
					}

					dlgLeadWebpage dlg = new dlgLeadWebpage(null);
					dlg.Text = Application.ProductName;
					dlg.Msg = "コンフィグの読み込みに失敗しました。\n新しいバージョンがリリースされている可能性があります。";
					dlg.Url = GetHomepage();
					dlg.JumpClose = true;
					dlg.ShowDialog();
					return false;
				}
			}
		}

		/// <summary>
		/// Posts the version and license key, then pulls three tags out of the reply by text
		/// search. All three must be non-empty, or defaultYDN keeps its current values. Any
		/// exception is swallowed, which leaves the built-in set in use.
		/// </summary>
		private void GetDefaultYDN(string url, string key, string ver)
		{
			try
			{
				string prm = "ver=" + ver + "&key=" + key;
				string rss = PostData(url, prm, false);

				string[] format = { "ApplicationId", "ConsumerKey", "ConsumerSecret" };

				int i;
				string[] value = new string[3];
				for (i = 0; i < format.Length; i++)
				{
					if ((value[i] = GetYDNParam(rss, format[i])) == "")
						return;
				}

				defaultYDN.appid = value[0];
				defaultYDN.consumerKey = value[1];
				defaultYDN.consumerSecret = value[2];
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Text search, not XML parsing: for the reply "&lt;ConsumerKey&gt;abc&lt;/ConsumerKey&gt;"
		/// and the name "ConsumerKey" the result is "abc". A missing opening or closing tag gives
		/// "", and entities are not decoded.
		/// </summary>
		private string GetYDNParam(string rss, string name)
		{
			string sta = "<" + name + ">";
			string end = "</" + name + ">";
			int pos;

			if ((pos = rss.IndexOf(sta)) >= 0)
			{
				rss = rss.Substring(pos + sta.Length);
				if ((pos = rss.IndexOf(end)) >= 0)
					return rss.Substring(0, pos);
			}

			return "";
		}

		/// <summary>
		/// Falls back to the built-in address until a Homepage element has stored one.
		/// </summary>
		private string GetHomepage()
		{
			RegistryKey pKey = Registry.CurrentUser.CreateSubKey("Software\\" + Application.CompanyName + "\\config");
			return (string)pKey.GetValue("home", "http://config.example/");
		}

		private void SetHomepage(string url)
		{
			RegistryKey pKey = Registry.CurrentUser.CreateSubKey("Software\\" + Application.CompanyName + "\\config");
			pKey.SetValue("home", url);
		}

		private class HelpItem
		{
			public string text;
			public string url;

			public HelpItem()
			{
			}
		}

		/// <summary>
		/// Filled from the config's ExpDefId element. state keeps the last expiry check result and
		/// stays true when no check ran.
		/// </summary>
		private class ExpireDefaultApplicationId
		{
			public string home = "";
			public string url;
			public int limit;
			public bool state = true;

			public ExpireDefaultApplicationId()
			{
			}
		}

		/// <summary>
		/// index starts at -1, so the first AdsOpen moves to item 0. doc caches the last loaded
		/// HTML so an ad can be reopened without fetching it again.
		/// </summary>
		private class AdsCtrl
		{
			public int interval;
			public List<HtmlSource> contents;
			public int index = -1;
			public string doc;
			public dlgAds dlg;
			public string purge = "";
			public bool modal;

			public AdsCtrl()
			{
			}

			/// <summary>
			/// Ads need a positive interval and at least one item.
			/// </summary>
			public bool HasAds
			{
				get
				{
					return interval > 0 && (contents != null && contents.Count > 0);
				}
			}
		}

		public class HtmlSource
		{
			public int width;
			public int height;
			public string url = "";
			public string spurge = "";
			public string epurge = "";
			public string source = "";

			/// <summary>
			/// An empty url returns true and leaves source untouched. A failed fetch clears source
			/// and returns false, which makes dispAds skip the display.
			/// </summary>
			public bool GetSource(Form1 value)
			{
				if (url != "")
				{
					try
					{
						source = value.GetPage(url, false);
						source = Purge(source, spurge, epurge);
						return true;
					}
					catch (Exception)
					{
						source = "";
						return false;
					}
				}
				return true;
			}

			/// <summary>
			/// Cuts from the first start marker to the end of the first end marker: "aXbYc" with
			/// markers "X" and "Y" becomes "ac". With the default empty markers both indexes are 0,
			/// so the string comes back unchanged.
			/// </summary>
			private string Purge(string str, string sta, string end)
			{
				int pos1, pos2;

				if ((pos1 = str.IndexOf(sta)) >= 0)
				{
					if ((pos2 = str.IndexOf(end)) >= 0)
						return str.Substring(0, pos1) + str.Substring(pos2 + end.Length);
				}

				return str;
			}
		}

		/// <summary>
		/// Reads CancelBid.dat from the program folder through SettingBinder. Any failure,
		/// including a missing file, returns false, and Form1_Load then asks for settings.
		/// </summary>
		private bool LoadSetting()
		{
			FileStream fs = null;
			try
			{
				fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "CancelBid.dat", FileMode.Open);
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.Binder = new SettingBinder();

				setting.Deserialize(fs, formatter);

				fs.Close();
				return true;
			}
			catch (Exception)
			{
				if (fs != null)
					fs.Close();
				return false;
			}
		}

		/// <summary>
		/// Resolves only the int, string and bool type names; any other type in the stream throws
		/// SerializationException, which LoadSetting turns into false.
		/// </summary>
		private sealed class SettingBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(int).FullName || typeName == typeof(string).FullName || typeName == typeof(bool).FullName)
					return Type.GetType(typeName);
				throw new SerializationException(typeName);
			}
		}

		/// <summary>
		/// FileMode.Create truncates any existing file. A write failure only shows a warning, and
		/// callers such as ExitApplication carry on.
		/// </summary>
		private void SaveSetting()
		{
			try
			{
				FileStream fs = new FileStream(AppDomain.CurrentDomain.BaseDirectory + "CancelBid.dat", FileMode.Create);
				BinaryFormatter formatter = new BinaryFormatter();

				setting.Serialize(fs, formatter);

				fs.Close();
			}
			catch (Exception exp)
			{
				PutMessage(exp.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// YahooJapanID and Password read the LoginData entry at SelectedLogin; -1, the value for
		/// no selection, gives empty strings. Units follow from the code that reads them:
		/// IntervalCheckInterval and CriticalTime are minutes, WatchCriticalInterval, DeadZone and
		/// Retry.interval are seconds, and WaitYDNApi is milliseconds.
		/// </summary>
		public class Setting
		{
			public NameValueCollection LoginData;
			public int SelectedLogin;

			public int TotalGoodRating;
			public int TotalBadRating;
			public bool Blacklist;

			public int IntervalCheckInterval;
			public bool HighestLimitedInterval;
			public bool CancelEnableInterval;
			public int CriticalTime;
			public int WatchCriticalInterval;
			public bool HighestLimitedCritical;
			public bool CancelEnableCritical;
			public int DeadZone;

			public RetryParam Retry;

			public int WaitYDNApi;

			public string YahooJapanID
			{
				get { return (SelectedLogin < 0 ? "" : LoginData.GetKey(SelectedLogin)); }
			}

			public string Password
			{
				get { return (SelectedLogin < 0 ? "" : LoginData.GetValues(SelectedLogin)[0]); }
			}

			public Setting()
			{
				LoginData = new NameValueCollection();
				SelectedLogin = -1;

				TotalGoodRating = 0;
				TotalBadRating = 0;
				Blacklist = false;

				IntervalCheckInterval = 60;
				HighestLimitedInterval = false;
				CancelEnableInterval = false;

				CriticalTime = 5;
				WatchCriticalInterval = 10;
				HighestLimitedCritical = true;
				CancelEnableCritical = false;

				DeadZone = 5;

				Retry = new RetryParam(3, 30);

				WaitYDNApi = 1000;
			}

			/// <summary>
			/// Assigns into the existing Retry object rather than replacing it, so anything already
			/// holding setting.Retry sees the new values.
			/// </summary>
			public void Copy(Setting value)
			{
				LoginData.Clear();
				LoginData.Add(value.LoginData);
				SelectedLogin = value.SelectedLogin;

				TotalGoodRating = value.TotalGoodRating;
				TotalBadRating = value.TotalBadRating;
				Blacklist = value.Blacklist;

				IntervalCheckInterval = value.IntervalCheckInterval;
				HighestLimitedInterval = value.HighestLimitedInterval;
				CancelEnableInterval = value.CancelEnableInterval;

				CriticalTime = value.CriticalTime;
				WatchCriticalInterval = value.WatchCriticalInterval;
				HighestLimitedCritical = value.HighestLimitedCritical;
				CancelEnableCritical = value.CancelEnableCritical;

				DeadZone = value.DeadZone;

				Retry.maximum = value.Retry.maximum;
				Retry.interval = value.Retry.interval;

				WaitYDNApi = value.WaitYDNApi;
			}

			/// <summary>
			/// Writes the login count, then each ID with its password as UTF-8 bytes protected by
			/// DPAPI for the current Windows user, then the fields in a fixed order. Deserialize
			/// must read in exactly this order, so a new field has to be added at the same place in
			/// both methods.
			/// </summary>
			public void Serialize(FileStream fs, BinaryFormatter formatter)
			{
				formatter.Serialize(fs, LoginData.Count);
				for (int i = 0; i < LoginData.Count; i++)
				{
					formatter.Serialize(fs, LoginData.GetKey(i));
					formatter.Serialize(fs, ProtectedData.Protect(Encoding.UTF8.GetBytes(LoginData.GetValues(i)[0]), null, DataProtectionScope.CurrentUser));
				}
				formatter.Serialize(fs, SelectedLogin);

				formatter.Serialize(fs, TotalGoodRating);
				formatter.Serialize(fs, TotalBadRating);
				formatter.Serialize(fs, Blacklist);

				formatter.Serialize(fs, IntervalCheckInterval);
				formatter.Serialize(fs, HighestLimitedInterval);
				formatter.Serialize(fs, CancelEnableInterval);

				formatter.Serialize(fs, CriticalTime);
				formatter.Serialize(fs, WatchCriticalInterval);
				formatter.Serialize(fs, HighestLimitedCritical);
				formatter.Serialize(fs, CancelEnableCritical);

				formatter.Serialize(fs, DeadZone);

				formatter.Serialize(fs, Retry.maximum);
				formatter.Serialize(fs, Retry.interval);

				formatter.Serialize(fs, WaitYDNApi);
			}

			public void Deserialize(FileStream fs, BinaryFormatter formatter)
			{
				string value1, value2;

				int count = (int)formatter.Deserialize(fs);
				LoginData.Clear();
				for (int i = 0; i < count; i++)
				{
					value1 = (string)formatter.Deserialize(fs);
					object value = formatter.Deserialize(fs);
					// Accepts either protected bytes or a plain string for the password.
					value2 = (value is byte[] ? Encoding.UTF8.GetString(ProtectedData.Unprotect((byte[])value, null, DataProtectionScope.CurrentUser)) : (string)value);
					LoginData.Add(value1, value2);
				}
				SelectedLogin = (int)formatter.Deserialize(fs);

				TotalGoodRating = (int)formatter.Deserialize(fs);
				TotalBadRating = (int)formatter.Deserialize(fs);
				Blacklist = (bool)formatter.Deserialize(fs);

				IntervalCheckInterval = (int)formatter.Deserialize(fs);
				HighestLimitedInterval = (bool)formatter.Deserialize(fs);
				CancelEnableInterval = (bool)formatter.Deserialize(fs);

				CriticalTime = (int)formatter.Deserialize(fs);
				WatchCriticalInterval = (int)formatter.Deserialize(fs);
				HighestLimitedCritical = (bool)formatter.Deserialize(fs);
				CancelEnableCritical = (bool)formatter.Deserialize(fs);

				DeadZone = (int)formatter.Deserialize(fs);

				Retry.maximum = (int)formatter.Deserialize(fs);
				Retry.interval = (int)formatter.Deserialize(fs);

				WaitYDNApi = (int)formatter.Deserialize(fs);
			}

			public class RetryParam
			{
				public int maximum;
				public int interval;

				public RetryParam(int value1, int value2)
				{
					maximum = value1;
					interval = value2;
				}
			}
		}

		/// <summary>
		/// Snapshot of one detected bid. The copy constructor exists because the worker fills one
		/// reused instance and stores copies in CancelList.
		/// </summary>
		public class CancelData
		{
			public int SelectedLogin;

			public string AuctionID;
			public string Title;
			public string ItemUrl;
			public string Bidder;
			public string RatingUrl;

			public int TotalGoodRating;
			public int TotalBadRating;

			public bool Blacklist;

			public DateTime CancelTime;

			public int Bids;
			public DateTime EndTime;

			/// <summary>
			/// True when a real cancel was requested under the setting for that scan type, false
			/// for detection only; the log HTML shows the two cases in black and blue.
			/// </summary>
			public bool actual;

			public CancelData()
			{
			}

			public CancelData(CancelData value)
			{
				this.SelectedLogin = value.SelectedLogin;

				this.AuctionID = value.AuctionID;
				this.Title = value.Title;
				this.ItemUrl = value.ItemUrl;
				this.Bidder = value.Bidder;
				this.RatingUrl = value.RatingUrl;

				this.TotalGoodRating = value.TotalGoodRating;
				this.TotalBadRating = value.TotalBadRating;

				this.Blacklist = value.Blacklist;

				this.CancelTime = value.CancelTime;

				this.Bids = value.Bids;
				this.EndTime = value.EndTime;

				this.actual = value.actual;
			}
		}

		/// <summary>
		/// Stored as an int in StopRequest.type. Reset uses -1, which matches none of these cases
		/// and so reaches the default branch of the switches.
		/// </summary>
		public enum StopRequestType
		{
			NA, Critical, IDChange, Exit, Log
		}

		/// <summary>
		/// Shared between the UI and worker threads. Set writes type before stop, so a thread that
		/// sees stop true also sees the requested type.
		/// </summary>
		public class StopRequest
		{
			public volatile bool stop = false;
			public volatile int type = -1;

			public void Set(int value)
			{
				type = value;
				stop = true;
			}

			public void Reset()
			{
				stop = false;
				type = -1;
			}
		}

		/// <summary>
		/// One WinForms timer with a 1-second interval drives every channel. A channel with the
		/// Count bit decrements on each tick, and when it reaches 0 it raises Tick (only if the
		/// Enent bit is set) and reloads its interval. With interval 10, Tick fires on every tenth
		/// second.
		/// </summary>
		public class BaseTimer
		{
			public event TickDelegate Tick;
			public delegate void TickDelegate(int index);

			public System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer();
			public List<Counter> channel;

			public BaseTimer()
			{
				tmr.Tick += new EventHandler(tmr_Tick);
				channel = new List<Counter>();
			}

			public BaseTimer(int n)
			{
				tmr.Tick += new EventHandler(tmr_Tick);
				channel = new List<Counter>(n);
				for (int i = 0; i < n; i++)
					channel.Add(new Counter());
			}

			/// <summary>
			/// A channel with Count but not Enent keeps counting without raising events; bstmr_Tick
			/// uses this to silence channels during retries.
			/// </summary>
			private void tmr_Tick(object sender, EventArgs e)
			{
				for (int i = 0; i < channel.Count; i++)
				{
					if ((channel[i].enabled & Counter.Ctrl.Count) > 0)
					{
						if (--channel[i].count == 0)
						{
							if ((channel[i].enabled & Counter.Ctrl.Enent) > 0)
							{
								Tick(i);
							}
							channel[i].count = channel[i].interval;
						}
					}
				}
			}

			/// <summary>
			/// A non-positive interval turns the channel off, so an IntervalCheckInterval of 0
			/// disables periodic scans.
			/// </summary>
			public void SetChannel(int idx, int interval)
			{
				if (interval > 0)
				{
					channel[idx].enabled = Counter.Ctrl.Count | Counter.Ctrl.Enent;
					channel[idx].interval = interval;
					channel[idx].count = channel[idx].interval;
				}
				else
					channel[idx].enabled = Counter.Ctrl.NA;
			}

			/// <summary>
			/// Reloads every count, so each channel waits its full interval after a restart, even
			/// when StartBaseTimer skips SetBaseCounter.
			/// </summary>
			public void Start()
			{
				for (int i = 0; i < channel.Count; i++)
					channel[i].count = channel[i].interval;

				tmr.Interval = 1000;
				tmr.Enabled = true;
				tmr.Start();
			}

			public void Stop()
			{
				tmr.Stop();
				tmr.Enabled = false;
			}

			public class Counter
			{
				public enum Ctrl
				{
					NA = 0, Count = 1, Enent = 2
				}

				public Ctrl enabled;

				public object tag;

				public int interval;
				public int count;

				public Counter()
				{
					enabled = Ctrl.NA;
				}
			}
		}

		/// <summary>
		/// Countdown on the UI thread that the worker busy-waits on. The caller sets state to Wait,
		/// Wait starts the timer, and each tick decrements count until it reaches 0 and state
		/// returns to Go. tlb, when given, shows the time left as m:ss.
		/// </summary>
		public class WaitCtrl
		{
			public enum StateType
			{
				Go, Wait, Cancel
			}

			public int interval = 1000;
			public int count = 0;

			public volatile StateType state = StateType.Go;

			public ToolStripLabel tlb;

			private System.Windows.Forms.Timer tmr = new System.Windows.Forms.Timer();

			public WaitCtrl()
			{
				tmr.Tick += new EventHandler(tmr_Tick);
			}

			/// <summary>
			/// With Wait(1000, 30) the state returns to Go after about 30 seconds; with
			/// Wait(WaitYDNApi, 1) it returns after one interval.
			/// </summary>
			private void tmr_Tick(object sender, EventArgs e)
			{
				if (--count <= 0)
				{
					tmr.Stop();
					tmr.Enabled = false;
					state = StateType.Go;
				}
				else
					tmr.Interval = interval;

				if (tlb != null)
					tlb.Text = SetRemaing();
			}

			/// <summary>
			/// Treats count as seconds: 75 shows "1:15"; 0 or less shows nothing.
			/// </summary>
			private string SetRemaing()
			{
				if (count > 0)
				{
					int min = count / 60;
					int sec = count % 60;
					return min.ToString() + ":" + sec.ToString("00");
				}
				return "";
			}

			/// <summary>
			/// A non-positive interval or count releases the waiter at once by setting Go.
			/// </summary>
			public void Wait(int value1, int value2, ToolStripLabel value3)
			{
				tmr.Stop();
				tmr.Enabled = false;

				interval = value1;
				count = value2;

				tlb = value3;

				if (interval > 0 && count > 0)
				{
					tmr.Interval = interval;
					tmr.Enabled = true;
					tmr.Start();

					if (tlb != null)
						tlb.Text = SetRemaing();
				}
				else
					state = StateType.Go;
			}

			/// <summary>
			/// Cancel is a state other than Wait, so any loop spinning on Wait ends.
			/// </summary>
			public void Cancel()
			{
				tmr.Stop();
				tmr.Enabled = false;

				state = StateType.Cancel;

				if (tlb != null)
					tlb.Text = "";
			}
		}

		public class RetryCtrl
		{
			public int count;
			public WaitCtrl wtctrl;

			public RetryCtrl()
			{
				wtctrl = new WaitCtrl();
			}

			/// <summary>
			/// Sets count to 1 and releases any pending wait.
			/// </summary>
			public void Reset()
			{
				count = 1;
				wtctrl.state = WaitCtrl.StateType.Go;
			}
		}

		/// <summary>
		/// Only drops the cookie jar; the OAuth token in response is kept.
		/// </summary>
		public void Logout()
		{
			Cookies = new CookieContainer();
		}

		/// <summary>
		/// GET that decodes the body as EUC-JP. On failure it throws a new exception carrying only
		/// the message, with the current method's name added when wrap is false; the original
		/// exception is not attached.
		/// </summary>
		public string GetPage(string url, bool wrap)
		{
			string result = "";

			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
			if (MyUserAgent != "")
				req.UserAgent = MyUserAgent;

			req.CookieContainer = new System.Net.CookieContainer();
			req.CookieContainer.Add(Cookies.GetCookies(req.RequestUri));
			HttpWebResponse rsp = null;
			try
			{
				rsp = (HttpWebResponse)req.GetResponse();

				Cookies.Add(req.CookieContainer.GetCookies(req.RequestUri));

				Stream stream = rsp.GetResponseStream();
				StreamReader file = new StreamReader(stream, Encoding.GetEncoding("EUC-JP"));
				result = file.ReadToEnd();

				stream.Close();
				file.Close();
				rsp.Close();

				return result;
			}
			catch (Exception exp)
			{
				if (rsp != null)
					rsp.Close();
				string msg = exp.Message;

				if (!wrap)
				{
					StackTrace sf = new StackTrace();
					msg += "\n場所 " + sf.GetFrame(0).GetMethod().ToString();
				}
				throw new Exception(msg);
			}
		}

		/// <summary>
		/// Form POST. ContentLength is the character count, which matches the byte count only
		/// because data is ASCII URL-encoded text. Unlike GetPage it keeps the original exception
		/// as InnerException, which GetAccessToken inspects for a WebException.
		/// </summary>
		public string PostData(string url, string data, bool wrap)
		{
			string result = "";

			HttpWebRequest req = (HttpWebRequest)WebRequest.Create(url);
			if (MyUserAgent != "")
				req.UserAgent = MyUserAgent;

			req.ContentType = "application/x-www-form-urlencoded";
			req.Method = "POST";
			req.ContentLength = data.Length;

			req.CookieContainer = new System.Net.CookieContainer();
			req.CookieContainer.Add(Cookies.GetCookies(req.RequestUri));

			HttpWebResponse rsp = null;
			try
			{
				Stream stream = req.GetRequestStream();
				StreamWriter file1 = new StreamWriter(stream, Encoding.ASCII);
				file1.Write(data);
				file1.Close();

				rsp = (HttpWebResponse)req.GetResponse();

				Cookies.Add(req.CookieContainer.GetCookies(req.RequestUri));

				stream = rsp.GetResponseStream();
				StreamReader file2 = new StreamReader(stream, Encoding.GetEncoding("EUC-JP"));
				result = file2.ReadToEnd();

				stream.Close();
				file2.Close();
				rsp.Close();

				return result;
			}
			catch (Exception exp)
			{
				if (rsp != null)
					rsp.Close();
				string msg = exp.Message;

				if (!wrap)
				{
					StackTrace sf = new StackTrace();
					msg += "\n場所 " + sf.GetFrame(0).GetMethod().ToString();
				}
				throw new Exception(msg, exp);
			}
		}

		/// <summary>
		/// Loads the account status page to collect the hidden .u, .challenge and .albatross form
		/// values, then posts them with the ID and password. The password is URL-encoded as EUC-JP;
		/// the ID is not encoded. Success means a non-empty reply without the failure phrase. On
		/// failure, wrap true throws and wrap false shows a message; either way nothing else is
		/// changed.
		/// </summary>
		public bool Login(string id, string pass, bool wrap)
		{
			string src;

			try
			{
				src = GetPage("http://user.auctions.yahoo.co.jp/jp/show/mystatus", false);

				string data = ".ct=&.tries=1&.src=www&.md5=&.hash=&.js=&.last=&promo=&.intl=jp&.bypass=&.partner=&.v=0&.yplus=&.emailCode=&pkg=&stepid=&.ev=&.protoctl=&.pd=&hasMsgr=0&.chkP=Y&.done=http%3A%2F%2Fwww.yahoo.co.jp%2F";

				data += "&.u=" + GetNameValue(src, "<input type=\"hidden\" name=\".u\" value=\"", "\">");
				data += "&.challenge=" + GetNameValue(src, "<input type=\"hidden\" name=\".challenge\" value=\"", "\">");
				data += "&.albatross=" + HttpUtility.UrlEncode(GetNameValue(src, "document.getElementsByName(\".albatross\")[0].value = \"", "\";"), Encoding.GetEncoding("EUC-JP"));

				data += "&login=" + id + "&passwd=" + HttpUtility.UrlEncode(pass, Encoding.GetEncoding("EUC-JP"));

				src = PostData("https://login.yahoo.co.jp/config/login?", data, false);
				if (src != "" && src.IndexOf("正しくありません") < 0)
					return true;

				src = "Yahoo JAPAN IDまたはパスワードが正しくありません。";
			}
			catch (Exception exp)
			{
				StackTrace sf = new StackTrace();
				src = exp.Message + "\n" + sf.GetFrame(0).GetMethod().ToString();
			}

			if (wrap)
				throw new Exception(src);
			else
				PutMessage("ログインに失敗しました。\n" + src, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			return false;
		}

		/// <summary>
		/// Returns the text between the first sta and the next end after it: for value="XYZ"&gt;
		/// with sta ending in value=" and end "&gt;, the result is XYZ; a missing marker gives "".
		/// </summary>
		private string GetNameValue(string str, string sta, string end)
		{
			int pos1, pos2;
			if ((pos1 = str.IndexOf(sta)) >= 0)
			{
				pos1 += sta.Length;
				if ((pos2 = str.IndexOf(end, pos1)) >= 0)
					return str.Substring(pos1, pos2 - pos1);
			}
			return "";
		}

		/// <summary>
		/// OAuth request-token step with a PLAINTEXT signature, where only the consumer secret is
		/// given. The token from the reply replaces response and is used to fetch the authorization
		/// page, which is handed to the verifier dialog. OK counts as success; cancel clears
		/// response so no half-finished token remains.
		/// </summary>
		private bool GetRequestToken()
		{
			string prm = "oauth_consumer_key=" + execYDN.consumerKey;
			prm += "&oauth_signature_method=PLAINTEXT";

			string unused;
			prm += "&oauth_signature=" + oauthbase.GenerateSignature(null, "", execYDN.consumerSecret, "", "", "", "", "", OAuthBase.SignatureTypes.PLAINTEXT, out unused, out unused);
			prm += "&oauth_timestamp=" + oauthbase.GenerateTimeStamp();
			prm += "&oauth_nonce=" + oauthbase.GenerateNonce();

			prm += "&oauth_version=1.0";
			prm += "&oauth_callback=oob";

			string result;
			try
			{
				result = PostData("https://auth.login.yahoo.co.jp/oauth/v2/get_request_token", prm, false);

				GetResponse(true, result);
				prm = "oauth_token=" + response.GetValues("oauth_token")[0];

				result = PostData("https://auth.login.yahoo.co.jp/oauth/v2/request_auth", prm, false);

				dlgOAuthVerifier dlg = new dlgOAuthVerifier(this);
				dlg.GetDocument(result);

				if (dlg.ShowDialog() == DialogResult.OK)
				{
					MessageBox.Show("Session Handle を取得しました。", Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Information);
					return true;
				}
				else
				{
					response.Clear();
					return false;
				}
			}
			catch (Exception exp)
			{
				StackTrace sf = new StackTrace();
				MessageBox.Show(exp.Message + "\n" + sf.GetFrame(0).GetMethod().ToString(), Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
				return false;
			}
		}

		/// <summary>
		/// Signs with the consumer secret and the request-token secret held in response. On success
		/// response is replaced by the access-token reply plus the verifier and saved to the
		/// account file, and "" is returned. On failure the message is returned, with oauth_problem
		/// added for a 401.
		/// </summary>
		public string GetAccessToken(string Verifier)
		{
			string prm = "oauth_consumer_key=" + execYDN.consumerKey;
			prm += "&oauth_token=" + response.GetValues("oauth_token")[0];
			prm += "&oauth_signature_method=PLAINTEXT";

			string unused;
			prm += "&oauth_signature=" + oauthbase.GenerateSignature(null, "", execYDN.consumerSecret, "", response.GetValues("oauth_token_secret")[0], "", "", "", OAuthBase.SignatureTypes.PLAINTEXT, out unused, out unused);
			prm += "&oauth_timestamp=" + oauthbase.GenerateTimeStamp();
			prm += "&oauth_nonce=" + oauthbase.GenerateNonce();

			prm += "&oauth_verifier=" + Verifier;
			prm += "&oauth_version=1.0";

			string result, ques, unauthorized;
			try
			{
				result = PostData("https://auth.login.yahoo.co.jp/oauth/v2/get_token", prm, false);

				GetResponse(true, result);
				response.Add("oauth_verifier", Verifier);

				SaveResponse();

				return "";
			}
			catch (Exception exp)
			{
				ques = exp.Message;
				if (exp.InnerException is WebException)
				{
					unauthorized = "";
					if (oautherror.GetOAuthAPIError((WebException)exp.InnerException, ref unauthorized) == OAuthAPIError.Code.Unauthorized)
						ques += "\nOAuth oauth_problem=" + unauthorized;
				}
				return ques;
			}
		}

		/// <summary>
		/// Classifies a failure by searching the exception message for status digits, testing 401,
		/// then 403, 500 and 501 in that order. A message with none of them yields (Code)(-1),
		/// which equals no named code.
		/// </summary>
		public class OAuthAPIError
		{
			public enum Code
			{
				Unauthorized, Forbidden, InternalError, Unsupported
			}

			public Code GetOAuthAPIError(WebException ex, ref string unauthorized)
			{
				Code code = (Code)(-1);
				unauthorized = "";

				if (ex.Message.IndexOf("401") >= 0)
				{
					code = Code.Unauthorized;
					unauthorized = GetOAuthProblem(ex);
				}
				else if (ex.Message.IndexOf("403") >= 0)
					code = Code.Forbidden;
				else if (ex.Message.IndexOf("500") >= 0)
					code = Code.InternalError;
				else if (ex.Message.IndexOf("501") >= 0)
					code = Code.Unsupported;
				return code;
			}

			/// <summary>
			/// Splits each WWW-Authenticate value on commas, then on '=', and returns the part
			/// after the first '=' whose key is exactly "OAuth oauth_problem", with quotes removed:
			/// OAuth oauth_problem="token_expired" gives token_expired. No match gives "".
			/// </summary>
			private string GetOAuthProblem(WebException ex)
			{
				string[] param, value;
				foreach (string value1 in ex.Response.Headers.GetValues("WWW-Authenticate"))
				{
					param = value1.Split(',');
					foreach (string value2 in param)
					{
						value = value2.Split('=');
						if (value.Length > 0)
						{
							if (value[0] == "OAuth oauth_problem")
								return value[1].Replace("\"", "");
						}
					}
				}
				return "";
			}
		}

		/// <summary>
		/// Parses "a=1&amp;b=2". reset true clears response and adds every pair; false overwrites
		/// or adds keys and keeps the rest, so a token refresh keeps values the reply leaves out. A
		/// pair with no '=' or more than one is skipped.
		/// </summary>
		public void GetResponse(bool reset, string result)
		{
			string[] nvcol = result.Split('&');
			string[] pair;
			int i;

			if (reset)
				response.Clear();

			for (i = 0; i < nvcol.Length; i++)
			{
				pair = nvcol[i].Split('=');
				if (pair.Length == 2)
				{
					if (reset)
						response.Add(pair[0], pair[1]);
					else
						response.Set(pair[0], pair[1]);
				}
			}
		}

		/// <summary>
		/// Reads the account's key=value file from the application-data folder as Shift-JIS. Any
		/// error, including a missing file, returns false, and GetSessionHandle then offers a new
		/// authorization.
		/// </summary>
		private bool LoadResponse()
		{
			response.Clear();

			try
			{
				string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + Application.CompanyName;

				StreamReader file = new StreamReader(path + "\\" + setting.YahooJapanID + ".txt", Encoding.GetEncoding("Shift-Jis"));
				string line;
				while ((line = file.ReadLine()) != null)
				{
					string[] value = line.Split('=');
					response.Add(value[0], value[1]);
				}
				file.Close();

				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Writes response as key=value lines. A failure to create the folder only shows a message
		/// and returns; other errors throw with the location added.
		/// </summary>
		private void SaveResponse()
		{
			int i;

			try
			{
				string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + Application.CompanyName;

				DirectoryInfo di = new DirectoryInfo(path);
				if (!di.Exists)
				{
					try
					{
						Directory.CreateDirectory(path);
					}
					catch (Exception exp)
					{
						MessageBox.Show(exp.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
						return;
					}
				}

				StreamWriter file = new StreamWriter(path + "\\" + setting.YahooJapanID + ".txt", false, Encoding.GetEncoding("Shift-Jis"));

				for (i = 0; i < response.Count; i++)
					file.WriteLine(response.GetKey(i) + "=" + response.GetValues(i)[0]);

				file.Close();
			}
			catch (Exception exp)
			{
				StackTrace sf = new StackTrace();
				throw new Exception(exp.Message + "\n場所 " + sf.GetFrame(0).GetMethod().ToString());
			}
		}

		/// <summary>
		/// Uses the saved token when one can be read; otherwise it asks the user and runs the full
		/// OAuth flow.
		/// </summary>
		private bool GetSessionHandle()
		{
			if (LoadResponse())
				return true;

			if (MessageBox.Show("Yahoo JAPAN ID '" + setting.YahooJapanID + "' は Session Handle を取得していません。取得しますか？", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				if (GetRequestToken())
					return true;
			}

			return false;
		}

		/// <summary>
		/// Detaches the tray menu while the message box is open, so no second command starts behind
		/// it.
		/// </summary>
		private DialogResult PutMessage(string text, string caption, MessageBoxButtons buttons, MessageBoxIcon icon)
		{
			EnableCommand(false);
			DialogResult result = MessageBox.Show(text, caption, buttons, icon);
			EnableCommand(true);
			return result;
		}

		/// <summary>
		/// Shows the restart item and the disabled icon with the reason in the tooltip. The timers
		/// are left as they are; callers stop them when needed.
		/// </summary>
		private void SetDisable(string msg)
		{
			tmiRestart.Visible = true;

			notifyIcon1.Icon = StateIcon[(int)StateType.Disable];
			notifyIcon1.Text = "停止中（" + msg + "）";
		}

		/// <summary>
		/// With the defaults the Interval channel fires every 3600 ticks (60 minutes × 60) and
		/// Critical every 10; State fires every tick. The Retry channel is left alone here.
		/// </summary>
		private void SetBaseCounter()
		{
			bstmr.SetChannel((int)BaseCounter.Interval, setting.IntervalCheckInterval * 60);
			bstmr.SetChannel((int)BaseCounter.Critical, setting.WatchCriticalInterval);

			bstmr.SetChannel((int)BaseCounter.State, 1);
		}

		/// <summary>
		/// The Interval channel starts a full scan only when no scan is running and no stop is
		/// pending; a tick that arrives during a scan is dropped.
		/// </summary>
		private void bstmr_Tick(int index)
		{
			switch (index)
			{
				case (int)BaseCounter.Interval:
					if (checkbid.stpreq.stop == false && checkbid.busy == false)
						StartCheckBid(CheckBid.CheckType.Interval);
					break;
				// Critical and Retry share the near-end poll. On the first failure the Interval
				// and Critical channels keep counting with events off, and Retry is armed with
				// Retry.maximum tries. Each further failure uses one try. With maximum 3 and
				// interval 30, the poll is retried every 30 seconds, and the third failed retry
				// calls ExceptionExit.
				case (int)BaseCounter.Critical:
				case (int)BaseCounter.Retry:
					if (checkbid.stpreq.stop == false)
					{
						if (checkbid.busy == false)
						{
							try
							{
								//ここで 5 分前か判定
								if (CheckCritical() == true)
									StartCheckBid(CheckBid.CheckType.Critical);
								// A success while the Retry channel is active restores the normal
								// channels with full counts; Retry is then switched off.
								if (bstmr.channel[(int)BaseCounter.Retry].enabled != BaseTimer.Counter.Ctrl.NA)
									SetBaseCounter();
								bstmr.channel[(int)BaseCounter.Retry].enabled = BaseTimer.Counter.Ctrl.NA;
							}
							catch (Exception exp)
							{
								if (bstmr.channel[(int)BaseCounter.Retry].enabled == BaseTimer.Counter.Ctrl.NA)
								{
									bstmr.channel[(int)BaseCounter.Interval].enabled = BaseTimer.Counter.Ctrl.Count;
									bstmr.channel[(int)BaseCounter.Critical].enabled = BaseTimer.Counter.Ctrl.Count;

									bstmr.channel[(int)BaseCounter.Retry].tag = setting.Retry.maximum;
									bstmr.SetChannel((int)BaseCounter.Retry, setting.Retry.interval);
								}
								else
								{
									int count = (int)bstmr.channel[(int)BaseCounter.Retry].tag;
									if (--count == 0)
									{
										bstmr.channel[(int)BaseCounter.Retry].enabled = BaseTimer.Counter.Ctrl.NA;
										ExceptionExit(false, exp.Message);
									}
									else
										bstmr.channel[(int)BaseCounter.Retry].tag = count;
								}
							}
						}
						else
						{
							// InterruptType.CheckCriticalはcheckbid.chktype == CheckType.Criticalを想定していない
							if (checkbid.chktype == CheckBid.CheckType.Interval)
							{
								// A poll that arrives during an interval scan is handed to the
								// worker, which runs the near-end check between pages.
								if (checkbid.interrupt != InterruptType.CheckCritical)
									checkbid.interrupt = InterruptType.CheckCritical;
							}
						}
					}
					break;
				// Refreshes the tooltip every second.
				case (int)BaseCounter.State:
					SetCheckState();
					break;
			}
		}

		/// <summary>
		/// reset false keeps the channel setup; bstmr.Start still reloads every count.
		/// </summary>
		private void StartBaseTimer(bool reset)
		{
			if (reset)
				SetBaseCounter();
			bstmr.Start();
		}

		private void StopBaseTimer()
		{
			bstmr.Stop();
		}

		/// <summary>
		/// Clears the previous run's stop request, interrupt and count, and sets busy on the UI
		/// thread before the thread starts, so timer ticks that follow already see the scan as
		/// running.
		/// </summary>
		private void StartCheckBid(CheckBid.CheckType type)
		{
			checkbid.chktype = type;

			checkbid.stpreq.Reset();
			checkbid.interrupt = InterruptType.NA;
			checkbid.ncancel = 0;
			checkbid.busy = true;
			checkbid.Start(null);

			notifyIcon1.Icon = StateIcon[(int)(type == CheckBid.CheckType.Critical ? StateType.Critical : StateType.Interval)];
		}

		/// <summary>
		/// Builds the tooltip from the ID and each scan's state. The remaining time comes from the
		/// Interval channel's count in seconds, so 125 shows "2:05".
		/// </summary>
		private void SetCheckState()
		{
			string text = setting.YahooJapanID;

			text += "\n" + checktype[(int)CheckBid.CheckType.Interval] + "：";
			if (setting.IntervalCheckInterval > 0)
			{
				if (checkbid.busy && checkbid.chktype == CheckBid.CheckType.Interval)
					text += "実行中（" + checkbid.ncancel.ToString() + "個）";
				else
				{
					int sec = bstmr.channel[(int)BaseCounter.Interval].count;
					int min = sec / 60;
					sec %= 60;
					text += "あと" + min.ToString() + ":" + sec.ToString("00");
				}
			}
			else
				text += "停止";

			text += "\n";
			text += checktype[(int)CheckBid.CheckType.Critical] + "：";
			if (setting.CriticalTime > 0)
			{
				if (checkbid.busy && checkbid.chktype == CheckBid.CheckType.Critical)
					text += "実行中（" + checkbid.ncancel.ToString() + "個）";
				else
					text += "ポーリング";
			}
			else
				text += "停止";

			notifyIcon1.Text = text;
		}

		/// <summary>
		/// Reads the seller's selling list with the app id (no OAuth) and judges from EndTime
		/// values in list order. An auction ending within DeadZone seconds is skipped; the first
		/// one outside it decides. With CriticalTime 5, an end at 12:10:00 and the time now
		/// 12:06:00, the stamp becomes 12:05:00, the span is negative and the result is true.
		/// Reaching ResultSet without such an auction gives false.
		/// </summary>
		public bool CheckCritical()
		{
			string element = "";
			bool eof = false;
			DateTime Stamp = DateTime.Now;
			TimeSpan Span;
			bool state = false;
			try
			{
				XmlReader rdr = XmlReader.Create("http://auctions.yahooapis.jp/AuctionWebService/V2/sellingList?appid=" + execYDN.appid + "&sellerID=" + setting.YahooJapanID);
				while (!eof)
				{
					rdr.Read();
					switch (rdr.NodeType)
					{
						case XmlNodeType.Text:
							element = rdr.Value;
							break;

						case XmlNodeType.EndElement:
							switch (rdr.LocalName)
							{
								case "EndTime":
									// Keeps the text before '+', so an end time of the form
									// YYYY-MM-DDThh:mm:ss+09:00 becomes YYYY/MM/DD hh:mm:ss. The
									// offset is dropped and the value is parsed as local time.
									element = element.Substring(0, element.IndexOf("+"));
									element = element.Replace("T", " ");
									element = element.Replace("-", "/");
									Stamp = DateTime.Parse(element);

									Span = Stamp.Subtract(DateTime.Now);
									if (Span.TotalSeconds <= setting.DeadZone)
										break;

									Stamp = Stamp.AddMinutes(-setting.CriticalTime);
									Span = Stamp.Subtract(DateTime.Now);

									state = (Span.TotalMinutes < 0);
									eof = true;
									break;

								case "ResultSet":
									eof = true;
									break;
							}
							break;
					}
				}
				rdr.Close();

				return state;
			}
			catch (Exception exp)
			{
				StackTrace sf = new StackTrace();
				throw new Exception(exp.Message + "\n場所 " + sf.GetFrame(0).GetMethod().ToString());
			}
		}

		/// <summary>
		/// While disabled, the new settings are only stored; the user resumes with the restart
		/// item. Otherwise the timers stop. An ID change during a running scan is deferred through
		/// svsetting and an IDChange stop request. Without a running scan, an ID change signs in
		/// again with the new account's token, and the timers restart from the new settings.
		/// </summary>
		private void tmiSetting_Click(object sender, EventArgs e)
		{
			EnableCommand(false);

			dlgSetting dlg = new dlgSetting();
			dlg.setting.Copy(setting);

			DialogResult result = dlg.ShowDialog();

			EnableCommand(true);

			if (result == DialogResult.OK)
			{
				if (GetCurState() == (int)StateType.Disable)
					setting.Copy(dlg.setting);
				else
				{
					StopBaseTimer();

					bool idchg = (setting.YahooJapanID != dlg.setting.YahooJapanID);
					if (idchg && checkbid.busy)
					{
						checkbid.stpreq.Set((int)StopRequestType.IDChange);
						svsetting.Copy(dlg.setting);
					}
					else
					{
						setting.Copy(dlg.setting);

						if (idchg)
						{
							Logout();
							if (!GetSessionHandle())
							{
								SetDisable("Session Hanleエラー");
								return;
							}

							if (!Login(setting.YahooJapanID, setting.Password, false))
							{
								SetDisable("ログインエラー");
								return;
							}
						}

						StartBaseTimer(true);
					}
				}
			}
		}

		/// <summary>
		/// Opens the log dialog; its pre- and post-cancel notices pause and resume scanning around
		/// a manual cancel.
		/// </summary>
		private void tmiLog_Click(object sender, EventArgs e)
		{
			EnableCommand(false);

			dlgLog dlglog = new dlgLog(this);
			dlglog.NoticePreCancel += new dlgLog.NoticePreCancelDelegate(dlg_PreCancelHandler);
			dlglog.NoticePostCancel += new dlgLog.NoticePostCancelDelegate(dlg_NoticePostCancelHandler);

			dlglog.ShowDialog();

			EnableCommand(true);
		}

		/// <summary>
		/// Stops the timers. A running scan is asked to stop with Log, and CancelReady is raised
		/// once it ends; with no scan running it is raised at once.
		/// </summary>
		private void dlg_PreCancelHandler()
		{
			StopBaseTimer();

			if (checkbid.busy)
				checkbid.stpreq.Set((int)StopRequestType.Log);
			else
				CancelReady();
		}

		/// <summary>
		/// CancelReady tells the log dialog that no scan is running; PutCancelLog forwards each new
		/// CancelList entry to it.
		/// </summary>
		public delegate void CancelReadyDelegate();
		public event CancelReadyDelegate CancelReady;
		public delegate void PutCancelLogDelegate(CancelData data);
		public event PutCancelLogDelegate PutCancelLog;

		/// <summary>
		/// login true means the account may have changed, so the cookies and token are renewed
		/// before scanning resumes; the channel setup is kept.
		/// </summary>
		private void dlg_NoticePostCancelHandler(bool login)
		{
			if (login)
			{
				Logout();
				if (!GetSessionHandle())
				{
					SetDisable("Session Handleエラー");
					return;
				}

				if (!Login(setting.YahooJapanID, setting.Password, false))
				{
					SetDisable("ログインエラー");
					return;
				}
			}

			StartBaseTimer(false);
		}

		private string GetCancelListHtml()
		{
			string result = "";

			foreach (CancelData data in CancelList)
				result += GetCancelDataHtml(data);

			return result;
		}

		/// <summary>
		/// One table row. Actual cancels are black and detection-only rows blue; the mark is "BL"
		/// when blacklisting was requested, and the time uses a two-digit year and an hour without
		/// a leading zero.
		/// </summary>
		private string GetCancelDataHtml(CancelData data)
		{
			string result = "";

			string value, mark;
			string suffix = "</font>";
			if (data.actual)
				value = "<font size='2' color='#000000'>";
			else
				value = "<font size='2' color='#0000ff'>";

			result += "<tr>";
			result += "<td>" + value + data.AuctionID + suffix + "</td>";
			result += "<td>" + value + data.Title + suffix + "</td>";
			result += "<td>" + value + data.Bidder + suffix + "</td>";
			result += "<td>" + value + data.TotalGoodRating.ToString() + suffix + "</td>";
			result += "<td>" + value + data.TotalBadRating.ToString() + suffix + "</td>";
			if (data.Blacklist)
				mark = "BL";
			else
				mark = "**";
			result += "<td>" + value + mark + suffix + "</td>";
			result += "<td>" + value + data.CancelTime.ToString("yy/MM/dd H:mm") + suffix + "</td>";
			result += "</tr>";

			return result;
		}

		/// <summary>
		/// The "version" item shows the version dialog. Any other item name is "helpitemN", and N
		/// indexes hlpcol for the URL passed to the shell.
		/// </summary>
		private void tmiHelp_Click(object sender, EventArgs e)
		{
			string name = ((ToolStripMenuItem)sender).Name;
			if (name == "version")
			{
				EnableCommand(false);
				dlgVersion dlg = new dlgVersion();
				dlg.Version = Application.ProductName + " " + version;
				dlg.Copyright = "Copyright by " + Application.CompanyName;
				dlg.ShowDialog();
				EnableCommand(true);
				return;
			}

			int idx = int.Parse(name.Replace("helpitem", ""));
			try
			{
				System.Diagnostics.Process.Start(hlpcol[idx].url);
			}
			catch (Exception exp)
			{
				PutMessage(exp.Message, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
			}
		}

		/// <summary>
		/// Clears the disabled state and repeats the startup sign-in: cookies dropped, token
		/// checked, login, timers reloaded.
		/// </summary>
		private void tmiRestart_Click(object sender, EventArgs e)
		{
			Logout();

			tmiRestart.Visible = false;
			notifyIcon1.Icon = StateIcon[(int)StateType.Normal];

			if (!GetSessionHandle())
			{
				SetDisable("Session Handleエラー");
				return;
			}

			if (Login(setting.YahooJapanID, setting.Password, false))
				StartBaseTimer(true);
			else
				SetDisable("ログインエラー");
		}

		/// <summary>
		/// A running scan is asked to stop with Exit, and ExitApplication then runs from its
		/// completion or error handler.
		/// </summary>
		private void tmiExit_Click(object sender, EventArgs e)
		{
			if (PutMessage("終了してよろしいですか？", Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
			{
				StopBaseTimer();

				if (checkbid.busy)
					checkbid.stpreq.Set((int)StopRequestType.Exit);
				else
					ExitApplication();
			}
		}

		/// <summary>
		/// Saves the settings before the form closes.
		/// </summary>
		private void ExitApplication()
		{
			SaveSetting();
			notifyIcon1.Visible = false;
			Close();
		}

		/// <summary>
		/// Counts nested dialogs, so the menu returns only when the last one closes: with two open
		/// the count is 2, and after the first closes it is 1 and the menu stays hidden.
		/// </summary>
		private void EnableCommand(bool state)
		{
			if (state)
			{
				if (--opnfrm == 0)
					notifyIcon1.ContextMenuStrip = contextMenuStrip1;
			}
			else
			{
				opnfrm++;
				notifyIcon1.ContextMenuStrip = null;
			}
		}

		/// <summary>
		/// Compares icon references, so it works only because the tray icon is always set from
		/// StateIcon; no match gives -1.
		/// </summary>
		private int GetCurState()
		{
			for (int i = 0; i < StateIcon.Length; i++)
			{
				if (notifyIcon1.Icon == StateIcon[i])
					return i;
			}
			return -1;
		}

		/// <summary>
		/// Shows a 10-second balloon with the number of bids found in this run.
		/// </summary>
		private void CancelReport(int type)
		{
			notifyIcon1.BalloonTipTitle = "許可できない入札の報告";
			notifyIcon1.BalloonTipText = checkbid.ncancel.ToString() + "件検出しました";
			notifyIcon1.BalloonTipIcon = ToolTipIcon.Info;
			notifyIcon1.ShowBalloonTip(10000);
		}

		/// <summary>
		/// Posts the auction ID, the bidder and fixed form fields, with blacklist=on when
		/// requested, through the supplied delegate; the worker passes its retrying web utility. It
		/// returns true only when the reply contains the completion phrase. Errors are rethrown
		/// with the method name appended to the message.
		/// </summary>
		public bool CancelBid(string url, string AuctionID, string cancelBidUserID, bool blacklist, PostDataDelegate PostFunc)
		{
			string prm = "aID=" + AuctionID + "&cancelBidUserID=" + cancelBidUserID + "&.src=&.done=&cc=jp&analogy=analogy&confirm=%C6%FE%BB%A5%A4%F2%BC%E8%A4%EA%BE%C3%A4%B9";
			if (blacklist)
				prm += "&blacklist=on";

			string result = "";
			try
			{
				result = PostFunc(url + "/jp/config/cancelbid", prm);
				return result.IndexOf("入札の取り消し\u3000完了") >= 0;
			}
			catch (Exception exp)
			{
				StackTrace sf = new StackTrace();
				throw new Exception(exp.Message + sf.GetFrame(0).GetMethod().ToString());
			}
		}

		/// <summary>
		/// Runs on the UI thread after a scan without errors. A Critical request starts a near-end
		/// scan at once and leaves busy set. IDChange applies the parked settings and signs in
		/// again. Exit and Log finish the matching commands; otherwise the scan state is cleared.
		/// </summary>
		private void checkbid_CheckComplete(CheckBid.CheckType type)
		{
			notifyIcon1.Icon = StateIcon[(int)StateType.Normal];

			if (checkbid.ncancel > 0)
				CancelReport((int)type);

			switch ((StopRequestType)checkbid.stpreq.type)
			{
				case StopRequestType.Critical:
					StartCheckBid(CheckBid.CheckType.Critical);
					break;

				case StopRequestType.IDChange:
					checkbid.stpreq.Reset();
					checkbid.busy = false;

					setting.Copy(svsetting);

					Logout();
					if (!GetSessionHandle())
					{
						SetDisable("Session Handleエラー");
						break;
					}

					if (Login(setting.YahooJapanID, setting.Password, false))
						StartBaseTimer(true);
					else
						SetDisable("ログインエラー");
					break;

				case StopRequestType.Exit:
					ExitApplication();
					break;

				case StopRequestType.Log:
					checkbid.stpreq.Reset();
					checkbid.busy = false;
					CancelReady();
					break;

				default:
					checkbid.stpreq.Reset();
					checkbid.busy = false;
					break;
			}
		}

		private void checkbid_CheckCompleteHandler(CheckBid.CheckType type)
		{
			BeginInvoke(new CheckCompleteDelegate(checkbid_CheckComplete), new object[] { type });
		}

		/// <summary>
		/// A count of 1 releases the worker after a single WaitYDNApi interval, which spaces its
		/// API calls by at least that many milliseconds.
		/// </summary>
		private void checkbid_WaitChkbid()
		{
			wtctchkbid.Wait(setting.WaitYDNApi, 1, null);
		}

		private void checkbid_WaitChkbidHandler()
		{
			// Set on the worker's thread before posting, so the worker's next spin already sees
			// Wait even if the UI has not started the countdown yet.
			wtctchkbid.state = WaitCtrl.StateType.Wait;
			BeginInvoke(new WaitChkbidDelegate(checkbid_WaitChkbid), new object[0]);
		}

		/// <summary>
		/// Stops scanning, marks the program disabled and shows the error. A parked ID change is
		/// applied without signing in, since the program stays disabled until restart; a pending
		/// exit is completed. mode true means the worker may already have found bids to report.
		/// </summary>
		private void ExceptionExit(bool mode, string msg)
		{
			StopBaseTimer();
			SetDisable("例外発生");

			if (mode && checkbid.ncancel > 0)
				CancelReport((int)checkbid.chktype);

			PutMessage("例外の発生により機能を停止しました。\n" + msg, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);

			if (checkbid.stpreq.type == (int)StopRequestType.IDChange)
				setting.Copy(svsetting);
			else if (checkbid.stpreq.type == (int)StopRequestType.Exit)
			{
				ExitApplication();
				return;
			}

			checkbid.busy = false;
			checkbid.stpreq.Reset();
		}

		private void checkbid_ExceptionExitHandler(bool mode, string msg)
		{
			BeginInvoke(new ExceptionExitDelegate(ExceptionExit), new object[] { mode, msg });
		}

		/// <summary>
		/// Forwards the new entry only while a listener, the log dialog, is attached.
		/// </summary>
		private void checkbid_PutCancelMain(int idx)
		{
			if (PutCancelLog != null)
				PutCancelLog(CancelList[idx]);
		}

		private void checkbid_PutCancelMainHandler(int idx)
		{
			BeginInvoke(new PutCancelMainDelegate(checkbid_PutCancelMain), new object[] { idx });
		}

		/// <summary>
		/// The saved token is refused, so the account file and the in-memory token are discarded.
		/// The pending stop request decides what happens next. For an ID change the new account is
		/// signed in, and the renewal question is skipped only when that succeeds. Otherwise the
		/// user may renew the token; after a new token and login, the timers resume with their
		/// current setup.
		/// </summary>
		private void checkbid_PermissionDenied()
		{
			StopBaseTimer();

			notifyIcon1.Icon = StateIcon[(int)StateType.Normal];

			if (checkbid.ncancel > 0)
				CancelReport((int)checkbid.chktype);

			string path = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\" + Application.CompanyName;
			File.Delete(path + "\\" + setting.YahooJapanID + ".txt");
			response.Clear();

			bool ask = true;
			switch ((StopRequestType)checkbid.stpreq.type)
			{
				case StopRequestType.IDChange:
					checkbid.stpreq.Reset();
					checkbid.busy = false;

					setting.Copy(svsetting);

					Logout();
					if (!GetSessionHandle())
						SetDisable("Session Handleエラー");
					else
					{
						if (Login(setting.YahooJapanID, setting.Password, false))
							StartBaseTimer(true);
						else
							SetDisable("ログインエラー");
						ask = false;
					}
					break;

				case StopRequestType.Exit:
					ExitApplication();
					return;

				case StopRequestType.Log:
					checkbid.stpreq.Reset();
					checkbid.busy = false;
					CancelReady();
					return;

				default:
					checkbid.stpreq.Reset();
					checkbid.busy = false;
					break;
			}

			if (ask)
			{
				string msg = "Yahoo JAPAN ID '" + setting.YahooJapanID + "' の Session Handle は有効期限を過ぎています。取り直しますか？";
				if (MessageBox.Show(msg, Application.ProductName, MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
				{
					Logout();
					if (GetRequestToken())
					{
						if (Login(setting.YahooJapanID, setting.Password, false))
							StartBaseTimer(false);
						else
							SetDisable("ログインエラー");
						return;
					}
				}
				SetDisable("Session Handlerエラー");
			}
		}

		private void checkbid_PermissionDeniedHandler()
		{
			BeginInvoke(new PermissionDeniedDelegate(checkbid_PermissionDenied), new object[0]);
		}

		private void webutl_StartRetry(string msg)
		{
			// Counts Retry.interval seconds at 1000 ms per step before the web utility retries.
			rtctchkbid.wtctrl.Wait(1000, setting.Retry.interval, null);
		}

		private void webutl_StartRetryHandler(string msg)
		{
			// Wait is set before posting, for the same reason as in checkbid_WaitChkbidHandler.
			rtctchkbid.wtctrl.state = WaitCtrl.StateType.Wait;
			BeginInvoke(new StartRetryDelegate(webutl_StartRetry), new object[] { msg });
		}

		private void webutl_EndRetry()
		{
			rtctchkbid.wtctrl.Cancel();
		}

		private void webutl_EndRetryHandler()
		{
			BeginInvoke(new EndRetryDelegate(webutl_EndRetry), new object[0]);
		}

		/// <summary>
		/// bload true fetches the current item and replaces any open ad window; a failed fetch
		/// returns and leaves the old window as it was. bload false reuses an open window, or
		/// reopens one from the cached doc. A modal ad blocks here until closed.
		/// </summary>
		private void dispAds(bool bload)
		{
			HtmlSource ads = adsctrl.contents[adsctrl.index];

			if (bload)
			{
				if (!ads.GetSource(this))
					return;
				adsctrl.doc = ads.source;
			}

			if (adsctrl.dlg != null)
			{
				if (bload)
				{
					adsctrl.dlg.Close();
					adsctrl.dlg = null;
				}
			}

			if (adsctrl.dlg == null)
			{
				adsctrl.dlg = new dlgAds(this);
				adsctrl.dlg.CenterParent = false;
				adsctrl.dlg.NoticeClosing += new dlgAds.NoticeClosingDelegate(dlg_NoticeClosing);
				adsctrl.dlg.AdsDoc = adsctrl.doc;
				adsctrl.dlg.ContentsSize = new Size(ads.width, ads.height);

				if (adsctrl.modal)
					adsctrl.dlg.ShowDialog();
				else
					adsctrl.dlg.Show();
			}
		}

		private void dlg_NoticeClosing(object sender)
		{
			// Only the current window clears the reference, so an older window closing late does
			// not drop a newer one.
			if (sender.Equals(adsctrl.dlg))
				adsctrl.dlg = null;
		}

		/// <summary>
		/// During a scan the ad is deferred to the worker as an interrupt, unless another interrupt
		/// is already pending.
		/// </summary>
		private void tmrAds_Tick(object sender, EventArgs e)
		{
			if (!checkbid.busy)
				AdsOpen();
			else if (checkbid.interrupt == InterruptType.NA)
				checkbid.interrupt = InterruptType.Ads;
		}

		/// <summary>
		/// Rotates through the items, wrapping from the last to 0; with three items, index 2
		/// becomes 0. With a single item the index stays the same after the first call, so the
		/// cached ad is shown again without a fetch.
		/// </summary>
		private int AdsOpen()
		{
			int prev = adsctrl.index;

			if (++adsctrl.index == adsctrl.contents.Count)
				adsctrl.index = 0;

			dispAds(adsctrl.index != prev);
			return 0;
		}

		private int AdsOpenHandler()
		{
			// Called from the worker; EndInvoke blocks it until AdsOpen has run on the UI thread,
			// including the time a modal ad stays open.
			IAsyncResult ar = BeginInvoke(new AdsOpenDelegate(AdsOpen), new object[0]);
			return (int)EndInvoke(ar);
		}

		/// <summary>
		/// Scan worker. Each Start runs one scan on a new thread, and the results and outcome go
		/// back through events that Form1 posts to the UI thread.
		/// </summary>
		private class CheckBid
		{
			public event AdsOpenDelegate AdsOpen;
			public delegate int AdsOpenDelegate();

			public Thread CheckBidThread;
			private Form1 mainform;
			public CheckType chktype;
			/// <summary>
			/// busy is set and cleared by Form1 on the UI thread. interrupt is written by the UI
			/// and cleared by the worker after it acts on it. data is a scratch record refilled for
			/// each auction and bidder.
			/// </summary>
			public bool busy;
			public int ncancel;
			public volatile InterruptType interrupt;
			public StopRequest stpreq = new StopRequest();
			private CancelData data = new CancelData();
			public WaitCtrl wtctchkbid;
			public WebUtility webutl = new WebUtility();

			private PostDataDelegate postfunc;

			public enum CheckType
			{
				Interval, Critical
			}

			public CheckBid(Form1 value)
			{
				this.mainform = value;
				// The web utility shares this stop request, so its retry waits can see a stop.
				webutl.stpreq = stpreq;
				postfunc = new PostDataDelegate(webutl.PostData);
			}

			public event CheckCompleteDelegate CheckComplete;
			public delegate void CheckCompleteDelegate(CheckType type);

			public event WaitChkbidDelegate WaitChkbid;
			public delegate void WaitChkbidDelegate();

			public event ExceptionExitDelegate ExceptionExit;
			public delegate void ExceptionExitDelegate(bool mode, string msg);

			public event PutCancelMainDelegate PutCancelMain;
			public delegate void PutCancelMainDelegate(int idx);

			public event PermissionDeniedDelegate PermissionDenied;
			public delegate void PermissionDeniedDelegate();

			/// <summary>
			/// Each scan gets a new STA thread; parameter is passed through and unused by the
			/// thread body.
			/// </summary>
			public void Start(object parameter)
			{
				CheckBidThread = new Thread(new ParameterizedThreadStart(CheckBidThreadMain));
				CheckBidThread.SetApartmentState(ApartmentState.STA);
				CheckBidThread.Start(parameter);
			}

			/// <summary>
			/// Pages through the seller's listing with an HMAC-SHA1 OAuth header, checking the
			/// bidders of each auction that has bids and recording or cancelling those that fail
			/// the rating limits. A critical scan stops at the first auction outside the near-end
			/// window. It repeats from page 1 while the pass met a near-end auction, so it keeps
			/// polling until none is left. The scan ends by raising CheckComplete when msg is empty
			/// and ExceptionExit otherwise. A refused token raises PermissionDenied instead.
			/// </summary>
			private void CheckBidThreadMain(object parameter)
			{
				int page = 1, total = 0;
				bool eof;
				string element = "";
				bool criticalstate = false;
				bool exit = false;

				StackTrace sf = new StackTrace();
				string location = sf.GetFrame(0).GetMethod().ToString();
				bool eval;

				string msg = "";

				// Start released, so the first request is not delayed.
				wtctchkbid.state = WaitCtrl.StateType.Go;

				webutl.InitRetry();
				while (!exit)
				{
					HttpWebResponse rsp = null;
					try
					{
						// Waits for the pacing countdown, but a stop request ends the wait early.
						while (wtctchkbid.state == WaitCtrl.StateType.Wait)
						{
							if (stpreq.stop == true)
								break;
						}

						//以下O-Auth認証機能
						string nonce = mainform.oauthbase.GenerateNonce();
						string timestamp = mainform.oauthbase.GenerateTimeStamp();

						StringBuilder sb = new StringBuilder();

						// The header carries the token from response; the signature covers the
						// request URL with its page query, the consumer secret and the token
						// secret.
						sb.Append("OAuth realm=\"yahooapis.jp\",");

						sb.Append("oauth_consumer_key=\"" + mainform.execYDN.consumerKey + "\",");
						sb.Append("oauth_nonce=\"" + nonce + "\",");
						sb.Append("oauth_signature_method=\"HMAC-SHA1\",");
						sb.Append("oauth_timestamp=\"" + timestamp + "\",");
						sb.Append("oauth_token=\"" + mainform.response.GetValues("oauth_token")[0] + "\",");
						sb.Append("oauth_version=\"1.0\",");

						string ques = "http://auctions.yahooapis.jp/AuctionWebService/V1/mySellingList?page=" + page.ToString();

						string normalizedUrl, normalizedParameters;
						string signature = mainform.oauthbase.GenerateSignature(new Uri(ques), mainform.execYDN.consumerKey, mainform.execYDN.consumerSecret, mainform.response.GetValues("oauth_token")[0], mainform.response.GetValues("oauth_token_secret")[0], "GET", timestamp, nonce, OAuthBase.SignatureTypes.HMACSHA1, out normalizedUrl, out normalizedParameters);
						sb.Append("oauth_signature=\"" + signature + "\"");

						HttpWebRequest req = (HttpWebRequest)WebRequest.Create(ques);

						req.Headers.Add("Authorization", sb.ToString());

						req.CookieContainer = new System.Net.CookieContainer();
						req.CookieContainer.Add(mainform.Cookies.GetCookies(req.RequestUri));

						rsp = (HttpWebResponse)req.GetResponse();

						mainform.Cookies.Add(req.CookieContainer.GetCookies(req.RequestUri));

						Stream stream = rsp.GetResponseStream();

						XmlReader rdr = XmlReader.Create(stream);
						// Starts the pacing wait as soon as the reply arrives, so the next rating
						// call or page request is spaced from this one.
						WaitChkbid();

						eof = false;
						while (!eof)
						{
							rdr.Read();
							switch (rdr.NodeType)
							{
								case XmlNodeType.Element:
									// totalResultsReturned is the count on this page; 0 ends
									// paging at the ResultSet end tag.
									if (rdr.LocalName == "ResultSet")
										total = int.Parse(rdr.GetAttribute("totalResultsReturned"));
									break;

								case XmlNodeType.Text:
									// Keeps the last text node; each end tag below reads it as
									// that element's value.
									element = rdr.Value;
									break;

								case XmlNodeType.EndElement:
									switch (rdr.LocalName)
									{
										case "AuctionID":
											data.AuctionID = element;
											break;

										case "Title":
											data.Title = element;
											break;

										case "AuctionItemUrl":
											data.ItemUrl = element;
											break;

										case "Bids":
											data.Bids = int.Parse(element);
											break;

										case "EndTime":
											element = element.Substring(0, element.IndexOf("+"));
											element = element.Replace("T", " ");
											element = element.Replace("-", "/");
											data.EndTime = DateTime.Parse(element);
											break;

										// One auction is complete. Auctions ending within DeadZone
										// seconds are skipped, since there is too little time left
										// to act on them.
										case "Result":
											TimeSpan span = data.EndTime.Subtract(DateTime.Now);
											if (span.TotalSeconds > mainform.setting.DeadZone)
											{
												// With CriticalTime 5, an auction ending in 7
												// minutes ends the current critical pass.
												if (chktype == CheckType.Critical && span.TotalMinutes > mainform.setting.CriticalTime)
												{
													if (criticalstate)
													{
														criticalstate = false;
														page = 1;
													}
													else
														exit = true;
													eof = true;
												}
												else
												{
													if (chktype == CheckType.Critical)
														criticalstate = true;

													//チェック
													if (data.Bids > 0)
													{
														// Strips the path from the item URL to get the
														// scheme and host; bid history and cancel requests
														// are built on that base.
														Uri uri = new Uri(data.ItemUrl);
														string rul = uri.AbsoluteUri.Replace(uri.AbsolutePath, "");

														try
														{
															element = webutl.GetPage(rul + "/jp/show/bid_hist?aID=" + data.AuctionID);

															List<BidderInfo> list;
															// Each scan type has its own setting for whether
															// only the highest bidder or every bidder is
															// examined.
															if (chktype == CheckType.Interval)
																eval = mainform.setting.HighestLimitedInterval;
															else
																eval = mainform.setting.HighestLimitedCritical;
															if (eval)
																list = GetHighestBidders(element);
															else
																list = GetAllBidders(element);

															for (int i = 0; i < list.Count; i++)
															{
																// Bidders already in CancelList for this auction are
																// skipped, so each one is handled once per auction
																// while the program runs.
																if (IsCanceledBidder(data.AuctionID, list[i].Bidder) == false)
																{
																	while (wtctchkbid.state == WaitCtrl.StateType.Wait) ;

																	try
																	{
																		bool allowed = CheckRating(list[i].Bidder);

																		WaitChkbid();

																		if (allowed == false)
																		{
																			data.SelectedLogin = mainform.setting.SelectedLogin;

																			data.Bidder = list[i].Bidder;
																			data.RatingUrl = list[i].RatingURL;

																			data.Blacklist = mainform.setting.Blacklist;

																			if (chktype == CheckType.Interval)
																				data.actual = mainform.setting.CancelEnableInterval;
																			else
																				data.actual = mainform.setting.CancelEnableCritical;

																			bool done;
																			if (data.actual)
																				done = mainform.CancelBid(rul.Replace("page", "edit"), data.AuctionID, list[i].Bidder, data.Blacklist, postfunc);
																			else
																				done = true;
																			// An unconfirmed cancel is neither recorded nor
																			// counted, so the bidder is checked again on a later
																			// scan.
																			if (done)
																			{
																				data.CancelTime = DateTime.Now;

																				// A copy is stored because data is refilled for the
																				// next bidder; the new entry's index is sent to the
																				// UI.
																				mainform.CancelList.Add(new CancelData(data));
																				PutCancelMain(mainform.CancelList.Count - 1);

																				ncancel++;
																			}
																		}
																	}
																	catch (Exception exp)
																	{
																		// A rating or cancel failure ends both the page loop
																		// and the scan; break leaves the bidder loop.
																		msg = exp.Message;
																		eof = true;
																		exit = true;
																		break;
																	}
																}
															}
														}
														catch (Exception exp)
														{
															msg = exp.Message + "\n" + location;
															eof = true;
															exit = true;
														}
													}
												}
											}

											// A stop request is honoured after each auction, not
											// in the middle of one.
											if (stpreq.stop)
											{
												eof = true;
												exit = true;
											}
											break;

										case "ResultSet":
											// A page with results moves on to the next page. An
											// empty page ends an interval scan; a critical scan
											// restarts from page 1 if this pass met a near-end
											// auction, and ends otherwise.
											if (total > 0)
												page++;
											else
											{
												if (chktype == CheckType.Interval)
													exit = true;
												else
												{
													if (criticalstate)
													{
														criticalstate = false;
														page = 1;
													}
													else
														exit = true;
												}
											}
											eof = true;
											break;
									}
									break;

								case XmlNodeType.Attribute:
									break;
							}
						}
						rdr.Close();
						stream.Close();
						rsp.Close();
						// Resets the retry budget after every page that completes.
						webutl.InitRetry();

						switch (interrupt)
						{
							// Interrupts are handled only between pages. A near-end hit ends this
							// scan with a Critical stop request, and the completion handler then
							// starts a critical scan.
							case InterruptType.CheckCritical:
								if (exit == false)
								{
									try
									{
										if (CheckCritical() == true)
										{
											stpreq.Set((int)StopRequestType.Critical);
											exit = true;
										}
									}
									catch (Exception exp)
									{
										msg = exp.Message + "\n" + location;
										exit = true;
									}
								}
								interrupt = InterruptType.NA;
								break;

							case InterruptType.Ads:
								// Blocks until the UI has shown the ad.
								AdsOpen();
								interrupt = InterruptType.NA;
								break;
						}
					}
					catch (Exception exp)
					{
						if (rsp != null)
							rsp.Close();
						if (exp.GetType().Name == "WebException")
						{
							string unauthorized = "";
							OAuthAPIError.Code code = mainform.oautherror.GetOAuthAPIError((WebException)exp, ref unauthorized);
							switch (code)
							{
								case OAuthAPIError.Code.Unauthorized:
									switch (unauthorized)
									{
										// After a refresh, the outer loop repeats the same page,
										// because page was not advanced.
										case "token_expired":
											try
											{
												GetRefleshToken();
											}
											catch (Exception)
											{
												PermissionDenied();
												return;
											}
											break;

										case "permission_denied":
											// Returns without CheckComplete or ExceptionExit; the
											// PermissionDenied handler clears busy.
											PermissionDenied();
											return;

										default:
											msg = exp.Message + "\nOAuth oauth_problem=" + unauthorized;
											exit = true;
											break;
									}
									break;

								case OAuthAPIError.Code.InternalError:
									// webutl.Retry returning true re-runs the same page; false
									// ends the scan with the message.
									exit = !webutl.Retry(exp.Message);
									if (!exit)
										break;
									msg = exp.Message;
									break;

								default:
									exit = true;
									msg = exp.Message;
									break;
							}
						}
						else
						{
							exit = true;
							msg = exp.Message;
						}
					}
				}

				if (msg == "")
					CheckComplete(chktype);
				else
					ExceptionExit(true, msg);
			}

			/// <summary>
			/// Finds each occurrence of the highest-bidder marker and takes the nearest "&lt;td"
			/// before it. The bidder is the trimmed text after that cell's '&gt;' up to the next
			/// '/'. A rating link is taken only when "&lt;a href=" starts before the marker ends:
			/// for "&lt;td&gt;id1 /&lt;a href=\"r\"&gt;" followed by the marker, Bidder is "id1"
			/// and RatingURL is "r".
			/// </summary>
			private List<BidderInfo> GetHighestBidders(string str)
			{
				List<BidderInfo> list = new List<BidderInfo>();
				BidderInfo info;

				int pos = 0, ptr1, ptr2, ptr3;
				string target = "最高額入札者";
				while ((ptr1 = str.IndexOf(target, pos)) >= 0)
				{
					pos = ptr1 + target.Length;
					if ((ptr1 = str.LastIndexOf("<td", ptr1 - 1)) >= 0)
					{
						if ((ptr1 = str.IndexOf(">", ptr1)) >= 0)
						{
							ptr1++;
							if ((ptr2 = str.IndexOf("/", ptr1)) >= 0)
							{
								info = new BidderInfo();
								info.Bidder = str.Substring(ptr1, ptr2 - ptr1).Trim();
								if ((ptr1 = str.IndexOf("<a href=", ptr2)) >= 0)
								{
									ptr1 += "<a href=".Length;
									if (ptr1 < pos)
									{
										if ((ptr3 = str.IndexOf(">", ptr1)) >= 0)
											info.RatingURL = str.Substring(ptr1, ptr3 - ptr1).Replace("\"", "");
									}
								}
								list.Add(info);
							}
						}
					}
				}

				return list;
			}

			/// <summary>
			/// Works only on the text between the first two "BIDHISTORY" markers, and the first
			/// must not start at index 0. The first &lt;tr&gt; row is skipped. Each later row's
			/// first cell gives the bidder up to '/', and its link counts only when it starts
			/// before that row's "&lt;/tr&gt;".
			/// </summary>
			private List<BidderInfo> GetAllBidders(string str)
			{
				List<BidderInfo> list = new List<BidderInfo>();
				BidderInfo info;

				int pos1 = 0, ptr1, ptr2, ptr3;
				if ((pos1 = str.IndexOf("BIDHISTORY")) > 0)
				{
					pos1 += "BIDHISTORY".Length;
					if ((ptr1 = str.IndexOf("BIDHISTORY", pos1)) >= 0)
					{
						string src = str.Substring(pos1, ptr1 - pos1);

						pos1 = 0;
						ptr2 = 0;

						while ((ptr1 = src.IndexOf("<tr>", pos1)) >= 0)
						{
							if ((pos1 = src.IndexOf("</tr>", ptr1)) < 0)
								break;

							if (ptr2 > 0)
							{
								if ((ptr3 = src.IndexOf("<td", ptr1)) >= 0)
								{
									if ((ptr1 = src.IndexOf(">", ptr3)) >= 0)
									{
										ptr1++;
										if ((ptr3 = src.IndexOf("/", ptr1)) >= 0)
										{
											info = new BidderInfo();
											info.Bidder = src.Substring(ptr1, ptr3 - ptr1).Trim();
											if ((ptr1 = src.IndexOf("<a href=", ptr3)) >= 0)
											{
												ptr1 += "<a href=".Length;
												if (ptr1 < pos1)
												{
													if ((ptr3 = src.IndexOf(">", ptr1)) >= 0)
													{
														info.RatingURL = src.Substring(ptr1, ptr3 - ptr1).Replace("\"", "");
													}
												}
											}
											list.Add(info);
										}
									}
								}
							}

							ptr2++;
						}
					}
				}

				return list;
			}

			/// <summary>
			/// Linear search of CancelList for the same auction and bidder pair.
			/// </summary>
			private bool IsCanceledBidder(string AuctionID, string Bidder)
			{
				foreach (CancelData item in mainform.CancelList)
				{
					if (AuctionID == item.AuctionID && Bidder == item.Bidder)
						return true;
				}
				return false;
			}

			/// <summary>
			/// Reads the bidder's rating totals with the app id. Both start at -1 so the loop can
			/// stop once both have been parsed; a total that never appears counts as 0. With limits
			/// of 10 good and 2 bad, 15/1 is allowed and 15/3 is not; with the default limits of 0,
			/// any bad rating fails. Errors are retried through the web utility until it gives up.
			/// </summary>
			private bool CheckRating(string id)
			{
				string element = "";
				bool eof = false;

				webutl.InitRetry();

				data.TotalGoodRating = -1;
				data.TotalBadRating = -1;

				while (true)
				{
					try
					{
						XmlReader rdr = XmlReader.Create("http://auctions.yahooapis.jp/AuctionWebService/V1/ShowRating?appid=" + mainform.execYDN.appid + "&id=" + id);
						while (!eof)
						{
							rdr.Read();
							switch (rdr.NodeType)
							{
								case XmlNodeType.Text:
									element = rdr.Value;
									break;

								case XmlNodeType.EndElement:
									switch (rdr.LocalName)
									{
										case "TotalGoodRating":
											data.TotalGoodRating = int.Parse(element);
											break;

										case "TotalBadRating":
											data.TotalBadRating = int.Parse(element);
											break;
									}
									if (data.TotalGoodRating >= 0 && data.TotalBadRating >= 0)
										eof = true;
									break;

								case XmlNodeType.None:
									eof = true;
									break;
							}
						}
						rdr.Close();

						if (data.TotalGoodRating < 0)
							data.TotalGoodRating = 0;
						if (data.TotalBadRating < 0)
							data.TotalBadRating = 0;

						return (data.TotalGoodRating >= mainform.setting.TotalGoodRating && data.TotalBadRating <= mainform.setting.TotalBadRating);
					}
					catch (Exception exp)
					{
						if (!webutl.Retry(exp.Message))
						{
							StackTrace sf = new StackTrace();
							throw new Exception(exp.Message + "\n場所 " + sf.GetFrame(0).GetMethod().ToString());
						}
					}
				}
			}

			/// <summary>
			/// Runs the form's near-end check with the worker's retry policy; when retries run out,
			/// the error is rethrown with this method's name.
			/// </summary>
			private bool CheckCritical()
			{
				webutl.InitRetry();

				while (true)
				{
					try
					{
						return mainform.CheckCritical();
					}
					catch (Exception exp)
					{
						if (!webutl.Retry(exp.Message))
						{
							StackTrace sf = new StackTrace();
							throw new Exception(exp.Message + "\n場所 " + sf.GetFrame(0).GetMethod().ToString());
						}
					}
				}
			}

			/// <summary>
			/// Exchanges the session handle for a fresh token. The reply is merged into response,
			/// keeping the session handle if the reply omits it, and saved to the account file. Any
			/// failure is rethrown, and the caller treats it as a refused token.
			/// </summary>
			private void GetRefleshToken()
			{
				string prm = "oauth_consumer_key=" + mainform.execYDN.consumerKey;
				prm += "&oauth_token=" + mainform.response.GetValues("oauth_token")[0];
				prm += "&oauth_signature_method=PLAINTEXT";

				string unused;
				prm += "&oauth_signature=" + mainform.oauthbase.GenerateSignature(null, "", mainform.execYDN.consumerSecret, "", mainform.response.GetValues("oauth_token_secret")[0], "", "", "", OAuthBase.SignatureTypes.PLAINTEXT, out unused, out unused);
				prm += "&oauth_timestamp=" + mainform.oauthbase.GenerateTimeStamp();
				prm += "&oauth_nonce=" + mainform.oauthbase.GenerateNonce();

				prm += "&oauth_version=1.0";
				prm += "&oauth_session_handle=" + mainform.response.GetValues("oauth_session_handle")[0];

				string result;
				try
				{
					result = webutl.PostData("https://auth.login.yahoo.co.jp/oauth/v2/get_token", prm);
					mainform.GetResponse(false, result);

					mainform.SaveResponse();
				}
				catch (Exception exp)
				{
					StackTrace sf = new StackTrace();
					throw new Exception(exp.Message + "\n" + sf.GetFrame(0).GetMethod().ToString());
				}
			}

			private class BidderInfo
			{
				public string Bidder;
				public string RatingURL;
			}
		}

		public enum InterruptType
		{
			NA, CheckCritical, Ads
		}

		/// <summary>
		/// Empties the hidden browser after each page finishes loading. Setting "" raises this
		/// event again, but the guard then sees empty text and stops.
		/// </summary>
		private void webBrowser1_DocumentCompleted(object sender, WebBrowserDocumentCompletedEventArgs e)
		{
			if (webBrowser1.DocumentText != "")
				webBrowser1.DocumentText = "";
		}

		/// <summary>
		/// Matches the web utility's two-argument PostData, so the worker's cancel requests go
		/// through its retry handling.
		/// </summary>
		public delegate string PostDataDelegate(string url, string data);

		/// <summary>
		/// Signatures for the BeginInvoke calls that move worker events onto the UI thread.
		/// </summary>
		private delegate int AdsOpenDelegate();
		private delegate void CheckCompleteDelegate(CheckBid.CheckType type);
		private delegate void EndRetryDelegate();
		private delegate void ExceptionExitDelegate(bool mode, string msg);
		private delegate void PermissionDeniedDelegate();
		private delegate void PutCancelMainDelegate(int idx);
		private delegate void StartRetryDelegate(string msg);
		private delegate void WaitChkbidDelegate();

		/// <summary>
		/// Reads the live keyboard state for the startup key checks.
		/// </summary>
		[DllImport("user32.dll")]
		private static extern short GetAsyncKeyState(Keys vKey);

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.NotifyIcon notifyIcon1;
		private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
		private System.Windows.Forms.ToolStripMenuItem tmiSetting;
		private System.Windows.Forms.ToolStripMenuItem tmiLog;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem tmiExit;
		private System.Windows.Forms.ToolStripMenuItem tmiRestart;
		private System.Windows.Forms.ToolStripMenuItem tmiHelp;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.Timer tmrAds;
		private System.Windows.Forms.WebBrowser webBrowser1;

		/// <summary>
		/// Disposes the designer components container, which owns the notify icon, the context menu
		/// and the ad timer.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer setup: builds the tray menu with the restart item hidden, wires the menu, timer
		/// and browser events, and keeps the browser hidden.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.notifyIcon1 = new System.Windows.Forms.NotifyIcon(this.components);
			this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.tmiSetting = new System.Windows.Forms.ToolStripMenuItem();
			this.tmiLog = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.tmiHelp = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.tmiRestart = new System.Windows.Forms.ToolStripMenuItem();
			this.tmiExit = new System.Windows.Forms.ToolStripMenuItem();
			this.tmrAds = new System.Windows.Forms.Timer(this.components);
			this.webBrowser1 = new System.Windows.Forms.WebBrowser();
			this.contextMenuStrip1.SuspendLayout();
			this.SuspendLayout();

			this.notifyIcon1.ContextMenuStrip = this.contextMenuStrip1;

			this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
				this.tmiSetting,
				this.tmiLog,
				this.toolStripSeparator1,
				this.tmiHelp,
				this.toolStripSeparator2,
				this.tmiRestart,
				this.tmiExit});
			this.contextMenuStrip1.Name = "contextMenuStrip1";
			this.contextMenuStrip1.Size = new System.Drawing.Size(165, 156);

			this.tmiSetting.Name = "tmiSetting";
			this.tmiSetting.Size = new System.Drawing.Size(164, 28);
			this.tmiSetting.Text = "設定(&S)";
			this.tmiSetting.Click += new System.EventHandler(this.tmiSetting_Click);

			this.tmiLog.Name = "tmiLog";
			this.tmiLog.Size = new System.Drawing.Size(164, 28);
			this.tmiLog.Text = "ログ(&L)";
			this.tmiLog.Click += new System.EventHandler(this.tmiLog_Click);

			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(161, 6);

			this.tmiHelp.Name = "tmiHelp";
			this.tmiHelp.Size = new System.Drawing.Size(164, 28);
			this.tmiHelp.Text = "ヘルプ(&H)";

			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(161, 6);

			this.tmiRestart.Name = "tmiRestart";
			this.tmiRestart.Size = new System.Drawing.Size(164, 28);
			this.tmiRestart.Text = "再開する(&R)";
			this.tmiRestart.Visible = false;
			this.tmiRestart.Click += new System.EventHandler(this.tmiRestart_Click);

			this.tmiExit.Name = "tmiExit";
			this.tmiExit.Size = new System.Drawing.Size(164, 28);
			this.tmiExit.Text = "終了する(&X)";
			this.tmiExit.Click += new System.EventHandler(this.tmiExit_Click);

			this.tmrAds.Tick += new System.EventHandler(this.tmrAds_Tick);

			this.webBrowser1.Location = new System.Drawing.Point(236, 44);
			this.webBrowser1.MinimumSize = new System.Drawing.Size(20, 20);
			this.webBrowser1.Name = "webBrowser1";
			this.webBrowser1.Size = new System.Drawing.Size(34, 23);
			this.webBrowser1.TabIndex = 27;
			this.webBrowser1.Visible = false;
			this.webBrowser1.DocumentCompleted += new System.Windows.Forms.WebBrowserDocumentCompletedEventHandler(this.webBrowser1_DocumentCompleted);

			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.ClientSize = new System.Drawing.Size(282, 69);
			this.Controls.Add(this.webBrowser1);
			this.Name = "Form1";
			this.ShowInTaskbar = false;
			this.Text = "Form1";
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Shown += new System.EventHandler(this.Form1_Shown);
			this.contextMenuStrip1.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
