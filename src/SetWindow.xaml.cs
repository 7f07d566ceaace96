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

		private void Ini()
		{
			ChkAutoRun.IsChecked = new bool?(Share.IsAutoStartup("BrilaRixClock"));
		}

		private void SetWindow_OnLoaded(object sender, RoutedEventArgs e)
		{
			Ini();
		}

		private void SetWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				DragMove();
			}
		}

		private void ChkAutoRun_OnClick(object sender, RoutedEventArgs e)
		{
			bool? isChecked = ChkAutoRun.IsChecked;
			bool? flag = isChecked;
			if (flag.GetValueOrDefault() && flag != null)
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
