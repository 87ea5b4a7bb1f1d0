namespace midibind
{
	/// <summary>
	/// One MIDI input device as MidiHub.GetInputs lists it; id is what MidiHub.Open takes.
	/// </summary>
	class MidiInput
	{
		public MidiInput( int id , string name )
		{
			Id = id;
			Name = name;
		}

		public int Id { get; }
		public string Name { get; }

		/// <summary>
		/// A list shows the device by its name.
		/// </summary>
		public override string ToString()
		{
			return Name;
		}
	}
}
