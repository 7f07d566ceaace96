/*
 * Borderless about dialog: each link button opens its address through Process.Start and then
 * closes the window, the close button only closes it, and a left press anywhere drags it.
 */
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;

namespace Clock
{
	public partial class AboutWindow : Window
	{
		public AboutWindow()
		{
			InitializeComponent();
		}

		private void Close_OnClick(object sender, RoutedEventArgs e)
		{
			base.Close();
		}

		private void BtnBlog_OnClick(object sender, RoutedEventArgs e)
		{
			Process.Start("http://blog.example/author/");
			base.Close();
		}

		private void BtnMyQuickStart_OnClick(object sender, RoutedEventArgs e)
		{
			Process.Start("http://quickstart.example/");
			base.Close();
		}

		private void AboutWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			// DragMove only works while the left button is held down, so other buttons are ignored
			// here.
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				DragMove();
			}
		}
	}
}
