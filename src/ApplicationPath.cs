using System;
using System.IO;

namespace midibind
{
	/// <summary>
	/// Folders beside the program's .exe, the application domain's base folder; each ends in a
	/// directory separator, since callers append file names to them.
	/// </summary>
	static class ApplicationPath
	{
		public static string ScriptPath()
		{
			return Path.Combine( AppDomain.CurrentDomain.BaseDirectory , "script" ) + Path.DirectorySeparatorChar;
		}

		public static string SettingPath()
		{
			return Path.Combine( AppDomain.CurrentDomain.BaseDirectory , "setting" ) + Path.DirectorySeparatorChar;
		}
	}
}
