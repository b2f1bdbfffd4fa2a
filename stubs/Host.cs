// Stand-in for the host around window 5361: Unity's loading of the window and delivery of the player's clicks,
// and the game server's sending of the player's commanders (read from a file). It does those parts and no more.
using System;
using System.IO;
using System.Reflection;
using SMGUIManager;

public static class Host
{
	public static void Main( string[] args )
	{
		BitWindow window = LoadWindow();
		LoadCommanders( args[ 0 ] );
		GUIManager manager = new GUIManager();
		string line;
		while ( ( line = Console.ReadLine() ) != null )
		{
			Execute( manager , window , line );
			Print( window );
		}
	}

	public static BitWindow LoadWindow()
	{
		return BitWindow.Load( Path.Combine( AppContext.BaseDirectory , "data" , "5361.txt" ) );
	}

	// First line: ID then the property ids; then one commander a line.
	public static void LoadCommanders( string path )
	{
		string[] lines = File.ReadAllLines( path );
		string[] header = lines[ 0 ].Split( ',' );
		for ( int i = 1 ; i < lines.Length ; i++ )
		{
			string[] cells = lines[ i ].Split( ',' );
			SGShared.PlayerData.Commander cmd = new SGShared.PlayerData.Commander( long.Parse( cells[ 0 ] ) );
			for ( int j = 1 ; j < cells.Length ; j++ )
				cmd.SetData( long.Parse( header[ j ] ) , long.Parse( cells[ j ] ) );
			CSPlayer.Instance.AddCommander( cmd );
		}
	}

	public static void Execute( GUIManager manager , BitWindow window , string line )
	{
		string[] words = line.Split( ' ' , StringSplitOptions.RemoveEmptyEntries );
		long value = 0;
		bool isNumber = words.Length == 2 && long.TryParse( words[ 1 ] , out value );
		if ( isNumber && words[ 0 ] == "tab" && value >= (long)GUITAB._01 && value <= (long)GUITAB._05 )
			StrengthenCmdViewController.Instance.SetTab_Current( window , (GUITAB)value );
		else if ( isNumber && words[ 0 ] == "click" )
			manager.RightClickUpdate_5361_TXT_KindOfCmd( window , value );
		else if ( words.Length == 2 && words[ 0 ] == "clear" )
			Clear( manager , window , words[ 1 ] );
		else
			Console.WriteLine( "unknown command: " + line );
	}

	// The box's nearest enclosing control that has a right-click handler takes the click.
	private static void Clear( GUIManager manager , BitWindow window , string boxName )
	{
		BitBox box = window.GetControlByType<BitBox>( boxName );
		if ( box == null )
		{
			Console.WriteLine( "no box " + boxName + " in window " + window.name );
			return;
		}
		for ( BitControl control = box.Parent ; control != null ; control = control.Parent )
		{
			MethodInfo handler = typeof( GUIManager ).GetMethod( "RightClickUpdate_" + control.name , new Type[] { typeof( BitControl ) } );
			if ( handler != null )
			{
				handler.Invoke( manager , new object[] { box } );
				return;
			}
		}
	}

	public static void Print( BitWindow window )
	{
		foreach ( BitControl control in window.AllControls )
		{
			if ( control.Visible == false )
				Console.WriteLine( control.name + ": hidden" );
			else if ( control.Text != "" )
				Console.WriteLine( control.name + ": " + control.Text );
		}
		Console.WriteLine();
	}
}
