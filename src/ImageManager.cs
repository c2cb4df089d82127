/*
 * Loads every image from the first image folder found into memory, keyed by base file name, and
 * keeps a name list sorted with favorites first in configured order, then the rest
 * case-insensitively. The single instance does all of this loading when it is first accessed.
 * Full-size images come from the dictionary, and sized thumbnails are built from them and kept in
 * a thumbnail cache. Imported images are saved to the standard folder and added to both the
 * dictionary and the sorted names.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using Activity_Scheduler.Core;
using Activity_Scheduler.UI;

namespace Activity_Scheduler
{
	internal class ImageManager
	{
		Icon appIcon;
		string[] imageNames;
		Dictionary<string, Image> images;
		ImageThumbnailCache thumbnailCache;

		static ImageManager sInstance;
		/// <summary>
		/// Created lazily on first access, and construction loads every image from disk, so the
		/// first access does all the disk work.
		/// </summary>
		public static ImageManager Instance
		{
			get
			{
				if ( sInstance == null )
					sInstance = new ImageManager();
				return sInstance;
			}
		}

		public string[] GetImages()
		{
			// Returns the internal array itself, already in comparer order; ImportImage replaces
			// it with a new array rather than changing it in place.
			return imageNames;
		}

		public Image LoadImage( string fileName )
		{
			try
			{
				return images[fileName];
			}
			catch ( KeyNotFoundException e )
			{
				throw new ImageNotFoundException( "Couldn't find or create thumbnail for image \"" + fileName + "\"", e );
			}
		}

		public Image LoadImage( string fileName, int width, int height )
		{
			// Look in the thumbnail cache
			Image image = thumbnailCache.LookupImage( fileName, width, height );
			if ( image != null )
				return image;

			// Create a thumbnail and store it in the cache
			try
			{
				image = CreateThumbnail( fileName, width, height );
				thumbnailCache.StoreImage( fileName, image, width, height );
				return image;
			}
			catch ( Exception ) { }

			throw new ImageNotFoundException( "Couldn't find or create thumbnail for image \"" + fileName + "\"" );
		}

		public Icon GetApplicationIcon()
		{
			if ( appIcon == null )
			{
				System.ComponentModel.ComponentResourceManager resources = new ComponentResourceManager( typeof( ActivitySchedulerForm ) );
				appIcon = (Icon) ( resources.GetObject( "$this.Icon" ) );
			}
			return appIcon;
		}
		
		public void ImportImage(string filename)
		{
			Image image = Image.FromFile(filename);
			// Only bitmaps are shrunk to 300 pixels wide with height kept to the ratio, so 600 by
			// 400 becomes 300 by 200, and the full-size original is then disposed; other image
			// types are saved at their own size.
			if (image is Bitmap) {
				float imageRatio = 1f * image.Width / image.Height;
				Image fullSize = image;
				image = image.GetThumbnailImage(300, (int)(300/imageRatio), null, IntPtr.Zero);
				fullSize.Dispose();
			}
			
			string fileName = FileUtility.BaseName(filename);
			ImageUtility.SaveImage(image, System.IO.Path.Combine( GetStandardImageDir(), fileName ));
			
			images[fileName] = image;
			
			List<string> names = new List<string>(imageNames);
			if (!names.Contains(fileName))
				names.Add(fileName);
			// A new sorted array is built so the name appears once and favorites still lead.
			names.Sort(new ImageNameComparer());
			imageNames = new string[names.Count];
			names.CopyTo(imageNames);
		}

		public void FavoriteImagesChanged()
		{
			SortImages();
		}

		private void SortImages()
		{
			Console.WriteLine( "ImageManager.SortImages()" );
			Array.Sort<string>( imageNames, new ImageNameComparer() );
		}

		private class ImageNameComparer : IComparer<string>
		{
			public int Compare( string x, string y )
			{
				// With favorites {b, a}, b sorts before a, both sort before any non-favorite, and
				// non-favorites fall through to ordinal case-insensitive order.
				int index1 = Array.IndexOf( favoriteImages, x );
				int index2 = Array.IndexOf( favoriteImages, y );
				if ( index1 >= 0 && index2 < 0 )
					return -1;

				if ( index2 >= 0 && index1 < 0 )
					return 1;

				if ( index1 >= 0 && index2 >= 0 )
					return index1.CompareTo( index2 );

				return next.Compare( x, y );
			}

			IComparer<string> next = StringComparer.OrdinalIgnoreCase;
			/// <summary>
			/// Read when the comparer is created, so each sort uses the favorite list as it was at
			/// that moment.
			/// </summary>
			string[] favoriteImages = ApplicationConfiguration.Instance.FavoriteImages;
		}

		private ImageManager()
		{
			images = new Dictionary<string, Image>();
			thumbnailCache = new ImageThumbnailCache();
			LoadFiles();
		}

		private void LoadFiles()
		{
			if ( imageNames != null )
				return;

			List<string> names = new List<string>();

			foreach ( string imageDir in GetImageDirs() )
			{
				// imageDir may be null, in the case of no local Advanced\images
				// folder
				if ( imageDir != null )
				{
					foreach ( string imageFile in System.IO.Directory.GetFiles( imageDir ) )
					{
						string fileName = FileUtility.BaseName( imageFile );

						// ignore thumbnail databases, Picasa files and images already loaded
						if ( fileName.Contains( "Thumbs.db" ) || fileName.Contains( "Picasa.ini" ) || images.ContainsKey( fileName ) )
						{
							continue;
						}

						// load the image
						try
						{
							// Files that fail to load are skipped silently, so the name list holds
							// only images that are actually in the dictionary.
							Image image = Image.FromFile( System.IO.Path.Combine( imageDir, fileName ) );
							if ( image != null )
							{
								names.Add( fileName );
								images[fileName] = image;
							}
						}
						catch ( Exception )
						{
						}

					}

				}
			}
			names.Sort( new ImageNameComparer() );
			imageNames = new string[names.Count];
			names.CopyTo( imageNames );
		}

		List<string> GetImageDirs()
		{
			List<string> dirs = new List<string>();

			string stdDir = GetStandardImageDir();
			if ( System.IO.Directory.Exists( stdDir ) )
				dirs.Add( stdDir );

			return dirs;
		}

		private static string GetStandardImageDir()
		{
			// Folders are tried in order: images under the working directory, images two levels up
			// from it, then images under the configured data directory; null is returned if none
			// of them exist.
			string dir = System.IO.Path.Combine( System.IO.Directory.GetCurrentDirectory(), "images" );
			if ( System.IO.Directory.Exists( dir ) )
				return dir;

			dir = System.IO.Path.Combine( System.IO.Directory.GetCurrentDirectory(), "..", "..", "images" );
			if ( System.IO.Directory.Exists( dir ) )
				return dir;

			dir = System.IO.Path.Combine( ApplicationConfiguration.Instance.GetDataDirectory(), "images" );
			if ( System.IO.Directory.Exists( dir ) )
				return dir;

			return null;
		}

		/// <summary>
		/// Create a thumbnail of the specified size. The thumbnail will retain the
		/// aspect ratio of the original image.
		/// </summary>
		private Image CreateThumbnail( string fileName, int width, int height )
		{
			Image image = LoadImage( fileName );
			float imageRatio = 1f * image.Width / image.Height;

			float requestedRatio = ( (float) width ) / height;
			// Ratios within 0.05 count as a match and the requested size is used unchanged;
			// otherwise the limiting side is kept, so an 800 by 400 image (2.0) asked for at 100
			// by 100 (1.0) gets height 100 / 2 = 50 and comes out 100 by 50.
			if ( Math.Abs( imageRatio - requestedRatio ) > 0.05 )
			{
				// adjust to prevent distortion
				if ( imageRatio > requestedRatio )
					height = (int) ( width / imageRatio );
				else
					width = (int) ( height * imageRatio );
			}

			return image.GetThumbnailImage( width, height, null, IntPtr.Zero );
		}

	} // class ImageManager

} // namespace Activity_Scheduler
