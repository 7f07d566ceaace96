/*
 * Shows the current time as HH:mm:ss, refreshed by a one-second DispatcherTimer. It restores the
 * window position from the ini store through Share.WIniFiles on load, and saves it again after
 * each drag. A background thread fetches the update text with Share.GetSource. If that text names
 * a newer version, the thread hands it to the UI thread, which opens UpdateWindow.
 */
using System;
using System.Collections;
using System.Reflection;
using System.Threading;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;

namespace Clock
{
	public partial class MainWindow : Window
	{
		private const string UpdateUrl = "http://update.example/clock/version.txt";

		private readonly DispatcherTimer Timer = new DispatcherTimer();

		public MainWindow()
		{
			InitializeComponent();
		}

		private void MainWindow_OnLoaded(object sender, RoutedEventArgs e)
		{
			double left;
			double top;
			// The stored position is applied only when both Left and Top parse as doubles; if
			// either key is missing or unparsable, the placement from XAML stays.
			if (double.TryParse(Share.WIniFiles.ReadString("Clock", "Left", ""), out left) && double.TryParse(Share.WIniFiles.ReadString("Clock", "Top", ""), out top))
			{
				Left = left;
				Top = top;
			}
			// Called once by hand so the time appears at once, instead of after the first
			// one-second tick.
			Timer_OnTick(null, null);
			Timer.Interval = TimeSpan.FromSeconds(1.0);
			Timer.Tick += Timer_OnTick;
			Timer.Start();
			// The network check runs off the UI thread so the window never freezes. IsBackground
			// lets the application exit while the request is still pending.
			Thread thread = new Thread(CheckUpdate);
			thread.IsBackground = true;
			thread.Start();
		}

		private void Timer_OnTick(object sender, EventArgs e)
		{
			TxtBTime.Text = DateTime.Now.ToString("HH:mm:ss");
		}

		private void CheckUpdate()
		{
			Share.IsGoToDesktop();
			ArrayList lines = Share.GetSource(UpdateUrl);
			Version version;
			if (lines != null && lines.Count >= 2 && Version.TryParse((string)lines[0], out version) && version > Assembly.GetExecutingAssembly().GetName().Version)
			{
				// Windows must be created on the UI thread, so the list is marshalled there as the
				// single object argument.
				Dispatcher.Invoke(new Share.ObjDelegate(ShowUpdate), lines);
			}
		}

		private void ShowUpdate(object obj)
		{
			ArrayList lines = (ArrayList)obj;
			// Lines from index 2 onward become the description. With exactly two lines the range
			// is empty, giving an empty description.
			string description = string.Join(Environment.NewLine, lines.GetRange(2, lines.Count - 2).ToArray());
			new UpdateWindow((string)lines[0], (string)lines[1], description).Show();
		}

		private void MainWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				DragMove();
				// DragMove returns once the button is released, so the position written here is
				// where the drag ended.
				Share.WIniFiles.WriteString("Clock", "Left", Left.ToString());
				Share.WIniFiles.WriteString("Clock", "Top", Top.ToString());
			}
		}

		private void MenuSet_OnClick(object sender, RoutedEventArgs e)
		{
			new SetWindow().Show();
		}

		private void MenuAbout_OnClick(object sender, RoutedEventArgs e)
		{
			new AboutWindow().Show();
		}

		private void MenuExit_OnClick(object sender, RoutedEventArgs e)
		{
			Application.Current.Shutdown();
		}
	}
}
