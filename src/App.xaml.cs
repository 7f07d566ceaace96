using System.Windows;

namespace Clock
{
	public partial class App : Application
	{
	}
}
