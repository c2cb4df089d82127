namespace Activity_Scheduler.Properties
{
	using System.Drawing;
	using System.Resources;

	/// <summary>
	/// Strongly typed access to Resources.resx: the version string and the toolbar bitmaps.
	/// </summary>
	internal class Resources
	{
		private static ResourceManager resourceMan;

		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null) {
					resourceMan = new ResourceManager("Activity_Scheduler.Properties.Resources", typeof(Resources).Assembly);
				}
				return resourceMan;
			}
		}

		internal static string version
		{
			get { return ResourceManager.GetString("version"); }
		}

		internal static Bitmap arrow_up
		{
			get { return (Bitmap) ResourceManager.GetObject("arrow_up"); }
		}

		internal static Bitmap arrow_down
		{
			get { return (Bitmap) ResourceManager.GetObject("arrow_down"); }
		}

		internal static Bitmap help
		{
			get { return (Bitmap) ResourceManager.GetObject("help"); }
		}
	}
}
