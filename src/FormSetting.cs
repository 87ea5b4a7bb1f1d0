using System;
using System.Windows.Forms;

namespace midibind
{
	/// <summary>
	/// The program's one window: creates the MIDI hub, the script files, the script invoker, the key
	/// converter and the key sender once, and joins their events.
	/// </summary>
	partial class FormSetting : Form
	{
		MidiHub midiHub = new MidiHub();
		ScriptFileManager scriptFileManager = new ScriptFileManager();
		ScriptInvoker scriptInvoker = new ScriptInvoker();
		string loadedScript;

		public FormSetting()
		{
			InitializeComponent();

			scriptInvoker.ScriptError += addLog;
			scriptInvoker.SetKeySender( new KeySender( new VirtualkeyConverter( addLog ) ) );

			// Both arrive on other threads; the Lua state and the controls are used on this one only.
			midiHub.Received += ( name , value ) => BeginInvoke( (Action)( () => scriptInvoker.Call( name , value ) ) );
			scriptFileManager.ScriptFileChanged += path => BeginInvoke( (Action)( () => scriptFileChanged( path ) ) );

			comboBoxDevice.Items.AddRange( midiHub.GetInputs().ToArray() );
			updateScriptList();
		}

		void addLog( string message )
		{
			textBoxLog.AppendText( message + Environment.NewLine );
		}

		/// <summary>
		/// The list is refreshed keeping the choice; a change to the loaded script loads it again. A
		/// null path means the list alone was refreshed.
		/// </summary>
		void scriptFileChanged( string path )
		{
			updateScriptList();

			if ( path != null && path == loadedScript && scriptFileManager.IsExist( path ) )
			{
				scriptInvoker.LoadFile( scriptFileManager.Path + path );
			}
		}

		void updateScriptList()
		{
			comboBoxScript.Items.Clear();
			comboBoxScript.Items.AddRange( scriptFileManager.Files.ToArray() );
			comboBoxScript.SelectedItem = loadedScript;
		}

		void comboBoxDevice_SelectedIndexChanged( object sender , EventArgs e )
		{
			midiHub.Open( ( (MidiInput)comboBoxDevice.SelectedItem ).Id );
		}

		/// <summary>
		/// Refreshing the list selects the loaded script again, which loads nothing.
		/// </summary>
		void comboBoxScript_SelectedIndexChanged( object sender , EventArgs e )
		{
			var script = comboBoxScript.SelectedItem as string;
			if ( script == null || script == loadedScript )
			{
				return;
			}

			loadedScript = script;
			scriptInvoker.LoadFile( scriptFileManager.Path + script );
		}

		void buttonUpdate_Click( object sender , EventArgs e )
		{
			scriptFileManager.Update();
		}

		void FormSetting_FormClosed( object sender , FormClosedEventArgs e )
		{
			midiHub.Close();
		}
	}
}
