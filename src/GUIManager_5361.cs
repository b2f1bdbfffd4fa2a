/*
 * Keeps the selections for window 5361's five tabs and writes them into the window's groups.
 * Strengthen uses a result commander and four sacrifice slots; transcend, revive (R), awaken (A)
 * and evolve (EV) each keep a target, a material commander, and four item ids with counts. The
 * Update methods only read these fields, so a selection must be stored before its Update call is
 * made. They find groups by name in the loaded layout. An id of 0 means nothing is chosen: the
 * ready checks need ids above 0, and the material text skips item id 0.
 */
using System.Collections.Generic;

namespace SMGUIManager
{
	public partial class GUIManager
	{
		#region 장수 강화 필드
		/// <summary>
		/// This is the commander being strengthened. While it is 0, the plus gauge is blank and the
		/// strengthen tab is never ready.
		/// </summary>
		private long m_SacrificeResultCmdID;
		/// <summary>
		/// Sacrifice slots 1 to 4, written by box name through Set_5361_CmdBoxKeyValue. Setting one
		/// slot to 0 leaves the other three where they were.
		/// </summary>
		private long m_SacrificeCmdID1;
		private long m_SacrificeCmdID2;
		private long m_SacrificeCmdID3;
		private long m_SacrificeCmdID4;
		private long m_SacrificeValue; //강화 요청에서 설정
		private bool m_IsStartMasteryCmd; //강화 요청에서 설정

		/// <summary>
		/// Transcend tab selection. The item and count fields below are read in pairs by
		/// Update_5361_GRP_Material.
		/// </summary>
		private long m_TargetCmdID , m_MaterialCmdID , m_MaterialCmdType;
		private long m_MaterialItem1 , m_MaterialItem2 , m_MaterialItem3 , m_MaterialItem4;
		private long m_MaterialItem1Count , m_MaterialItem2Count , m_MaterialItem3Count , m_MaterialItem4Count;

		/// <summary>
		/// The revive tab uses the same layout, read by Update_5361_GRP_RMaterial and
		/// Update_5361_GRP_ReviveInfo.
		/// </summary>
		private long m_RTargetCmdID , m_RMaterialCmdID , m_RMaterialCmdType;
		private long m_RMaterialItem1 , m_RMaterialItem2 , m_RMaterialItem3 , m_RMaterialItem4;
		private long m_RMaterialItem1Count , m_RMaterialItem2Count , m_RMaterialItem3Count , m_RMaterialItem4Count;

		/// <summary>
		/// The awaken tab uses the same layout, read by Update_5361_GRP_AMaterial and
		/// Update_5361_GRP_AwakeInfo.
		/// </summary>
		private long m_ATargetCmdID , m_AMaterialCmdID , m_AMaterialCmdType;
		private long m_AMaterialItem1 , m_AMaterialItem2 , m_AMaterialItem3 , m_AMaterialItem4;
		private long m_AMaterialItem1Count , m_AMaterialItem2Count , m_AMaterialItem3Count , m_AMaterialItem4Count;

		/// <summary>
		/// The evolve tab uses the same layout, read by Update_5361_GRP_EVMaterial and
		/// Update_5361_GRP_EvolutionInfo.
		/// </summary>
		private long m_EVTargetCmdID , m_EVMaterialCmdID , m_EVMaterialCmdType;
		private long m_EVMaterialItem1 , m_EVMaterialItem2 , m_EVMaterialItem3 , m_EVMaterialItem4;
		private long m_EVMaterialItem1Count , m_EVMaterialItem2Count , m_EVMaterialItem3Count , m_EVMaterialItem4Count;
		#endregion

		/// <summary>
		/// Climbs the Parent links until it reaches a BitWindow. It returns the control itself when
		/// that is a window, and null when no ancestor is one.
		/// </summary>
		public BitWindow GetWindow( BitControl control )
		{
			while ( control != null && ( control is BitWindow ) == false )
				control = control.Parent;
			return control as BitWindow;
		}

		//다음 숙련도 레벨이 없으면 만렙
		public bool IsAddMasteryCmd( long cmdID )
		{
			// Only whether the required exp is nonzero matters here; any nonzero value, even a
			// negative one, counts as addable.
			return GetMasteryReqExpOfCmd( cmdID , 0 ) != 0;
		}

		public void Set_5361_CmdBoxKeyValue( string boxName , long value )
		{
			// Box names not listed here fall through and change nothing, so a misspelt name is
			// ignored without notice.
			switch ( boxName )
			{
				case "5361_BOX_ResultCmd": m_SacrificeResultCmdID = value; break;
				case "5361_BOX_CmdSlot1": m_SacrificeCmdID1 = value; break;
				case "5361_BOX_CmdSlot2": m_SacrificeCmdID2 = value; break;
				case "5361_BOX_CmdSlot3": m_SacrificeCmdID3 = value; break;
				case "5361_BOX_CmdSlot4": m_SacrificeCmdID4 = value; break;
			}
		}

		//그룹과 그 안의 모든 그룹에 id 표시, 0이면 비움 (propertyID는 dummy)
		public void UpdateContentsGroup( BitWindow window , string groupName , long propertyID , long id )
		{
			// A group name that is absent from the layout leaves the window unchanged, unlike
			// SetGroupText.
			BitGroup group = window.GetControlByType<BitGroup>( groupName );
			if ( group != null )
				SetContentsText( group , id == 0 ? "" : id.ToString() );
		}

		/// <summary>
		/// Recurses through every child, boxes included, but writes text only into BitGroup nodes,
		/// so groups nested under a box still get the id.
		/// </summary>
		private void SetContentsText( BitControl control , string text )
		{
			if ( control is BitGroup )
				control.Text = text;
			foreach ( BitControl child in control.Children )
				SetContentsText( child , text );
		}

		private void SetGroupText( BitWindow window , string groupName , string text )
		{
			// There is no null check here: a group name the layout lacks throws
			// NullReferenceException.
			window.GetControlByType<BitGroup>( groupName ).Text = text;
		}

		public void Update_5361_GRP_ResultCmdInfo( BitWindow window , long cmdID )
		{
			// GetCommander returns null for an unknown id, so this needs a commander the player
			// owns. Property 22173 is the strengthen level, which gives "Lv 3 120/400" for
			// commander 1 in the tests.
			long lv = CSPlayer.Instance.GetCommander( cmdID ).GetVarValue( 22173 );
			SetGroupText( window , "5361_GRP_ResultCmdInfo" , "Lv " + lv + " " + GetCurMasteryExpOfCmd( cmdID ) + "/" + GetMasteryReqExpOfCmd( cmdID , 0 ) );
		}

		public void Update_5361_GRP_PlusOverGauge( BitWindow window , long cmdID )
		{
			string text = "";
			// With no result chosen, the gauge text stays empty. With one, it reads
			// current+plus/max, for example 120+350/400.
			if ( m_SacrificeResultCmdID > 0 )
			{
				int maxValue;
				int curValue = GetCurMasteryCmdValue( out maxValue );
				// All four slots are summed, empty ones included, so an empty slot adds whatever
				// GetProvidExpOfCmd returns for 0.
				long plusValue = GetProvidExpOfCmd( m_SacrificeCmdID1 ) + GetProvidExpOfCmd( m_SacrificeCmdID2 ) + GetProvidExpOfCmd( m_SacrificeCmdID3 ) + GetProvidExpOfCmd( m_SacrificeCmdID4 );
				text = curValue + "+" + plusValue + "/" + maxValue;
			}
			SetGroupText( window , "5361_GRP_PlusOverGauge" , text );
		}

		//재료 아이템과 갯수, 아이디 0은 제외
		private string GetMaterialText( params long[] itemAndCounts )
		{
			List<string> texts = new List<string>();
			// Steps two at a time over item, count pairs. For example, (9101,2,9102,2,9103,1,0,0)
			// gives "9101x2, 9102x2, 9103x1", and all ids 0 give an empty text.
			for ( int i = 0 ; i < itemAndCounts.Length ; i += 2 )
			{
				if ( itemAndCounts[ i ] != 0 )
					texts.Add( itemAndCounts[ i ] + "x" + itemAndCounts[ i + 1 ] );
			}
			return string.Join( ", " , texts );
		}

		public void Update_5361_GRP_Material( BitWindow window , long id )
		{
			SetGroupText( window , "5361_GRP_Material" , GetMaterialText( m_MaterialItem1 , m_MaterialItem1Count , m_MaterialItem2 , m_MaterialItem2Count , m_MaterialItem3 , m_MaterialItem3Count , m_MaterialItem4 , m_MaterialItem4Count ) );
		}

		public void Update_5361_GRP_RMaterial( BitWindow window , long id )
		{
			SetGroupText( window , "5361_GRP_RMaterial" , GetMaterialText( m_RMaterialItem1 , m_RMaterialItem1Count , m_RMaterialItem2 , m_RMaterialItem2Count , m_RMaterialItem3 , m_RMaterialItem3Count , m_RMaterialItem4 , m_RMaterialItem4Count ) );
		}

		public void Update_5361_GRP_AMaterial( BitWindow window , long id )
		{
			SetGroupText( window , "5361_GRP_AMaterial" , GetMaterialText( m_AMaterialItem1 , m_AMaterialItem1Count , m_AMaterialItem2 , m_AMaterialItem2Count , m_AMaterialItem3 , m_AMaterialItem3Count , m_AMaterialItem4 , m_AMaterialItem4Count ) );
		}

		public void Update_5361_GRP_EVMaterial( BitWindow window , long id )
		{
			SetGroupText( window , "5361_GRP_EVMaterial" , GetMaterialText( m_EVMaterialItem1 , m_EVMaterialItem1Count , m_EVMaterialItem2 , m_EVMaterialItem2Count , m_EVMaterialItem3 , m_EVMaterialItem3Count , m_EVMaterialItem4 , m_EVMaterialItem4Count ) );
		}

		public void Update_5361_GRP_TranscendResult( BitWindow window , long cmdID )
		{
			// A cmdID of 0 empties the transcend result group and every group nested in it.
			UpdateContentsGroup( window , "5361_GRP_TranscendResult" , 0 , cmdID );
		}

		//대상과 재료가 있으면 시작 가능
		private void SetReady( BitWindow window , string groupName , bool ready )
		{
			SetGroupText( window , groupName , ready ? "ready" : "" );
		}

		public void Update_5361_GRP_StrengthenCmdInfo( BitWindow window )
		{
			// Strengthen is ready only with a result and at least one sacrifice slot above 0.
			SetReady( window , "5361_GRP_StrengthenCmdInfo" , m_SacrificeResultCmdID > 0 && ( m_SacrificeCmdID1 > 0 || m_SacrificeCmdID2 > 0 || m_SacrificeCmdID3 > 0 || m_SacrificeCmdID4 > 0 ) );
		}

		public void Update_5361_GRP_TranscendInfo( BitWindow window )
		{
			// Each of the other four tabs is ready once both its target id and its material
			// commander id are above 0.
			SetReady( window , "5361_GRP_TranscendInfo" , m_TargetCmdID > 0 && m_MaterialCmdID > 0 );
		}

		public void Update_5361_GRP_ReviveInfo( BitWindow window )
		{
			SetReady( window , "5361_GRP_ReviveInfo" , m_RTargetCmdID > 0 && m_RMaterialCmdID > 0 );
		}

		public void Update_5361_GRP_AwakeInfo( BitWindow window )
		{
			SetReady( window , "5361_GRP_AwakeInfo" , m_ATargetCmdID > 0 && m_AMaterialCmdID > 0 );
		}

		public void Update_5361_GRP_EvolutionInfo( BitWindow window )
		{
			SetReady( window , "5361_GRP_EvolutionInfo" , m_EVTargetCmdID > 0 && m_EVMaterialCmdID > 0 );
		}
	}
}
