using System;
using System.Diagnostics;
using System.IO;
using System.Linq;

namespace midibind.Tests
{
	static class Helpers
	{
		/// <summary>
		/// What the user32 stand-in is handed while the action runs, one line a record.
		/// </summary>
		public static string[] Sent( Action action )
		{
			var log = Path.GetTempFileName();
			Environment.SetEnvironmentVariable( "USER32_LOG" , log );
			action();
			return File.ReadAllLines( log );
		}

		/// <summary>
		/// Points MIDI_DEVICES at a new folder of devices named a, b, ...: a plain file holding each
		/// text, or a named pipe for null.
		/// </summary>
		public static string[] Devices( params string[] contents )
		{
			var folder = Path.Combine( Path.GetTempPath() , Path.GetRandomFileName() );
			Directory.CreateDirectory( folder );
			Environment.SetEnvironmentVariable( "MIDI_DEVICES" , folder );
			return contents.Select( ( text , i ) =>
			{
				var device = Path.Combine( folder , ( (char)( 'a' + i ) ).ToString() );
				if ( text == null )
				{
					Process.Start( "mkfifo" , device ).WaitForExit();
				}
				else
				{
					File.WriteAllText( device , text );
				}
				return device;
			} ).ToArray();
		}

		/// <summary>
		/// Waits up to five seconds for the condition.
		/// </summary>
		public static bool Until( Func< bool > condition )
		{
			for ( int i = 0 ; i < 100 && condition() == false ; i++ )
			{
				System.Threading.Thread.Sleep( 50 );
			}
			return condition();
		}
	}
}
