using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace Activity_Scheduler.Core
{
	public class ImageUtility
	{
		/// <summary>
		/// Saves the image in the format its file name's extension names; PNG when the extension
		/// names none that is known.
		/// </summary>
		public static void SaveImage(Image image, string path)
		{
			ImageFormat format;
			switch (Path.GetExtension(path).ToLower()) {
				case ".jpg": case ".jpeg": format = ImageFormat.Jpeg; break;
				case ".gif": format = ImageFormat.Gif; break;
				case ".bmp": format = ImageFormat.Bmp; break;
				default: format = ImageFormat.Png; break;
			}
			image.Save(path, format);
		}
	}
}
