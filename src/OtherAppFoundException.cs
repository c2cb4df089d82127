/*
 * Declares an internal exception type with only a parameterless constructor.
 */
namespace Activity_Scheduler
{
	using System;

	internal class OtherAppFoundException : Exception
	{

		#region Constructors

		public OtherAppFoundException() {
		}

		#endregion // Constructors
	}
}
