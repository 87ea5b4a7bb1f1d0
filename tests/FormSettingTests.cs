using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace midibind.Tests
{
	public class FormSettingTests
	{
		static bool Until( Func< bool > condition )
		{
			// Pumps the message loop while polling, since device notes and file-change notices
			// reach the form through BeginInvoke.
			return Helpers.Until( () =>
			{
				Application.DoEvents();
				return condition();
			} );
		}

		[Fact]
		public void WindowRunsChosenScriptOnDeviceNotes()
		{
			var pipe = Helpers.Devices( (string)null )[ 0 ];
			var scripts = ApplicationPath.ScriptPath();
			var vk = ApplicationPath.SettingPath() + "vk.xml";
			Directory.CreateDirectory( scripts );
			Directory.CreateDirectory( ApplicationPath.SettingPath() );
			Directory.GetFiles( scripts ).ToList().ForEach( File.Delete );
			File.WriteAllText( scripts + "form.lua" , "return { dn060 = function() sendkey( \"a\" ) end }" );
			// An unparsable vk.xml makes the converter report an error while the form is built, so
			// it is the log's first line.
			File.WriteAllText( vk , "<other />" );
			Func< string[] > play = () => Helpers.Sent( () =>
			{
				File.WriteAllText( pipe , "90 3C 40\n" );
				Until( () => new FileInfo( Environment.GetEnvironmentVariable( "USER32_LOG" ) ).Length > 0 );
			} );

			try
			{
				var form = new FormSetting();
				form.Show();
				var device = (ComboBox)form.Controls[ "comboBoxDevice" ];
				var script = (ComboBox)form.Controls[ "comboBoxScript" ];
				var log = form.Controls[ "textBoxLog" ];
				Assert.Equal( "バーチャルキー設定を解析できません" + Environment.NewLine , log.Text );
				Assert.Equal( new object[] { "a" } , device.Items.Cast< object >().Select( d => d.ToString() ) );
				Assert.Equal( new object[] { "form.lua" } , script.Items.Cast< object >() );

				script.SelectedItem = "form.lua";
				device.SelectedIndex = 0;
				Assert.Equal( "key vk=0x0 scan=0x61 flags=0x4" , play()[ 0 ] );

				File.WriteAllText( scripts + "form.lua" , "return { dn060 = function() sendkey( \"b\" ) end }" );
				// The change notice arrives later, so each try plays the note again until the
				// reloaded handler types b, 0x62.
				Assert.True( Until( () => play()[ 0 ] == "key vk=0x0 scan=0x62 flags=0x4" ) );

				File.WriteAllText( scripts + "bad.lua" , "return {" );
				Assert.True( Until( () => script.Items.Contains( "bad.lua" ) ) );
				Assert.Equal( "form.lua" , script.SelectedItem );
				script.SelectedItem = "bad.lua";
				Assert.Contains( "current" , log.Text.Split( '\n' )[ 1 ] );

				form.Close();
				Assert.Empty( Helpers.Sent( () =>
				{
					File.WriteAllText( pipe , "90 3C 40\n" );
					// Waits the full five seconds with the loop pumping, so a late note would have
					// time to be sent.
					Until( () => false );
				} ) );
			}
			finally
			{
				File.Delete( vk );
			}
		}
	}
}
