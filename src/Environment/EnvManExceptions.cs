using System;

namespace Rendavan.Environment
{
	/// <summary>
	/// The settings could not be loaded; the defaults are in place and the program should start again.
	/// </summary>
	public class EnvManRebootException : Exception
	{
		public EnvManRebootException(string message) : base(message)
		{
		}
	}

	/// <summary>
	/// The settings could not be loaded even after the defaults were put in place; the program should stop.
	/// </summary>
	public class EnvManShutDownException : Exception
	{
		public EnvManShutDownException(string message) : base(message)
		{
		}
	}
}
