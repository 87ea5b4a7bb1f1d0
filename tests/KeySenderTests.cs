using System.IO;
using Xunit;

namespace midibind.Tests
{
	public class KeySenderTests
	{
		static string[] Run( string handler )
		{
			var invoker = new ScriptInvoker();
			invoker.ScriptError += message => Assert.Fail( message );
			invoker.SetKeySender( new KeySender( new VirtualkeyConverter( message => Assert.Fail( message ) ) ) );
			var script = Path.GetTempFileName();
			File.WriteAllText( script , "return { dn060 = function( v ) " + handler + " end }" );
			invoker.LoadFile( script );
			return Helpers.Sent( () => invoker.Call( "dn060" , 1.0 ) );
		}

		[Fact]
		public void ScriptSendsKeysAndWheel()
		{
			// ^ holds CTRL around z only, which is sent by code 0x5a since it has a modifier;
			// {ENTER} gives 0xd; a plain a goes as its character 0x61; -120 turns the wheel one
			// notch.
			Assert.Equal( new[]
			{
				"key vk=0x11 scan=0x0 flags=0x0",
				"key vk=0x5a scan=0x0 flags=0x0",
				"key vk=0x5a scan=0x0 flags=0x2",
				"key vk=0x11 scan=0x0 flags=0x2",
				"key vk=0xd scan=0x0 flags=0x0",
				"key vk=0xd scan=0x0 flags=0x2",
				"key vk=0x0 scan=0x61 flags=0x4",
				"key vk=0x0 scan=0x61 flags=0x6",
				"mouse flags=0x800 data=-120",
			} , Run( "sendkey( \"^z{ENTER}a\" ) wheel( -120 )" ) );
		}

		[Fact]
		public void UnknownKeyNameSendsNothingForItself()
		{
			// Code 0 for NOSUCHKEY drops that key and the SHIFT meant for it, so tab and a go
			// unshifted; {tab} is found despite its case.
			Assert.Equal( new[]
			{
				"key vk=0x9 scan=0x0 flags=0x0",
				"key vk=0x9 scan=0x0 flags=0x2",
				"key vk=0x0 scan=0x61 flags=0x4",
				"key vk=0x0 scan=0x61 flags=0x6",
			} , Run( "sendkey( \"+{NOSUCHKEY}{tab}a\" )" ) );
		}
	}
}
