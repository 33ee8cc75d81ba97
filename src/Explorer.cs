using System.Configuration;

namespace CydeRel
{
	// The program's application settings; the settings themselves are kept in the registry.
	internal sealed class Explorer : ApplicationSettingsBase
	{
		private static Explorer defaultInstance = ((Explorer)(ApplicationSettingsBase.Synchronized(new Explorer())));

		public static Explorer Default
		{
			get
			{
				return defaultInstance;
			}
		}
	}
}
