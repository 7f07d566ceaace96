/*
 * Settings dialog with one auto-start checkbox: on load it reads the current-user Run registry
 * entry to set the box, and each click writes or removes that entry for the running executable.
 */
using System.Reflection;
using System.Windows;
using System.Windows.Input;

namespace Clock
{
	public partial class SetWindow : Window
	{
		public SetWindow()
		{
			InitializeComponent();
		}

		private void Close_OnClick(object sender, RoutedEventArgs e)
		{
			base.Close();
		}

		private void Init()
		{
			ChkAutoRun.IsChecked = Share.IsAutoStartup("BrilaRixClock");
		}

		private void SetWindow_OnLoaded(object sender, RoutedEventArgs e)
		{
			Init();
		}

		private void SetWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				DragMove();
			}
		}

		/// <summary>
		/// Init and this handler must use the same value name, or the checkbox would show a
		/// different entry than the one it changes.
		/// </summary>
		private void ChkAutoRun_OnClick(object sender, RoutedEventArgs e)
		{
			if (ChkAutoRun.IsChecked == true)
			{
				Share.RunWhenStart(true, "BrilaRixClock", Assembly.GetExecutingAssembly().Location);
			}
			else
			{
				Share.RunWhenStart(false, "BrilaRixClock", Assembly.GetExecutingAssembly().Location);
			}
		}
	}
}
