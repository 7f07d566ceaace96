/*
 * Tests Share's run-at-login switch against the current user's Run registry key. They also test
 * GetSource against a local HttpListener that serves a GB2312 page, and against a port with
 * nothing listening.
 */
using System.Collections;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;
using Clock;
using Microsoft.Win32;
using Xunit;

namespace Clock.Tests
{
	public class ShareTests
	{
		private const string Name = "ClockTestsRunAtLogin";

		[Fact]
		public void RunWhenStart_SwitchesRunAtLogin()
		{
			// Makes sure the Run key exists before Share writes into it.
			Registry.CurrentUser.CreateSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run").Close();

			Assert.True(Share.RunWhenStart(true, Name, "/opt/clock/Clock.exe"));
			Assert.True(Share.IsAutoStartup(Name));
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\Microsoft\\Windows\\CurrentVersion\\Run"))
			{
				Assert.Equal("/opt/clock/Clock.exe", key.GetValue(Name));
			}

			Assert.True(Share.RunWhenStart(false, Name, "/opt/clock/Clock.exe"));
			Assert.False(Share.IsAutoStartup(Name));
			// A second disable is expected to return false once the value is already gone.
			Assert.False(Share.RunWhenStart(false, Name, "/opt/clock/Clock.exe"));
		}

		[Fact]
		public async Task GetSource_ReadsGb2312PageLines()
		{
			// The page follows the layout MainWindow expects: a version, then a link, then
			// description lines.
			string page = "2.1.0\r\nhttp://download.example/clock.zip\r\n修复了闹钟\r\n新增设置窗口\r\n";
			int port = FreePort();
			using (HttpListener listener = new HttpListener())
			{
				listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
				listener.Start();
				Task serve = Task.Run(() =>
				{
					HttpListenerContext context = listener.GetContext();
					// The body is encoded as GB2312 and labelled with that charset, so the Chinese
					// lines only match if GetSource decodes the same way.
					byte[] body = Encoding.GetEncoding("GB2312").GetBytes(page);
					context.Response.ContentType = "text/plain; charset=gb2312";
					context.Response.ContentLength64 = body.Length;
					context.Response.OutputStream.Write(body, 0, body.Length);
					context.Response.Close();
				});

				ArrayList lines = Share.GetSource("http://127.0.0.1:" + port + "/update.txt");
				// The server task is awaited after the request so that any exception it raised
				// surfaces in the test.
				await serve;

				// The trailing CRLF must not produce an extra empty item.
				Assert.Equal(new object[] { "2.1.0", "http://download.example/clock.zip", "修复了闹钟", "新增设置窗口" }, lines.ToArray());
			}
		}

		[Fact]
		public void GetSource_NothingListening_GivesNull()
		{
			// A refused connection is expected to yield null rather than an exception.
			Assert.Null(Share.GetSource("http://127.0.0.1:" + FreePort() + "/update.txt"));
		}

		private static int FreePort()
		{
			// Binding port 0 lets the operating system pick a free port, which is read back before
			// the listener is stopped.
			TcpListener listener = new TcpListener(IPAddress.Loopback, 0);
			listener.Start();
			int port = ((IPEndPoint)listener.LocalEndpoint).Port;
			listener.Stop();
			return port;
		}
	}
}
