/*
 * Static helpers for the clock windows: auto-start through the current-user Run key, user32 calls
 * that wait for and foreground the desktop shell window, and an HTTP fetch returning a page as
 * lines. Failures come back as false or null rather than exceptions.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Windows;
using Microsoft.Win32;
using ReadWriteIni;

namespace Clock
{
	public class Share
	{
		public delegate void CrossDelegate();

		public delegate void ObjDelegate(object obj);

		/// <summary>
		/// Created during type initialisation, with the ini path under the application base
		/// directory.
		/// </summary>
		public static IniFiles WIniFiles = new IniFiles(AppDomain.CurrentDomain.BaseDirectory + "DORVIREXClockConfig.ini");

		[DllImport("user32.dll", SetLastError = true)]
		private static extern IntPtr FindWindow(string lpClassName, string lpWindowName);

		[DllImport("user32.dll", SetLastError = true)]
		private static extern bool BringWindowToTop(IntPtr hWnd);

		[DllImport("User32.dll", SetLastError = true)]
		private static extern IntPtr SetForegroundWindow(IntPtr hWnd);

		[DllImport("user32.dll", SetLastError = true)]
		private static extern IntPtr GetForegroundWindow();

		public static bool RunWhenStart(bool started, string exeName, string path)
		{
			// Opened writable; if the key is missing it is created so SetValue has a target.
			RegistryKey registryKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", true);
			if (registryKey == null)
			{
				registryKey = Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run");
			}
			if (started)
			{
				try
				{
					registryKey.SetValue(exeName, path);
					registryKey.Close();
				}
				catch
				{
					registryKey.Close();
					return false;
				}
			}
			else
			{
				try
				{
					// DeleteValue throws when the value is absent, so disabling an entry that was
					// never set returns false.
					registryKey.DeleteValue(exeName);
					registryKey.Close();
				}
				catch
				{
					registryKey.Close();
					return false;
				}
			}
			return true;
		}

		public static bool IsGoToDesktop()
		{
			// Spins without sleeping until at least one process named explorer exists and never
			// returns before that.
			while(true)
			{
				if (Process.GetProcessesByName("explorer").Length > 0)
				{
					break;
				}
			}
			IntPtr intPtr = Share.FindWindow("ApplicationManager_DesktopShellWindow", null);
			int num = 0;
			// Up to 50 tries, 100 ms apart: the 50th try breaks before sleeping, so about 49
			// sleeps, roughly 4.9 seconds. A found window that does not become foreground is reset
			// to zero, so only a confirmed foreground window makes the result true.
			while (true)
			{
				if (intPtr != IntPtr.Zero)
				{
					Share.BringWindowToTop(intPtr);
					Share.SetForegroundWindow(intPtr);
					if (Share.GetForegroundWindow() == intPtr)
					{
						break;
					}
					intPtr = IntPtr.Zero;
				}
				num++;
				if (num == 50)
				{
					break;
				}
				Thread.Sleep(100);
				intPtr = Share.FindWindow("ApplicationManager_DesktopShellWindow", null);
			}
			bool result;
			if (intPtr != IntPtr.Zero)
			{
				result = true;
			}
			else
			{
				result = false;
			}
			return result;
		}

		public static bool IsAutoStartup(string name)
		{
			bool result = false;
			RegistryKey registryKey = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run", false);
			try
			{
				// A missing key leaves registryKey null and a non-string value fails the cast;
				// both exceptions are swallowed and give false.
				string text = (string)registryKey.GetValue(name);
				result = !string.IsNullOrEmpty(text);
			}
			catch (Exception)
			{
			}
			finally
			{
				if (registryKey != null)
				{
					registryKey.Close();
				}
			}
			return result;
		}

		public static ArrayList GetSource(string PageUrl)
		{
			ArrayList arrayList = new ArrayList();
			try
			{
				WebRequest webRequest = WebRequest.Create(PageUrl);
				webRequest.Timeout = 10000;
				using (WebResponse response = webRequest.GetResponse())
				{
					Stream responseStream = response.GetResponseStream();
					// The body is always decoded as GB2312, whatever the response declares.
					Encoding encoding = Encoding.GetEncoding("GB2312");
					if (responseStream != null)
					{
						using (StreamReader streamReader = new StreamReader(responseStream, encoding))
						{
							string text;
							while ((text = streamReader.ReadLine()) != null)
							{
								arrayList.Add(text);
							}
						}
					}
				}
			}
			catch (Exception)
			{
				// Any failure yields null, while a body with no lines yields an empty list, so
				// callers must tell the two apart.
				arrayList = null;
			}
			return arrayList;
		}
	}
}
