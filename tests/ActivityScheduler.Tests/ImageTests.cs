/*
 * Covers the image side: importing a picture into the images folder, the favourites-first listing,
 * path splitting, animation notifications and opening a help page through the desktop opener.
 * Tests that change shared state, the imported file, the favourites or PATH, restore it in finally
 * blocks.
 */
using System;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using Activity_Scheduler;
using Activity_Scheduler.UI;
using Xunit;

namespace ActivityScheduler.Tests
{
	public class ImageTests : Fixture
	{
		[Fact]
		public void ImportedImageIsListedSavedAndThumbnailed()
		{
			string source = Path.Combine(Fixture.NewFolder(), "Wide.png");
			new Bitmap(600, 400).Save(source, ImageFormat.Png);
			// Import stores a resized copy in the images folder under the current directory, which
			// Fixture points at the output folder; the copy is deleted afterwards so other tests
			// list the same images.
			string saved = Path.Combine(Directory.GetCurrentDirectory(), "images", "Wide.png");
			try {
				ImageManager.Instance.ImportImage(source);
				Assert.Contains("Wide.png", ImageManager.Instance.GetImages());
				using (Image image = Image.FromFile(saved))
					Assert.Equal(new Size(300, 200), image.Size);
				// Fitting 600 by 400 into 100 by 100 keeps the ratio: 400 × 100 / 600 = 66.7, cut
				// to 66.
				Assert.Equal(new Size(100, 66), ImageManager.Instance.LoadImage("Wide.png", 100, 100).Size);
			} finally {
				File.Delete(saved);
			}
		}

		[Fact]
		public void FavoriteImagesComeFirstInTheirOrder()
		{
			try {
				ApplicationConfiguration.Instance.FavoriteImages = new[] { "Turkey-1.png", "Bells.png" };
				string[] images = ImageManager.Instance.GetImages();
				Assert.Equal(new[] { "Turkey-1.png", "Bells.png" }, new[] { images[0], images[1] });
				// Past the favourites, the rest are in case-insensitive name order.
				Assert.True(string.Compare(images[2], images[3], StringComparison.OrdinalIgnoreCase) < 0);
			} finally {
				ApplicationConfiguration.Instance.FavoriteImages = new string[0];
			}
			Assert.NotEqual("Turkey-1.png", ImageManager.Instance.GetImages()[0]);
		}

		[Fact]
		public void BaseNameSplitsAtEitherSeparator()
		{
			Assert.Equal("a.png", FileUtility.BaseName("/home/me/pictures/a.png"));
			Assert.Equal("b.png", FileUtility.BaseName(@"C:\pictures\b.png"));
			Assert.Equal("c.png", FileUtility.BaseName("c.png"));
		}

		private class FrameListener : IAnimationListener
		{
			public int frames;
			public bool leavesOnItsFirstFrame;

			public void FrameChanged(string file)
			{
				Interlocked.Increment(ref frames);
				// Unregistering from inside its own callback must stop further calls: the test
				// expects exactly one frame for this listener.
				if (leavesOnItsFirstFrame)
					ImageAnimatorProxy.Instance.Unregister(this);
			}
		}

		[Fact]
		public void AnimatedImageMovesOnAndTellsItsListeners()
		{
			Bitmap spin = (Bitmap) ImageManager.Instance.LoadImage("Spin.gif");
			FrameListener leaving = new FrameListener();
			leaving.leavesOnItsFirstFrame = true;
			ImageAnimatorProxy.Instance.Register(leaving);
			FrameListener listener = new FrameListener();
			ImageAnimatorProxy.Instance.Register(listener);
			Color first = spin.GetPixel(1, 1);
			Color later = first;
			// Polls for up to 50 × 100 ms, until a frame is reported and the pixel has changed.
			for (int i = 0; i < 50 && (listener.frames == 0 || later == first); i++) {
				Thread.Sleep(100);
				lock (spin)
					later = spin.GetPixel(1, 1);
			}
			ImageAnimatorProxy.Instance.Unregister(listener);
			Assert.Equal(1, leaving.frames);
			Assert.True(listener.frames > 0);
			Assert.NotEqual(first, later);
		}

		[Fact]
		public void HelpTopicIsOpenedOnTheWebSite()
		{
			string folder = Fixture.NewFolder();
			string opened = Path.Combine(folder, "opened.txt");
			// A script named xdg-open, put first on PATH, records the URL it is given instead of
			// opening it.
			File.WriteAllText(Path.Combine(folder, "xdg-open"), "#!/bin/sh\necho \"$1\" > \"" + opened + "\"\n");
			Process.Start("chmod", "+x " + Path.Combine(folder, "xdg-open")).WaitForExit();
			string path = Environment.GetEnvironmentVariable("PATH");
			Environment.SetEnvironmentVariable("PATH", folder + ":" + path);
			try {
				HelpUtility.ShowHelpTopic(null, "RecurringActivities.htm");
				// The opener runs in its own process, so its output file is awaited for up to 5
				// seconds.
				for (int i = 0; i < 50 && !File.Exists(opened); i++)
					Thread.Sleep(100);
			} finally {
				Environment.SetEnvironmentVariable("PATH", path);
			}
			Assert.Equal(ApplicationConfiguration.Instance.HelpUrlPrefix + "RecurringActivities.htm", File.ReadAllText(opened).Trim());
		}
	}
}
