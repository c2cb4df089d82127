using System;
using System.Threading;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Serialization;
using Activity_Scheduler.Updates;

namespace Activity_Scheduler.Core
{
	/// <summary>
	/// Once a day at most, reads the update status document in the background and offers the
	/// patch it names.
	/// </summary>
	class UpdateManager
	{
		private static UpdateManager instance;
		private Thread thread;

		public static void CreateInstance()
		{
			instance = new UpdateManager();
		}

		/// <summary>
		/// Ends a check that is still running.
		/// </summary>
		public static void DestroyInstance()
		{
			if (instance != null && instance.thread != null && instance.thread.IsAlive)
				instance.thread.Abort();
			instance = null;
		}

		private UpdateManager()
		{
			if (DateTime.Now - ApplicationConfiguration.Instance.LastUpdateCheckTime < TimeSpan.FromDays(1))
				return;
			thread = new Thread(new ThreadStart(CheckForUpdate));
			thread.IsBackground = true;
			thread.Start();
		}

		private void CheckForUpdate()
		{
			string url = ApplicationConfiguration.Instance.UpdateUrl;
			XmlStatus status;
			try {
				using (XmlReader reader = XmlReader.Create(url)) {
					status = (XmlStatus) new XmlSerializer(typeof(XmlStatus)).Deserialize(reader);
				}
			} catch (Exception e) {
				Console.WriteLine("Couldn't download update status from " + url + ": " + e.Message);
				return;
			}
			ApplicationConfiguration.Instance.LastUpdateCheckTime = DateTime.Now;

			string patchUrl = GetPatchUrl(status, url);
			if (patchUrl != null && MessageBox.Show("An update of the Activity Scheduler is available.\nWould you like to download it now?",
				"Update", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
				UrlLauncher.Launch(patchUrl);
		}

		/// <summary>
		/// The patch's URL when the status comes from the URL that was asked and names one;
		/// otherwise null.
		/// </summary>
		internal static string GetPatchUrl(XmlStatus status, string url)
		{
			if (status.originator != url || string.IsNullOrEmpty(status.patch.patchUrl))
				return null;
			return status.patch.patchUrl;
		}
	}
}
