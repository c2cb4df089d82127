using System.Diagnostics;

namespace Activity_Scheduler
{
	public class UrlLauncher
	{
		public static void Launch(string url)
		{
			// Hands the URL to the shell, which opens it in the default browser.
			Process.Start(new ProcessStartInfo(url));
		}
	}
}
