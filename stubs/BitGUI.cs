// Stand-in for the Bit GUI controls, with the engine's part of building a window from its layout file:
// one line a control: its type, its name, its parent's name (the window's own name at the top), and `hidden`
// where it starts hidden.
using System;
using System.Collections.Generic;
using System.IO;

public class BitControl
{
	public string name;
	public BitControl Parent;
	public bool Visible = true;
	public string Text = "";
	public List<BitControl> Children = new List<BitControl>();
}

public class BitBox : BitControl
{
}

public class BitGroup : BitControl
{
}

public class BitWindow : BitControl
{
	// Every control inside the window, in layout order.
	public List<BitControl> AllControls = new List<BitControl>();

	public static BitWindow Load( string path )
	{
		BitWindow window = new BitWindow();
		window.name = Path.GetFileNameWithoutExtension( path );
		foreach ( string line in File.ReadAllLines( path ) )
		{
			string[] cells = line.Split( ' ' , StringSplitOptions.RemoveEmptyEntries );
			BitControl control = (BitControl)Activator.CreateInstance( Type.GetType( cells[ 0 ] ) );
			control.name = cells[ 1 ];
			control.Parent = cells[ 2 ] == window.name ? window : window.GetControlByType<BitControl>( cells[ 2 ] );
			control.Visible = cells.Length < 4 || cells[ 3 ] != "hidden";
			control.Parent.Children.Add( control );
			window.AllControls.Add( control );
		}
		return window;
	}

	public T GetControlByType<T>( string name ) where T : BitControl
	{
		return AllControls.Find( control => control.name == name ) as T;
	}

	public void SetHidableControl<T>( string name , bool visible ) where T : BitControl
	{
		SetVisibleControl<T>( name , visible );
	}

	public void SetVisibleControl<T>( string name , bool visible ) where T : BitControl
	{
		T control = GetControlByType<T>( name );
		if ( control != null )
			control.Visible = visible;
	}
}
