/*
 * Remembers the current tab of each window, keyed by the window object. A window that was never
 * set reads as the first tab.
 */
using System.Collections.Generic;

//강화, 전승, 부활, 각성, 진화
public enum GUITAB
{
	/// <summary>
	/// Values start at 1, so the host's "tab 1" to "tab 5" map straight onto them.
	/// </summary>
	_01 = 1,
	_02,
	_03,
	_04,
	_05,
}

public class StrengthenCmdViewController
{
	public static readonly StrengthenCmdViewController Instance = new StrengthenCmdViewController();

	private Dictionary<BitWindow , GUITAB> m_Tabs = new Dictionary<BitWindow , GUITAB>();

	public GUITAB GetTab_Current( BitWindow window )
	{
		GUITAB tab;
		if ( m_Tabs.TryGetValue( window , out tab ) == false )
			return GUITAB._01;
		return tab;
	}

	public void SetTab_Current( BitWindow window , GUITAB tab )
	{
		m_Tabs[ window ] = tab;
	}
}
