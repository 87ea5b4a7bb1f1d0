// Stands in for the MIDI input device library. Each file in the folder that the environment
// variable MIDI_DEVICES names is one input device, in name order; each line read from it is one
// MIDI message in hex bytes, such as "90 3C 40". A named pipe is a live device, a plain file plays
// once.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;

namespace Midi
{
	public class DeviceException : Exception
	{
		public DeviceException( string message ) : base( message )
		{
		}
	}

	public class InputDevice
	{
		string path;
		FileStream stream;
		volatile bool receiving;

		public event Action< NoteOnMessage > NoteOn;
		public event Action< NoteOffMessage > NoteOff;
		public event Action< ControlChangeMessage > ControlChange;
		public event Action< ProgramChangeMessage > ProgramChange;
		public event Action< PitchBendMessage > PitchBend;

		InputDevice( string path )
		{
			this.path = path;
		}

		/// <summary>
		/// No MIDI_DEVICES variable, or no such folder, means no devices.
		/// </summary>
		public static List< InputDevice > InstalledDevices
		{
			get
			{
				var folder = Environment.GetEnvironmentVariable( "MIDI_DEVICES" );
				if ( folder == null || Directory.Exists( folder ) == false )
				{
					return new List< InputDevice >();
				}

				return Directory.GetFiles( folder ).OrderBy( f => f , StringComparer.Ordinal ).Select( f => new InputDevice( f ) ).ToList();
			}
		}

		public string Name
		{
			get { return Path.GetFileName( path ); }
		}

		public void Open()
		{
			// Opened for reading and writing, so a named pipe gives no end of file between writers.
			stream = new FileStream( path , FileMode.Open , FileAccess.ReadWrite , FileShare.ReadWrite );
		}

		public void Close()
		{
			if ( stream == null )
			{
				throw new DeviceException( Name + " is not open" );
			}

			stream = null;
		}

		public void StartReceiving( object clock )
		{
			var reader = new StreamReader( stream );
			receiving = true;
			new Thread( () => receive( reader ) ) { IsBackground = true }.Start();
		}

		public void StopReceiving()
		{
			receiving = false;
		}

		public void RemoveAllEventHandlers()
		{
			NoteOn = null;
			NoteOff = null;
			ControlChange = null;
			ProgramChange = null;
			PitchBend = null;
		}

		/// <summary>
		/// Runs on the device's own thread until the end of the file or until a line arrives after
		/// StopReceiving.
		/// </summary>
		void receive( StreamReader reader )
		{
			using ( reader )
			{
				string line;
				while ( ( line = reader.ReadLine() ) != null && receiving )
				{
					var b = parse( line );
					if ( b == null )
					{
						continue;
					}

					// The status byte's high nibble picks the message.
					switch ( b[ 0 ] >> 4 )
					{
						case 0x8:
							NoteOff?.Invoke( new NoteOffMessage( b[ 1 ] ) );
							break;
						case 0x9:
							NoteOn?.Invoke( new NoteOnMessage( b[ 1 ] , b[ 2 ] ) );
							break;
						case 0xB:
							ControlChange?.Invoke( new ControlChangeMessage( b[ 1 ] , b[ 2 ] ) );
							break;
						case 0xC:
							ProgramChange?.Invoke( new ProgramChangeMessage( b[ 1 ] ) );
							break;
						case 0xE:
							PitchBend?.Invoke( new PitchBendMessage( b[ 1 ] + 128 * b[ 2 ] ) );
							break;
					}
				}
			}
		}

		/// <summary>
		/// Two or three hex bytes give the status and data bytes, a missing one 0; anything else gives null.
		/// </summary>
		static int[] parse( string line )
		{
			var words = line.Split( (char[])null , StringSplitOptions.RemoveEmptyEntries );
			var bytes = new int[ 3 ];
			if ( words.Length < 2 || words.Length > 3 )
			{
				return null;
			}

			for ( int i = 0 ; i < words.Length ; i++ )
			{
				if ( byte.TryParse( words[ i ] , NumberStyles.HexNumber , null , out var b ) == false )
				{
					return null;
				}

				bytes[ i ] = b;
			}

			return bytes;
		}
	}
}
