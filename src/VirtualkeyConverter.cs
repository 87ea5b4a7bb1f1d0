/*
 * Maps key names to numeric key codes read from vk.xml in the settings directory. The constructor
 * loads the file if it exists; otherwise it writes a default map there and uses that. Both paths
 * fill the same dictionary through constructDictionary. The two serializable classes fix the
 * file's shape. GetKeycode upper-cases its query and returns 0 for any name not found. Load errors
 * go to the handler given to the constructor.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace midibind
{
	[XmlRoot("vksetting")]
	public  class VirtualkeySetting
	{
		/// <summary>
		/// Serialized as a keymaps element holding one keymap element per entry, each with code and
		/// alias children; codes are written in decimal, so 0x0D appears as 13.
		/// </summary>
		[XmlArray("keymaps"), XmlArrayItem("keymap")]
		public List<VirtualkeyMap> keymaps { get; set; }
	}

	public class VirtualkeyMap
	{
		[XmlElement("code")]
		public short code;

		/// <summary>
		/// An entry without an alias element keeps the empty string.
		/// </summary>
		[XmlElement("alias")]
		public string alias = string.Empty;
	}

	class VirtualkeyConverter
	{
		public event ScriptError ScriptError;
		/// <summary>
		/// Keys are stored exactly as written in vk.xml while lookups are upper-cased, so an alias
		/// containing lower-case letters can never be matched.
		/// </summary>
		Dictionary<string, short> keymap = new Dictionary< string , short >();
		string path;
		string filename;

		public VirtualkeyConverter( ScriptError scriptError )
		{
			// The handler is joined before loading, so an error in vk.xml reaches it.
			ScriptError += scriptError;
			path = ApplicationPath.SettingPath();
			// Joined by plain concatenation, so the setting path is taken to end with a separator.
			filename = path + "vk.xml";

			// An existing file is never overwritten; the default is written only when it is
			// absent.
			if ( File.Exists( filename ) )
			{
				loadKeymap();
				return;
			}

			createDefaultKeymap();
		}

		void createDefaultKeymap()
		{
			// Several aliases share one code: BACKSPACE, BKSP and BK all map to 0x08. SHIFT,
			// CONTROL and ALT use the same codes as WinAPI's VK_SHIFT, VK_CONTROL and VK_MENU.
			var setting = new VirtualkeySetting()
			{
				keymaps = new List<VirtualkeyMap>()
				{
					new VirtualkeyMap() { alias = "BACKSPACE" , code = 0x08 },
					new VirtualkeyMap() { alias = "BKSP" , code = 0x08 },
					new VirtualkeyMap() { alias = "BK" , code = 0x08 },
					new VirtualkeyMap() { alias = "TAB" , code = 0x09 },
					new VirtualkeyMap() { alias = "ENTER" , code = 0x0D },
					new VirtualkeyMap() { alias = "RETURN" , code = 0x0D },

					new VirtualkeyMap() { alias = "SHIFT" , code = 0x10 },
					new VirtualkeyMap() { alias = "CONTROL" , code = 0x11 },
					new VirtualkeyMap() { alias = "CTRL" , code = 0x11 },
					new VirtualkeyMap() { alias = "ALT" , code = 0x12 },
					new VirtualkeyMap() { alias = "PAUSE" , code = 0x13 },
					new VirtualkeyMap() { alias = "CAPSLOCK" , code = 0x14 },
					new VirtualkeyMap() { alias = "KANA" , code = 0x15 },
					new VirtualkeyMap() { alias = "HANGUL" , code = 0x15 },
					new VirtualkeyMap() { alias = "JUNJA" , code = 0x17 },
					new VirtualkeyMap() { alias = "FINAL" , code = 0x18 },
					new VirtualkeyMap() { alias = "HANJA" , code = 0x19 },
					new VirtualkeyMap() { alias = "KANJI" , code = 0x19 },
					new VirtualkeyMap() { alias = "ESCAPE" , code = 0x1B },
					new VirtualkeyMap() { alias = "ESC" , code = 0x1B },
					new VirtualkeyMap() { alias = "CONVERT" , code = 0x1C },
					new VirtualkeyMap() { alias = "NONCONVERT" , code = 0x1D },
					new VirtualkeyMap() { alias = "SPACE" , code = 0x20 },
					new VirtualkeyMap() { alias = "PAGEUP" , code = 0x21 },
					new VirtualkeyMap() { alias = "PGUP" , code = 0x21 },
					new VirtualkeyMap() { alias = "PAGEDOWN" , code = 0x22 },
					new VirtualkeyMap() { alias = "PGDN" , code = 0x22 },
					new VirtualkeyMap() { alias = "END" , code = 0x23 },
					new VirtualkeyMap() { alias = "HOME" , code = 0x24 },
					new VirtualkeyMap() { alias = "LEFT" , code = 0x25 },
					new VirtualkeyMap() { alias = "UP" , code = 0x26 },
					new VirtualkeyMap() { alias = "RIGHT" , code = 0x27 },
					new VirtualkeyMap() { alias = "DOWN" , code = 0x28 },
					new VirtualkeyMap() { alias = "PRINTSCREEN" , code = 0x2C },
					new VirtualkeyMap() { alias = "PRTSC" , code = 0x2C },
					new VirtualkeyMap() { alias = "INSERT" , code = 0x2D },
					new VirtualkeyMap() { alias = "INS" , code = 0x2D },
					new VirtualkeyMap() { alias = "DELETE" , code = 0x2E },
					new VirtualkeyMap() { alias = "DEL" , code = 0x2E },
					new VirtualkeyMap() { alias = "LWINDOWS" , code = 0x5B },
					new VirtualkeyMap() { alias = "LWIN" , code = 0x5B },
					new VirtualkeyMap() { alias = "RWINDOWS" , code = 0x5C },
					new VirtualkeyMap() { alias = "RWIN" , code = 0x5C },
					new VirtualkeyMap() { alias = "APPS" , code = 0x5D },

					new VirtualkeyMap() { alias = "F1" , code = 0x70 },
					new VirtualkeyMap() { alias = "F2" , code = 0x71 },
					new VirtualkeyMap() { alias = "F3" , code = 0x72 },
					new VirtualkeyMap() { alias = "F4" , code = 0x73 },
					new VirtualkeyMap() { alias = "F5" , code = 0x74 },
					new VirtualkeyMap() { alias = "F6" , code = 0x75 },
					new VirtualkeyMap() { alias = "F7" , code = 0x76 },
					new VirtualkeyMap() { alias = "F8" , code = 0x77 },
					new VirtualkeyMap() { alias = "F9" , code = 0x78 },
					new VirtualkeyMap() { alias = "F10" , code = 0x79 },
					new VirtualkeyMap() { alias = "F11" , code = 0x7A },
					new VirtualkeyMap() { alias = "F12" , code = 0x7B },
					new VirtualkeyMap() { alias = "F13" , code = 0x7C },
					new VirtualkeyMap() { alias = "F14" , code = 0x7D },
					new VirtualkeyMap() { alias = "F15" , code = 0x7E },
					new VirtualkeyMap() { alias = "F16" , code = 0x7F },
					new VirtualkeyMap() { alias = "F17" , code = 0x80 },
					new VirtualkeyMap() { alias = "F18" , code = 0x81 },
					new VirtualkeyMap() { alias = "F19" , code = 0x82 },
					new VirtualkeyMap() { alias = "F20" , code = 0x83 },
					new VirtualkeyMap() { alias = "F21" , code = 0x84 },
					new VirtualkeyMap() { alias = "F22" , code = 0x85 },
					new VirtualkeyMap() { alias = "F23" , code = 0x86 },
					new VirtualkeyMap() { alias = "F24" , code = 0x87 },

					new VirtualkeyMap() { alias = "LSHIFT" , code = 0xA0 },
					new VirtualkeyMap() { alias = "RSHIFT" , code = 0xA1 },
					new VirtualkeyMap() { alias = "LCONTROL" , code = 0xA2 },
					new VirtualkeyMap() { alias = "LCTRL" , code = 0xA2 },
					new VirtualkeyMap() { alias = "RCONTROL" , code = 0xA3 },
					new VirtualkeyMap() { alias = "RCTRL" , code = 0xA3 },
					new VirtualkeyMap() { alias = "LALT" , code = 0xA4 },
					new VirtualkeyMap() { alias = "RALT" , code = 0xA5 },
				}
			};

			if ( Directory.Exists( path ) == false )
			{
				Directory.CreateDirectory( path );				
			}
			// The file is written before the dictionary is built, and the dictionary comes from
			// the in-memory setting rather than from reading the file back.
			using ( var sw = new StreamWriter( filename ) )
			{
				var se = new XmlSerializer( typeof( VirtualkeySetting ) );
				se.Serialize( sw , setting );
			}

			constructDictionary( setting );
		}

		void loadKeymap()
		{
			using ( var fs = new FileStream( filename , FileMode.Open , FileAccess.Read ) )
			{
				var reader = new XmlTextReader( fs );
				// With no resolver, external entities and documents named in the file are not
				// fetched.
				reader.XmlResolver = null;
				var se = new XmlSerializer( typeof( VirtualkeySetting ) );
				VirtualkeySetting setting;
				// An unreadable file, whether of another root, not well-formed or of the wrong shape,
				// leaves the dictionary empty, so every lookup returns 0.
				try
				{
					// CanDeserialize checks only that the root element is vksetting; a mismatch is
					// reported without attempting to read further.
					if ( se.CanDeserialize( reader ) == false )
					{
						ScriptError( "バーチャルキー設定を解析できません" );
						return;
					}
					setting = se.Deserialize( reader ) as VirtualkeySetting;
				}
				catch ( Exception e ) when ( e is XmlException || e is InvalidOperationException )
				{
					ScriptError( "バーチャルキー設定を解析できません" );
					return;
				}
				constructDictionary( setting );
			}
		}

		void constructDictionary( VirtualkeySetting setting )
		{
			// Clearing first means a map built twice holds only the latest entries.
			keymap.Clear();
			foreach ( var vkm in setting.keymaps )
			{
				// Add throws on a repeated alias. That ArgumentException is not among those
				// loadKeymap catches, so duplicates in vk.xml make the constructor throw.
				keymap.Add( vkm.alias , vkm.code );
			}
		}

		/// <summary>
		/// "esc" becomes "ESC" and returns 0x1B, which is 27; "foo" returns 0, a value no default
		/// entry uses.
		/// </summary>
		public short GetKeycode( string escape )
		{
			var key = escape.ToUpper();

			if ( keymap.ContainsKey( key ) == false )
			{
				return 0;
			}

			return keymap[ key ];
		}

	}
}
