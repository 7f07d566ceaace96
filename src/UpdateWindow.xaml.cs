/*
 * Update prompt: built with the new version, download URL and description, it fades in on load and
 * fills its text controls, then either opens the URL through Process.Start or just closes.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace Clock
{
	public partial class UpdateWindow : Window
	{
		private string NewVersion
		{
			get;
			set;
		}

		private string Description
		{
			get;
			set;
		}

		private string UpdateUrl
		{
			get;
			set;
		}

		public UpdateWindow(string newVersion, string updateUrl, string description)
		{
			InitializeComponent();
			NewVersion = newVersion;
			Description = description;
			UpdateUrl = updateUrl;
		}

		private void FadeIn()
		{
			Storyboard storyboard = new Storyboard();
			// Each storyboard is stored under a fresh Guid key, since ResourceDictionary.Add
			// throws on a duplicate key; repeated calls therefore add new entries.
			Resources.Add(Guid.NewGuid().ToString(), storyboard);
			DoubleAnimation element = new DoubleAnimation();
			Storyboard.SetTarget(element, this);
			Storyboard.SetTargetProperty(element, new PropertyPath("Opacity"));
			element.From = 0.0;
			element.To = 1.0;
			// Opacity runs from 0 to 1 over the storyboard's one-second duration.
			storyboard.Duration = new Duration(TimeSpan.FromSeconds(1.0));
			storyboard.Children.Add(element);
			storyboard.Begin();
		}

		private void UpdateWindow_OnLoaded(object sender, RoutedEventArgs e)
		{
			FadeIn();
			TxtBVersion.Text = string.Format("概念时钟有新版：{0}", NewVersion);
			// AppendText adds to the RichTextBox's existing document, so the description follows
			// any content already there.
			RichTxtDescription.AppendText(Description);
		}

		private void UpdateWindow_OnMouseDown(object sender, MouseButtonEventArgs e)
		{
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				DragMove();
			}
		}

		private void Close_OnClick(object sender, RoutedEventArgs e)
		{
			base.Close();
		}

		private void BtnUpdate_OnClick(object sender, RoutedEventArgs e)
		{
			Process.Start(UpdateUrl);
			base.Close();
		}

		private void BtnDelay_OnClick(object sender, RoutedEventArgs e)
		{
			base.Close();
		}
	}
}
