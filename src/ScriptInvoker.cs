/*
 * Hosts one Lua state through NLua. A script file is decoded by its detected encoding, or UTF-8,
 * and run, and the table it returns becomes the set of handlers that Call looks up by name and
 * invokes with an optional number. Loading replaces the previous table, and failures are reported
 * through ScriptError instead of being thrown.
 */
using System;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using System.Reflection;
using NLua;
using NLua.Exceptions;

namespace midibind
{
	delegate void ScriptError( string message );
	delegate void ReceivedFunction( string function );
	delegate void ReceivedOutput( string message );

	class ScriptInvoker
	{
		public event ScriptError ScriptError;

		Lua lua;
		LuaTable table;

		public ScriptInvoker()
		{
			lua = new Lua();
			// Lua strings hold the UTF-8 that LoadString hands over, so they are read back as UTF-8.
			lua.State.Encoding = Encoding.UTF8;
		}

		public void SetKeySender( KeySender ks )
		{
			// The functions become globals of the Lua state, so a script that calls them while it
			// loads needs this to have run first.
			lua.RegisterFunction( "sendkey" , ks , typeof( KeySender ).GetMethod( "SendKey" ) );
			lua.RegisterFunction( "wheel" , ks , typeof( KeySender ).GetMethod( "Wheel" ) );
		}

		public void LoadFile( string filename )
		{
			if ( File.Exists( filename ) == false )
			{
				// As in LoadString, a failed load leaves no handlers active.
				DisposeTable();
				ScriptError( "ファイル " + filename + " は存在しません" );
				return;
			}

			try
			{
				using (FileStream fs = new FileStream(filename, FileMode.Open, FileAccess.Read))
				{
					byte[] b = new byte[fs.Length];
					fs.Read(b, 0, b.Length);
					Encoding encoding = EncodingDetector.GetCode(b);
					if (encoding == null)
					{
						encoding = Encoding.UTF8;
					}
					int bom_size = EncodingDetector.GetBOMSize(b);
					// Skipping the byte order mark keeps it from becoming a stray leading
					// character in the script text.
					string script = encoding.GetString(b.Skip(bom_size).ToArray());
					LoadString( script );
				}
			}
			catch (Exception e)
			{
				ScriptError( e.Message );
				return;
			}
		}

		void LoadString( string script , string chunkName = "current" )
		{
			DisposeTable();

			byte[] bscript = Encoding.UTF8.GetBytes(script);
			object[] result;

			try
			{
				result = lua.DoString( bscript , chunkName );
			}
			catch ( LuaScriptException e )
			{
				ScriptError( e.Message );
				return;
			}

			// A script that runs but returns nothing or a non-table value is reported and leaves
			// no handler table.
			if ( result == null || result.Length == 0 || !( ( result[ 0 ] ) is LuaTable ) )
			{
				ScriptError( "スクリプトの末尾でテーブルを返す必要があります" );
				return;
			}

			table = result[ 0 ] as LuaTable;
		}

		void DisposeTable()
		{
			if ( table != null )
			{
				table.Dispose();
			}

			table = null;			
		}

		public void Call( string name , double? value )
		{
			if ( table == null )
			{
				return;
			}

			object f = table[ name ];

			// A name with no entry in the table is ignored silently, so scripts handle only the
			// events they define.
			if ( f == null ) // 見つからなかった
			{
				return;
			}

			if ( ( f is LuaFunction ) == false )
			{
				ScriptError( name + " は関数ではありません" );
				return;
			}

			var lua_function = f as LuaFunction;

			try
			{
				// A null value calls the function with no arguments, as for events that carry
				// none.
				if ( value.HasValue == false )
				{
					lua_function.Call();
				}
				else
				{
					lua_function.Call( value );
				}
			}
			catch ( LuaScriptException e )
			{
				ScriptError( e.Message );
			}
		}

	}
}
