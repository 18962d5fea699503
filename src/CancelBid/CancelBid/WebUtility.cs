/*
 * Wraps the main form's GetPage and PostData in a retry loop. Each failure raises StartRetry,
 * waits while the shared wait control stays in Wait and no stop is requested, raises EndRetry and
 * tries again, until a stop or too many retries rethrows.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace CancelBid
{
	public class WebUtility
	{
		public delegate void StartRetryDelegate(string msg);
		public event StartRetryDelegate StartRetry;
		public delegate void EndRetryDelegate();
		public event EndRetryDelegate EndRetry;

		public Form1 main;
		public Form1.RetryCtrl retryctrl;
		public Form1.Setting.RetryParam retryparam;
		public Form1.StopRequest stpreq;

		public void InitRetry()
		{
			retryctrl.Reset();
		}

		//リトライ待ち。中止要求か回数超過で false
		public bool Retry(string msg)
		{
			// The test is strictly greater, so a request still retries when count equals maximum.
			if (stpreq.stop || retryctrl.count > retryparam.maximum)
				return false;

			StartRetry(msg);
			while (retryctrl.wtctrl.state == Form1.WaitCtrl.StateType.Wait && !stpreq.stop)
				Thread.Sleep(100);
			EndRetry();

			retryctrl.count++;
			return !stpreq.stop;
		}

		public string GetPage(string url)
		{
			InitRetry();
			while (true)
			{
				try
				{
					return main.GetPage(url, true);
				}
				catch (Exception exp)
				{
					if (!Retry(exp.Message))
					{
						StackTrace sf = new StackTrace();
						// Frame 0 of a new stack trace is the running method, so the message names
						// GetPage here and PostData below.
						throw new Exception(exp.Message + "\n場所 " + sf.GetFrame(0).GetMethod().ToString());
					}
				}
			}
		}

		public string PostData(string url, string data)
		{
			InitRetry();
			while (true)
			{
				try
				{
					return main.PostData(url, data, true);
				}
				catch (Exception exp)
				{
					if (!Retry(exp.Message))
					{
						StackTrace sf = new StackTrace();
						throw new Exception(exp.Message + "\n場所 " + sf.GetFrame(0).GetMethod().ToString());
					}
				}
			}
		}
	}
}
