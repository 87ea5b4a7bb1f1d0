/*
 * Loads scripts from temporary files through ScriptInvoker and checks the keys a handler sends and
 * the errors reported.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;

namespace midibind.Tests
{
	public class ScriptInvokerTests
	{
		List< string > errors = new List< string >();
		ScriptInvoker invoker = new ScriptInvoker();

		public ScriptInvokerTests()
		{
			invoker.ScriptError += errors.Add;
			invoker.SetKeySender( new KeySender( new VirtualkeyConverter( errors.Add ) ) );
		}

		string Save( string script , Encoding encoding )
		{
			var file = Path.GetTempFileName();
			// The preamble is the byte-order mark, which is empty for code page 932, so that file
			// has no mark and is told apart by failing UTF-8 decoding.
			File.WriteAllBytes( file , encoding.GetPreamble().Concat( encoding.GetBytes( script ) ).ToArray() );
			return file;
		}

		[Theory]
		[InlineData( 932 )]
		[InlineData( 65001 )]
		[InlineData( 1200 )]
		public void ScriptIsReadInItsEncoding( int codePage )
		{
			invoker.LoadFile( Save( "return { dn060 = function() sendkey( \"日本\" ) end }" , Encoding.GetEncoding( codePage ) ) );
			// Each character goes as a Unicode key, code points 0x65e5 and 0x672c, whatever
			// encoding the file used.
			Assert.Equal( new[]
			{
				"key vk=0x0 scan=0x65e5 flags=0x4",
				"key vk=0x0 scan=0x65e5 flags=0x6",
				"key vk=0x0 scan=0x672c flags=0x4",
				"key vk=0x0 scan=0x672c flags=0x6",
			} , Helpers.Sent( () => invoker.Call( "dn060" , null ) ) );
			Assert.Empty( errors );
		}

		[Fact]
		public void FailedLoadLeavesNoHandler()
		{
			var good = Save( "return { dn060 = function() sendkey( \"a\" ) end }" , new UTF8Encoding( false ) );
			invoker.LoadFile( good );
			// A script that returns no table fails to load and drops the handler of the earlier
			// good load.
			invoker.LoadFile( Save( "sendkey( \"b\" )" , new UTF8Encoding( false ) ) );
			Assert.Equal( "スクリプトの末尾でテーブルを返す必要があります" , errors.Single() );
			Assert.Empty( Helpers.Sent( () => invoker.Call( "dn060" , null ) ) );

			invoker.LoadFile( good );
			// A missing file likewise reports an error and leaves no handler.
			invoker.LoadFile( good + ".missing" );
			Assert.Equal( "ファイル " + good + ".missing は存在しません" , errors.Last() );
			Assert.Empty( Helpers.Sent( () => invoker.Call( "dn060" , null ) ) );
		}
	}
}
