using System.Collections.Generic;
using System.Drawing;

namespace Activity_Scheduler.Core
{
	/// <summary>
	/// Thumbnails already made, by image name and size.
	/// </summary>
	class ImageThumbnailCache
	{
		private Dictionary<string, Image> thumbnails = new Dictionary<string, Image>();

		/// <summary>
		/// Returns null when no thumbnail of that size is stored.
		/// </summary>
		public Image LookupImage(string fileName, int width, int height)
		{
			Image image;
			thumbnails.TryGetValue(GetKey(fileName, width, height), out image);
			return image;
		}

		public void StoreImage(string fileName, Image image, int width, int height)
		{
			thumbnails[GetKey(fileName, width, height)] = image;
		}

		private static string GetKey(string fileName, int width, int height)
		{
			return fileName + "|" + width + "x" + height;
		}
	}
}
