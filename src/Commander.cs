using System.Collections.Generic;

namespace SGShared.PlayerData
{
	/// <summary>
	/// One of the player's commanders: its instance id and its values by property id
	/// (22103 TID, 22165 set type, 22173 strengthen level, 22174 mastery exp, 22183 transcend count, 22184 revival count).
	/// </summary>
	public class Commander
	{
		public readonly long m_CmdID;
		private Dictionary<long , long> m_Values = new Dictionary<long , long>();

		public Commander( long cmdID )
		{
			m_CmdID = cmdID;
		}

		//서버 데이터로 채움
		public void SetData( long propertyID , long value )
		{
			m_Values[ propertyID ] = value;
		}

		public void GetData( long propertyID , out long value )
		{
			m_Values.TryGetValue( propertyID , out value );
		}

		public long GetVarValue( long propertyID )
		{
			long value;
			GetData( propertyID , out value );
			return value;
		}

		public long GetOriginCMDID()
		{
			return GetVarValue( 22103 );
		}

		//진화 탭의 대상이 될 수 있는 상태
		public bool IsEvolution()
		{
			return GetVarValue( 22173 ) >= 10 && GetVarValue( 22165 ) == 2 && GetVarValue( 22184 ) == 2;
		}
	}
}
