/*
 * Wraps one MIDI input device at a time: GetInputs lists installed inputs by index, and
 * Open(index) closes any previous device, subscribes to five message kinds and starts receiving.
 * Each handler turns its message into a short name and an optional value, raised through Received.
 * Notes and controllers are scaled to 0–1, while note-offs and program changes carry null.
 */
using System;
using System.Collections.Generic;
using Midi;

namespace midibind
{
	public delegate void ReceivedMessage( string name , double? value );

	class MidiHub
	{
		InputDevice input;
		public event ReceivedMessage Received;


		public MidiHub ()
		{

		}

		public List< MidiInput > GetInputs()
		{
			var inputs = InputDevice.InstalledDevices;
			var l = new List< MidiInput >();
			for ( int i = 0 ; i < inputs.Count ; i++ )
			{
				l.Add( new MidiInput( i , inputs[ i ].Name ) );
			}

			return l;
		}

		public void Open( int id )
		{
			Close();

			input = InputDevice.InstalledDevices[ id ];
			input.Open();
			input.NoteOn += input_NoteOn;
			input.NoteOff += input_NoteOff;
			input.ControlChange += input_ControlChange;
			input.ProgramChange += input_ProgramChange;
			input.PitchBend += input_PitchBend;
			input.StartReceiving( null );
			Console.WriteLine( input.Name );
		}

		public void Close()
		{
			if ( input == null )
			{
				return;
			}

			// Any DeviceException during teardown is ignored and input is cleared anyway, so a
			// later Open starts from no device.
			try
			{
				input.RemoveAllEventHandlers();
				input.StopReceiving();
				input.Close();				
			}
			catch ( DeviceException )
			{
				
			}

			input = null;
		}

		void input_NoteOn( NoteOnMessage msg )
		{
			// Pitch 60 at velocity 127 gives "dn060" and 1.0; velocity 64 gives about 0.504.
			var name = string.Format( "dn{0:000}" , (byte)msg.Pitch );
			double value = (double)msg.Velocity / 127;
			Received( name , value );
		}

		void input_NoteOff( NoteOffMessage msg )
		{
			var name = string.Format( "up{0:000}" , (byte)msg.Pitch );
			Received( name , null );
		}

		void input_ControlChange( ControlChangeMessage msg )
		{
			var name = string.Format( "cc{0:000}" , (byte)msg.Control );
			double value = (double)msg.Value / 127;
			Received( name , value );
		}

		void input_ProgramChange( ProgramChangeMessage msg )
		{
			var name = string.Format( "pc{0:000}" , (byte)msg.Instrument );
			Received( name , null );
		}

		void input_PitchBend( PitchBendMessage msg )
		{
			var name = "pbend";
			// The 14-bit value 0–16383 is centred on 8192: 8192 gives 0, 16383 gives 1.0 and 0
			// gives about -1.0001.
			double value = (double)(msg.Value - 8192) / 8191;
			Received( name , value );
		}
	}
}
