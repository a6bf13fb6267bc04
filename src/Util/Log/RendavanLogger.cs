using Tvt.Util.Log;

namespace Rendavan.Util.Log
{
	/// <summary>
	/// The program's one logger. It writes through the shared Tvt.Util.Log logger, INFO and above.
	/// </summary>
	public class RendavanLogger
	{
		private static RendavanLogger instance = null;

		private Logger logger = new Logger(Level.INFO);

		public static RendavanLogger Instance
		{
			get
			{
				if (instance == null)
					instance = new RendavanLogger();
				return instance;
			}
		}

		public Logger Logger
		{
			get { return logger; }
		}

		public void Finest(string message)
		{
			logger.Log(Level.FINEST, message);
		}

		public void Fine(string message)
		{
			logger.Log(Level.FINE, message);
		}

		public void Info(string message)
		{
			logger.Log(Level.INFO, message);
		}

		public void Severe(string message)
		{
			logger.Log(Level.SEVERE, message);
		}
	}
}
