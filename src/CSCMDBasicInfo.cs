/// <summary>
/// Looks up a commander instance's template id, giving 0 when the player lacks it, and reads that
/// template's CMD_GRADE from the Commander2 table.
/// </summary>
public class CSCMDBasicInfo
{
	public static readonly CSCMDBasicInfo Instance = new CSCMDBasicInfo();

	//없는 장수는 0
	public long GetCMDGrade( long cmdID )
	{
		return CSVDataParser.Instance.GetCSVIntData( "Commander2" , "CMD_GRADE" , GetCMDTID( cmdID ) );
	}

	public long GetCMDTID( long cmdID )
	{
		SGShared.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander( cmdID );
		if ( cmd == null )
			return 0;
		return cmd.GetOriginCMDID();
	}
}
