namespace Activity_Scheduler.UI
{
	/// <summary>
	/// Told by ImageAnimatorProxy when an animated image of the library shows its next frame.
	/// </summary>
	interface IAnimationListener
	{
		void FrameChanged(string file);
	}
}
