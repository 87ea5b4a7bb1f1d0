// Stands in for the MIDI input device library: the messages that an InputDevice hands its events.
namespace Midi
{
	public class NoteOnMessage
	{
		public NoteOnMessage( int pitch , int velocity )
		{
			Pitch = pitch;
			Velocity = velocity;
		}

		public int Pitch { get; }
		public int Velocity { get; }
	}

	public class NoteOffMessage
	{
		public NoteOffMessage( int pitch )
		{
			Pitch = pitch;
		}

		public int Pitch { get; }
	}

	public class ControlChangeMessage
	{
		public ControlChangeMessage( int control , int value )
		{
			Control = control;
			Value = value;
		}

		public int Control { get; }
		public int Value { get; }
	}

	public class ProgramChangeMessage
	{
		public ProgramChangeMessage( int instrument )
		{
			Instrument = instrument;
		}

		public int Instrument { get; }
	}

	public class PitchBendMessage
	{
		/// <summary>
		/// value is 0..16383, centred on 8192.
		/// </summary>
		public PitchBendMessage( int value )
		{
			Value = value;
		}

		public int Value { get; }
	}
}
