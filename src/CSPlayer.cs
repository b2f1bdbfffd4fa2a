/*
 * Keeps the player's commanders by instance id. Lookups return null for unknown ids, and the
 * attachable check rejects unknown ids and commanders whose template has CMD_BABY 1.
 */
using System.Collections.Generic;
using SGShared.PlayerData;

public class CSPlayer
{
	public static readonly CSPlayer Instance = new CSPlayer();

	private Dictionary<long , Commander> m_Commanders = new Dictionary<long , Commander>();

	//서버에서 받은 장수
	public void AddCommander( Commander cmd )
	{
		// A second commander with the same id replaces the first.
		m_Commanders[ cmd.m_CmdID ] = cmd;
	}

	public Commander GetCommander( long cmdID )
	{
		Commander cmd;
		m_Commanders.TryGetValue( cmdID , out cmd );
		return cmd;
	}

	//아기 장수는 재료로 붙일 수 없음
	public bool IsAttachableCommander( long cmdID )
	{
		Commander cmd = GetCommander( cmdID );
		if ( cmd == null )
			return false;
		return CSVDataParser.Instance.GetCSVIntData( "Commander2" , "CMD_BABY" , cmd.GetOriginCMDID() ) != 1;
	}
}
