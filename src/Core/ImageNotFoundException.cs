using System;

namespace Activity_Scheduler.Core
{
	/// <summary>
	/// Thrown when an image of the library can't be found or made into a thumbnail.
	/// </summary>
	public class ImageNotFoundException : Exception
	{
		public ImageNotFoundException(string message) : base(message)
		{
		}

		public ImageNotFoundException(string message, Exception innerException) : base(message, innerException)
		{
		}
	}
}
