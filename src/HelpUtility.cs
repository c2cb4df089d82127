using System.Windows.Forms;

namespace Activity_Scheduler
{
	public class HelpUtility
	{
		/// <summary>
		/// Opens the topic in help.chm when it is installed, otherwise on the web site.
		/// </summary>
		public static void ShowHelpTopic(Control parent, string topic)
		{
			string helpFile = ApplicationConfiguration.Instance.HelpFile;
			if (helpFile != null)
				Help.ShowHelp(parent, helpFile, HelpNavigator.Topic, topic);
			else
				UrlLauncher.Launch(ApplicationConfiguration.Instance.HelpUrlPrefix + topic);
		}
	}
}
