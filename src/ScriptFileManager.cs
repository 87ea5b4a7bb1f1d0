/*
 * Keeps a list of the .lua files in the script directory, creating the directory if needed, and
 * watches it for file creations, deletions, renames and edits. Each of these raises
 * ScriptFileChanged with the path relative to that directory. The Files list is the same instance
 * throughout and is cleared and refilled in place, so holders of it see the current contents.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

namespace midibind
{
	delegate void ScriptFileChanged( string path );

	class ScriptFileManager
	{
		public event ScriptFileChanged ScriptFileChanged;

		string path;
		string filter;
		FileSystemWatcher watcher;

		List< string > files = new List< string >();

		public string Path
		{
			get { return path; }
		}

		public List<string> Files
		{
			get { return files; }
		}

		public ScriptFileManager()
		{
			path = ApplicationPath.ScriptPath();

			filter = "*.lua";

			if ( Directory.Exists( path ) == false )
			{
				Directory.CreateDirectory( path );
			}

			watcher = new FileSystemWatcher( path );
			watcher.BeginInit();
			watcher.Filter = filter;
			watcher.IncludeSubdirectories = true;
			watcher.Created += new FileSystemEventHandler(handleWatcherEvent);
			watcher.Deleted += new FileSystemEventHandler(handleWatcherEvent);
			watcher.Renamed += new RenamedEventHandler(handleWatcherEvent);
			watcher.Changed += new FileSystemEventHandler(handleWatcherEvent);
			watcher.EnableRaisingEvents = true;
			watcher.EndInit();

			UpdateFileList();
		}

		private void handleWatcherEvent(object sender, FileSystemEventArgs e)
		{
			// Edits raise the event without rescanning, since file names are unchanged; creations,
			// deletions and renames rescan first.
			switch (e.ChangeType)
			{
				case WatcherChangeTypes.Changed:
					break;
				case WatcherChangeTypes.All:
					return;
				default:
					UpdateFileList();
					break;
			}
			ScriptFileChanged( RemoveTopPath( e.FullPath ) );
		}

		string RemoveTopPath( string p )
		{
			// With path C:\s\ and the file C:\s\a.lua, splitting on the directory string and
			// dropping the empty leading piece leaves "a.lua".
			var l = p.Split( new string[] { this.path } , StringSplitOptions.RemoveEmptyEntries );

			if ( l.Length < 1 )
			{
				return string.Empty;
			}

			return l[ 0 ];
		}

		private void UpdateFileList()
		{
			files.Clear();
			// The list holds only files directly in the directory, while the watcher also reports
			// files in subdirectories.
			foreach ( var file in Directory.GetFiles( path , filter , System.IO.SearchOption.TopDirectoryOnly ) )
			{
				files.Add( RemoveTopPath( file ) );
			}
		}

		public void Update()
		{
			UpdateFileList();
			// A null path goes to listeners here, as no single file is involved.
			ScriptFileChanged( null );
		}

		public bool IsExist( string filename )
		{
			return File.Exists( path + filename );
		}
	}
}
