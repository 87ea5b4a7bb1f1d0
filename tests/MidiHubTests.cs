using System.Collections.Generic;
using System.IO;
using System.Threading;
using Xunit;

namespace midibind.Tests
{
	public class MidiHubTests
	{
		List< string > received = new List< string >();
		MidiHub hub = new MidiHub();

		public MidiHubTests()
		{
			// Received fires on the device's own thread, hence the lock.
			hub.Received += ( name , value ) =>
			{
				lock ( received )
				{
					received.Add( name + " " + ( value.HasValue ? value.Value.ToString( "0.000" ) : "null" ) );
				}
			};
		}

		[Fact]
		public void DeviceMessagesReachReceivedInOrder()
		{
			Helpers.Devices( "90 3C 40\n80 3C 00\nnot a message\nB0 07 7F\nC0 05\nE0 00 40\n" );
			var inputs = hub.GetInputs();
			Assert.Equal( "a" , inputs[ 0 ].ToString() );
			hub.Open( inputs[ 0 ].Id );
			Assert.True( Helpers.Until( () => received.Count >= 5 ) );
			hub.Close();
			// 0x3C is note 60 and velocity 0x40 gives 0.504, about 64/127; the unparsable line is
			// skipped; E0 00 40 is 0 + 128 × 64 = 8192, the centre, giving 0.000.
			Assert.Equal( new[] { "dn060 0.504" , "up060 null" , "cc007 1.000" , "pc005 null" , "pbend 0.000" } , received );
		}

		[Fact]
		public void OpeningSecondDeviceClosesFirst()
		{
			var devices = Helpers.Devices( null , "90 3E 40\n" );
			hub.Open( 0 );
			hub.Open( 1 );
			File.WriteAllText( devices[ 0 ] , "90 3C 40\n" );
			Assert.True( Helpers.Until( () => received.Count >= 1 ) );
			// The pause gives a note from the first device time to arrive if it were still open.
			Thread.Sleep( 200 );
			hub.Close();
			Assert.Equal( new[] { "dn062 0.504" } , received );
		}
	}
}
