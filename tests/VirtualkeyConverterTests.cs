/*
 * Checks that a first converter writes a default vk.xml that later converters read along with any
 * additions, and that an unparsable file is reported.
 */
using System.Collections.Generic;
using System.IO;
using Xunit;

namespace midibind.Tests
{
	public class VirtualkeyConverterTests
	{
		[Fact]
		public void FirstStartWritesDefaultsThatLaterStartsRead()
		{
			var file = ApplicationPath.SettingPath() + "vk.xml";
			var errors = new List< string >();
			File.Delete( file );
			try
			{
				Assert.Equal( 0x0D , new VirtualkeyConverter( errors.Add ).GetKeycode( "enter" ) );
				// Adds the alias MYKEY for code 65 beside the defaults; the lookup below spells it
				// MyKey, so names match regardless of case.
				File.WriteAllText( file , File.ReadAllText( file ).Replace( "</keymaps>" , "<keymap><code>65</code><alias>MYKEY</alias></keymap></keymaps>" ) );
				var converter = new VirtualkeyConverter( errors.Add );
				Assert.Equal( 65 , converter.GetKeycode( "MyKey" ) );
				Assert.Equal( 0x0D , converter.GetKeycode( "ENTER" ) );
				Assert.Empty( errors );
			}
			finally
			{
				File.Delete( file );
			}
		}

		[Fact]
		public void UnreadableFileIsReportedAndMapsNoKey()
		{
			var file = ApplicationPath.SettingPath() + "vk.xml";
			Directory.CreateDirectory( ApplicationPath.SettingPath() );
			try
			{
				foreach ( var text in new[] { "" , "<vksetting><keymaps><keymap><code>x</code><alias>ENTER</alias></keymap></keymaps></vksetting>" } )
				{
					var errors = new List< string >();
					File.WriteAllText( file , text );
					// Both the empty file and the non-numeric code are reported once and leave
					// every name mapping to 0, ENTER included.
					Assert.Equal( 0 , new VirtualkeyConverter( errors.Add ).GetKeycode( "ENTER" ) );
					Assert.Equal( new[] { "バーチャルキー設定を解析できません" } , errors );
				}
			}
			finally
			{
				File.Delete( file );
			}
		}
	}
}
