using System.Diagnostics;

namespace Activity_Scheduler
{
	public class UrlLauncher
	{
		public static void Launch(string url)
		{
			// Hands the URL to the shell, which opens it in the default browser; on Unix that is
			// xdg-open.
			if (System.Environment.OSVersion.Platform == System.PlatformID.Unix)
				Process.Start("xdg-open", url);
			else
				Process.Start(new ProcessStartInfo(url));
		}
	}
}
