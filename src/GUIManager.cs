/*
 * Handles right-click selection and clearing of commanders in the 5361 enhancement window and
 * computes the mastery experience figures it shows. Each of the five tabs works in two stages: the
 * first accepted click stores a target commander ID and loads that tab's material item
 * requirements from a CSV row keyed by grade * 100. Later clicks, while a target is set, fill the
 * material commander slot after a template-ID match. The RightClickUpdate_5361_GRP_* handlers
 * clear a target or a material slot, and the Reset_* methods zero the matching material fields and
 * redraw their groups. All of this state lives in fields shared across calls, so a target must be
 * chosen before a material can be added.
 */
using System;
using System.Diagnostics;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using ObscuredInt = CodeStage.AntiCheat.ObscuredTypes.ObscuredInt;
using ObscuredUInt = CodeStage.AntiCheat.ObscuredTypes.ObscuredUInt;
using ObscuredLong = CodeStage.AntiCheat.ObscuredTypes.ObscuredLong;
using ObscuredBool = CodeStage.AntiCheat.ObscuredTypes.ObscuredBool;
using ObscuredFloat = CodeStage.AntiCheat.ObscuredTypes.ObscuredFloat;
using ObscuredDouble = CodeStage.AntiCheat.ObscuredTypes.ObscuredDouble;
using ObscuredString = CodeStage.AntiCheat.ObscuredTypes.ObscuredString;

using SGShared;

namespace SMGUIManager
{
    public partial class GUIManager
    {
       #region 장수 강화

		/// <summary>
		/// Entry point for a commander clicked in the 5361 window. The tab returned by
		/// GetTab_Current picks the branch. In every tab, whether the target field for that tab is
		/// already nonzero decides between choosing a target and adding a material. Each branch
		/// ends by refreshing that tab's info group, unless a check returns early.
		/// </summary>
		public void RightClickUpdate_5361_TXT_KindOfCmd( BitWindow window , long cmdID )
		{
			//숙련도 작업 중일 시 
			if ( m_IsStartMasteryCmd )
				return;

			//만렙 이상 불가 
			if ( IsAddMasteryCmd( cmdID ) == false )
				return;

			// From here on, cmd is the clicked commander; an ID the player doesn't own ends the
			// call with no message.
			SGShared.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander( cmdID );
			if ( cmd == null )
				return;

			// The tab is read per call, so switching tabs between clicks changes which set of
			// fields the next click fills.
			GUITAB guiTab = StrengthenCmdViewController.Instance.GetTab_Current( window );
			switch ( guiTab )
			{
				// Tab 1 has two stages. With no result commander yet, the click picks the result
				// commander. Once one is chosen, further clicks add sacrifice commanders.
				case GUITAB._01:
					{
						//능력 증가
						if ( m_SacrificeResultCmdID > 0 )
						{
                            //능력 증가 불가 
                            long originalCmdID = cmd.GetOriginCMDID();
                            // These two checks read the clicked commander's own Commander2 row by
                            // its origin ID. A CMD_REQ_MIX_1 value of 2 or any positive
                            // CMD_REQ_PLV rejects it as a sacrifice with a system message.
                            long enable = CSVDataParser.Instance.GetCSVIntData( "Commander2", "CMD_REQ_MIX_1", originalCmdID );
                            if ( enable == 2 )
                            {
                                MsgSystem.Instance.OnMsg( "NSYS_ECCMD_DISABLE" );
                                return;
                            }

                            //강화 가능 장수는 능력 증가만 선택 하자 
                            long enableLev = CSVDataParser.Instance.GetCSVIntData( "Commander2", "CMD_REQ_PLV", originalCmdID );
							// Only commanders that IsAttachableCommander accepts fill a slot;
							// others fall through silently with no message and no gauge redraw.
							if ( enableLev > 0 )
							{
								MsgSystem.Instance.OnMsg( "NSYS_CMDREINFORCE_DISABLE" );
								return;
							}
								
							//아기 장수 예외처리 추가
							if ( CSPlayer.Instance.IsAttachableCommander( cmdID ) ) 
							{
								// Slots fill in order 1 to 4, and the first zero field wins. For
								// example, with slots 1 and 3 occupied and 2 emptied, the next
								// click lands in slot 2. Nothing here compares cmdID to the IDs
								// already in the slots.
								if ( m_SacrificeCmdID1 == 0 )
								{
									m_SacrificeCmdID1 = cmdID;
									UpdateContentsGroup( window , "5361_GRP_CmdSlot1" , 22102 , cmdID ); //dummy propretyID					
								}
								else if ( m_SacrificeCmdID2 == 0 )
								{
									m_SacrificeCmdID2 = cmdID;
									UpdateContentsGroup( window , "5361_GRP_CmdSlot2" , 22102 , cmdID ); //dummy propretyID
								}
								else if ( m_SacrificeCmdID3 == 0 )
								{
									m_SacrificeCmdID3 = cmdID;
									UpdateContentsGroup( window , "5361_GRP_CmdSlot3" , 22102 , cmdID ); //dummy propretyID
								}
								else if(m_SacrificeCmdID4 == 0)
								{
									m_SacrificeCmdID4 = cmdID;
									UpdateContentsGroup( window , "5361_GRP_CmdSlot4" , 22102 , cmdID ); //dummy propretyID
								}
								else
								{
									// All four slots are full; only a message is shown, but the
									// two refreshes below still run.
									MsgSystem.Instance.OnMsg( "TEXTBOX_NOMORE_SELLBLOCK" );
								}
								// The gauge and the next-level preview are redrawn after every
								// accepted attempt, including the full-slots case, so they reflect
								// the current slot set.
								Update_5361_GRP_PlusOverGauge( window , cmdID );
								UpdateContentsGroup( window , "5361_GRP_NextCmdInfo" , 22102 , m_SacrificeResultCmdID ); //dummy propretyID
							}
						}
						//다음 등급 올리기
						else
						{
							// A commander that Check_ReqMix_Commander rejects cannot become the
							// result commander, and no message is shown.
							if ( CSVDataParser.Instance.Check_ReqMix_Commander( cmd.GetOriginCMDID() ) == false )
							{
								return;
							}

							
							// The cap depends on 22183. When it is 0, the block applies at a 22173
							// value of exactly 6; otherwise at exactly 10. For example, 22173 = 6
							// with 22183 = 1 passes this check.
							long reinforceLv = cmd.GetVarValue( 22173 ); //장수 강화 레벨 						
							long eChangeTMOS = cmd.GetVarValue( 22183 ); //is_E_Changed_TMOS; 0: Normal or TF , 1 : M or C Type
							if ( eChangeTMOS == 0 )
							{
								if ( reinforceLv == 6 )
								{
									MsgSystem.Instance.OnMsg( "NSYS_REINFORCE_MAX" ); //더 이상 강화 할수 없습니다. 전승 또는 진화 합성을 선택 하세요 
									return;
								}
							}
							else
							{
								if ( reinforceLv == 10 )
								{
									MsgSystem.Instance.OnMsg( "NSYS_REINFORCE_MAX" ); //더 이상 강화 할수 없습니다. 전승 또는 진화 합성을 선택 하세요 
									return;
								}									
							}

                            //진화 가능 장수 체크 
                            if (cmd.IsEvolution() )
                            {
                                MsgSystem.Instance.OnMsg( "NSYS_REINFORCE_MAX" ); //더 이상 강화 할수 없습니다. 전승 또는 진화 합성을 선택 하세요 
                                return;
                            }

                            // The chosen commander becomes the result commander. From now on,
                            // clicks in tab 1 go to the sacrifice branch until the result slot is
                            // cleared.
                            m_SacrificeResultCmdID = cmdID;
							Update_5361_GRP_ResultCmdInfo( window , cmdID );
							// The revert box is shown only once a result commander exists.
							// RightClickUpdate_5361_GRP_StrengthenCmdInfo handles clearing it.
							BitBox button = window.GetControlByType<BitBox>( "5361_BOX_ResultCmdRevert" );
							if ( button != null )
								button.Visible = true;
							UpdateContentsGroup( window , "5361_GRP_ResultCmd" , 22102 , cmdID ); //dummy propretyID
						}
						Update_5361_GRP_StrengthenCmdInfo( window );
					} break;
				// Tab 2 follows the same two-stage pattern: pick a target first, then one material
				// commander whose template ID equals the target's.
				case GUITAB._02:
					{
						//하나의 장수를 누르면 전승 시작 
						if ( m_TargetCmdID > 0 )
						{
							if ( CSUtils.IsDebug() )
								UnityEngine.Debug.Log( "Add Material Cmd" );
							// The target is looked up again by m_TargetCmdID on each material
							// click rather than kept as an object.
							SGShared.PlayerData.Commander target = CSPlayer.Instance.GetCommander( m_TargetCmdID );
							long materialCmdTID;
							// Both sides read value 22103, and only an exact match continues. The
							// target's own ID passes this test, which is why the same-instance
							// check that follows is needed.
							cmd.GetData( 22103 , out materialCmdTID ); //cmd instance 아이디로 tid를 가져옴 
							long targetCmdTID;
							target.GetData( 22103 , out targetCmdTID ); //cmd instance 아이디로 tid를 가져옴 
							if ( materialCmdTID != targetCmdTID )
							{
								if ( CSUtils.IsDebug() )
									UnityEngine.Debug.Log( "different cmd" );
								return;
							}
							if ( m_TargetCmdID == cmdID )
							{
								if ( CSUtils.IsDebug() )
									UnityEngine.Debug.Log( "same instance" );
								return;
							}
							//아기 장수 예외처리 추가
							if ( CSPlayer.Instance.IsAttachableCommander( cmdID ) == false )
								return;

							// Only one material commander is held; a later accepted click replaces
							// it.
							m_MaterialCmdID = cmdID;
							
							UpdateContentsGroup( window , "5361_GRP_MaterialCmd" , 1 , m_MaterialCmdID ); //dummy propretyID

							if ( CSUtils.IsDebug() )
								UnityEngine.Debug.Log( "Add Material Cmd complete" );
						}
						//타겟 장수셋 하기
						else
						{
							//장수 강화가 가능한지 여부 체크 
							if ( CSVDataParser.Instance.Check_ReqMix_Commander( cmd.GetOriginCMDID() ) == false )
							{
								return;
							}

							// Target rules: any nonzero 22183 value or an IsEvolution commander
							// gets NSYS_TRANSCEND_MAX, and a 22173 value under 6 gets
							// NSYS_TRANSCEND_CONDITION. For example, 22173 = 7, 22183 = 0 and not
							// evolvable makes the commander the target.
							long reinforceLv;
							cmd.GetData( 22173 , out reinforceLv );
							long transcend_count;
							cmd.GetData( 22183 , out transcend_count );

							if ( transcend_count > 0 )
							{
								MsgSystem.Instance.OnMsg( "NSYS_TRANSCEND_MAX" ); //전승 할수 없습니다. 더 이상 맥스 입니다. 
								return;
							}

                            //진화 가능 상태이면  
                            if (cmd.IsEvolution() )
                            {
                                MsgSystem.Instance.OnMsg( "NSYS_TRANSCEND_MAX" ); //전승 할수 없습니다. 더 이상 맥스 입니다. 
                                return;                               
                            }

							//강화레벨 6 미만이면 전승 불가
							if ( reinforceLv < 6 )
							{
								MsgSystem.Instance.OnMsg( "NSYS_TRANSCEND_CONDITION" ); //전승 불가 
								return;
							}

							// The target is stored before the requirement lookups, so the
							// following reads all use this commander's grade.
							m_TargetCmdID = cmdID;
							Update_5361_GRP_TranscendResult( window , cmdID );

							long grade = CSCMDBasicInfo.Instance.GetCMDGrade( cmdID );
							// The CSV row key is the grade with two trailing zeros. For example,
							// grade 4 gives row 400. Every commander of one grade therefore shares
							// the same material list.
							long id = grade * 100; //tid는 앞에 2자리 뒤에 2자리 
							// Four item/count pairs plus a commander type are cached in fields.
							// The transcend info and reset code read them later, and
							// Reset_5361_GRP_Material zeroes them.
							m_MaterialCmdType = CSVDataParser.Instance.GetCSVIntData( "CMDTranscend" , "CMD_TSD_CMD_TYPE" , id );
							m_MaterialItem1 = CSVDataParser.Instance.GetCSVIntData( "CMDTranscend" , "CMD_TSD_ITEM_01" , id );
							m_MaterialItem1Count = CSVDataParser.Instance.GetCSVIntData( "CMDTranscend" , "CMD_TSD_ITEMCOUNT_01" , id );
							m_MaterialItem2 = CSVDataParser.Instance.GetCSVIntData( "CMDTranscend" , "CMD_TSD_ITEM_02" , id );
							m_MaterialItem2Count = CSVDataParser.Instance.GetCSVIntData( "CMDTranscend" , "CMD_TSD_ITEMCOUNT_02" , id );
							m_MaterialItem3 = CSVDataParser.Instance.GetCSVIntData( "CMDTranscend" , "CMD_TSD_ITEM_03" , id );
							m_MaterialItem3Count = CSVDataParser.Instance.GetCSVIntData( "CMDTranscend" , "CMD_TSD_ITEMCOUNT_03" , id );
							m_MaterialItem4 = CSVDataParser.Instance.GetCSVIntData( "CMDTranscend" , "CMD_TSD_ITEM_04" , id );
							m_MaterialItem4Count = CSVDataParser.Instance.GetCSVIntData( "CMDTranscend" , "CMD_TSD_ITEMCOUNT_04" , id );

							// Before any material is chosen, the material slot is drawn from the
							// target's instance ID as a placeholder.
							// RightClickUpdate_5361_GRP_TranscendInfo restores the same
							// placeholder when the material is cleared.
							UpdateContentsGroup( window , "5361_GRP_MaterialCmd" , 0 , m_TargetCmdID ); //dummy propretyID
							Update_5361_GRP_Material( window , id );
							UpdateContentsGroup( window , "5361_GRP_TranscendCmd" , 0 , cmdID ); //dummy propretyID
						}
						// Runs after both stages, so the info panel is redrawn even when a check
						// above returned early only from inside a branch, and not at all when it
						// returned from the method.
						Update_5361_GRP_TranscendInfo( window );
					} break;
				// Tab 3 uses the R-prefixed fields. Unlike tab 2, the material's template ID must
				// equal the CMD_RV_CMD_TID value from the target grade's CMDRevival row, not the
				// target's own template.
				case GUITAB._03:
					{
						if ( m_RTargetCmdID > 0 )
						{
							if ( CSUtils.IsDebug() )
								UnityEngine.Debug.Log( "Add Material Cmd" );
							// The row is rebuilt from the stored target's grade on each material
							// click. For example, grade 5 reads row 500.
							long grade = CSCMDBasicInfo.Instance.GetCMDGrade( m_RTargetCmdID );
							long id = grade * 100; //tid는 앞에 2자리 뒤에 2자리 
							long materialCmdTID = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_RV_CMD_TID" , id );
							long cmdTID;
							cmd.GetData( 22103 , out cmdTID ); //cmd instance 아이디로 tid를 가져옴 
							if ( materialCmdTID != cmdTID )
							{
								if ( CSUtils.IsDebug() )
									UnityEngine.Debug.Log( "different cmd" );
								return;
							}
							if ( m_RTargetCmdID == cmdID )
							{
								if ( CSUtils.IsDebug() )
									UnityEngine.Debug.Log( "same instance" );
								return;
							}
							//아기 장수 예외처리 추가
							if ( CSPlayer.Instance.IsAttachableCommander( cmdID ) == false )
								return;

							// As in tab 2, a later accepted click overwrites the single material
							// slot.
							m_RMaterialCmdID = cmdID;
							
							UpdateContentsGroup( window , "5361_GRP_RMaterialCmd" , 1 , m_RMaterialCmdID ); //dummy propretyID

							if ( CSUtils.IsDebug() )
								UnityEngine.Debug.Log( "Add Material Cmd complete" );
						}
						else
						{
							//장수 강화가 가능한지 여부 체크 
							if ( CSVDataParser.Instance.Check_ReqMix_Commander( cmd.GetOriginCMDID() ) == false )
							{
								//선증할 수 없는 성격의 장수 입니다. 
								return;
							}

							// Target rules: 22173 must be at least 10 and 22165 must equal 2, else
							// NSYS_REVIVAL_CONDITION. A 22184 value above 0 then gives
							// NSYS_REVIVAL_MAX. For example, 10/2/0 passes, while 10/1/0 fails on
							// the first test.
							long reinforce_lv; //강화레벨 이 10이상
							cmd.GetData( 22173 , out reinforce_lv );

							long istype; //is_cmd_set_type : 상태정보, 0(미선증) or 1(선증지) or 2(부활지) ==> 즉 선증하면서 부활 불가, 선증할때는 isttpe = 0(normal)

							cmd.GetData( 22165 , out istype );
							long revival_count; //CMD_SET_REVIVAL_COUNT : 최대 1회만 가능하며 구장식은 부활 또한 1회 밖에 할수 없음
							cmd.GetData( 22184 , out revival_count );
							if ( reinforce_lv < 10 || istype != 2 ) //부활 필수 선증 불가 
							{
								//선증 할 수 없습니다. 조건이 충족되지 않습니다. 
								MsgSystem.Instance.OnMsg( "NSYS_REVIVAL_CONDITION" );
								return;
							}
							if ( revival_count > 0 )
							{
								//이미 부활한 장수
								MsgSystem.Instance.OnMsg( "NSYS_REVIVAL_MAX" );
								return;
							}
							// The target ID is set before the material lookups, and only after
							// every check passes.
							m_RTargetCmdID = cmdID;
							long grade = CSCMDBasicInfo.Instance.GetCMDGrade( cmdID );
							long id = grade * 100; //tid는 앞에 2자리 뒤에 2자리 

							//재료
							m_RMaterialItem1 = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_RV_ITEM_01" , id );
							m_RMaterialItem1Count = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_RV_ITEMCOUNT_01" , id );
							m_RMaterialItem2 = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_RV_ITEM_02" , id );
							m_RMaterialItem2Count = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_RV_ITEMCOUNT_02" , id );
							m_RMaterialItem3 = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_RV_ITEM_03" , id );
							m_RMaterialItem3Count = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_RV_ITEMCOUNT_03" , id );
							m_RMaterialItem4 = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_RV_ITEM_04" , id );
							m_RMaterialItem4Count = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_RV_ITEMCOUNT_04" , id );

							//cmd icon for material
							long materialCmdTID = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_RV_CMD_TID" , id );
							// The material slot shows the required template from the CSV as a
							// placeholder until a real material is picked.
							UpdateContentsGroup( window , "5361_GRP_RMaterialCmd" , 0 , materialCmdTID ); //dummy propretyID 
							Update_5361_GRP_RMaterial( window , id );
							UpdateContentsGroup( window , "5361_GRP_ReviveCmd" , 0 , m_RTargetCmdID ); //dummy propretyID
						}
						Update_5361_GRP_ReviveInfo( window );
					} break;
				// Tab 4 mirrors tab 3, but with CMD_AW_* columns, the A-prefixed fields and a
				// different 22184 requirement.
				case GUITAB._04:
					{
						if ( m_ATargetCmdID > 0 )
						{
							if ( CSUtils.IsDebug() )
								UnityEngine.Debug.Log( "Add Material Cmd" );
							long grade = CSCMDBasicInfo.Instance.GetCMDGrade( m_ATargetCmdID );
							long id = grade * 100; //tid는 앞에 2자리 뒤에 2자리 
							// The material commander must match the CMD_AW_CMD_TID template from
							// the target's grade row, and it cannot be the target instance itself.
							long materialCmdTID = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_AW_CMD_TID" , id );
							long cmdTID;
							cmd.GetData( 22103 , out cmdTID ); //cmd instance 아이디로 tid를 가져옴 
							if ( materialCmdTID != cmdTID )
							{
								if ( CSUtils.IsDebug() )
									UnityEngine.Debug.Log( "different cmd" );
								return;
							}
							if ( m_ATargetCmdID == cmdID )
							{
								if ( CSUtils.IsDebug() )
									UnityEngine.Debug.Log( "same instance" );
								return;
							}
							//아기 장수 예외처리 추가
							if ( CSPlayer.Instance.IsAttachableCommander( cmdID ) == false )
								return;

							m_AMaterialCmdID = cmdID;

							UpdateContentsGroup( window , "5361_GRP_AMaterialCmd" , 1 , m_AMaterialCmdID ); //dummy propretyID

							if ( CSUtils.IsDebug() )
								UnityEngine.Debug.Log( "Add Material Cmd complete" );
						}
						else
						{
							if ( CSVDataParser.Instance.Check_ReqMix_Commander( cmd.GetOriginCMDID() ) == false )
							{
								return;
							}

							//completion check
							long reinforce_lv;
							cmd.GetData( 22173 , out reinforce_lv );
							long istype;
							cmd.GetData( 22165 , out istype );
							long revival_count;
							cmd.GetData( 22184 , out revival_count );
							// A target is accepted only with 22173 of at least 10, 22165 equal to
							// 2 and 22184 exactly 1. For example, 22184 = 0 or 2 both give
							// NSYS_AWAKE_CONDITION here.
							if ( reinforce_lv < 10 || istype != 2 || revival_count != 1 ) //각성은 반드시 부활 필수 
							{
								//강화레벨 10 이상, 부활, 부활횟수 1회 미만 각성 불가 , 
								MsgSystem.Instance.OnMsg( "NSYS_AWAKE_CONDITION" );
								return;
							}
							if ( revival_count > 1 )
							{
								//이미 재부활한 경우는  각성 불가 
								MsgSystem.Instance.OnMsg( "NSYS_AWAKE_MAX" );
								return;
							}
							// Stored only after all checks, then the CMD_AW_* item and count pairs
							// for row grade * 100 are cached.
							m_ATargetCmdID = cmdID;
							long grade = CSCMDBasicInfo.Instance.GetCMDGrade( cmdID );
							long id = grade * 100; //tid는 앞에 2자리 뒤에 2자리 

							//재료
							m_AMaterialItem1 = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_AW_ITEM_01" , id );
							m_AMaterialItem1Count = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_AW_ITEMCOUNT_01" , id );
							m_AMaterialItem2 = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_AW_ITEM_02" , id );
							m_AMaterialItem2Count = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_AW_ITEMCOUNT_02" , id );
							m_AMaterialItem3 = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_AW_ITEM_03" , id );
							m_AMaterialItem3Count = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_AW_ITEMCOUNT_03" , id );
							m_AMaterialItem4 = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_AW_ITEM_04" , id );
							m_AMaterialItem4Count = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_AW_ITEMCOUNT_04" , id );

							//cmd icon for material
							long materialCmdTID = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_AW_CMD_TID" , id );
							UpdateContentsGroup( window , "5361_GRP_AMaterialCmd" , 0 , materialCmdTID ); //dummy propretyID 
							Update_5361_GRP_AMaterial( window , id );
							UpdateContentsGroup( window , "5361_GRP_AwakeCmd" , 0 , m_ATargetCmdID ); //dummy propretyID
						}

						Update_5361_GRP_AwakeInfo( window );
					} break;
				// Tab 5 uses the EV-prefixed fields. The material commander must share the
				// target's own template ID, and it may also need a minimum 22173 level read from
				// the grade row.
				case GUITAB._05:
					{
						if ( m_EVTargetCmdID > 0 ) //상단 대상 장수 있는 상황 
						{
							if ( CSUtils.IsDebug() )
								UnityEngine.Debug.Log( "Add Material Cmd" );

							//materialCmd 진화 재료 장수 확인 
							long grade = CSCMDBasicInfo.Instance.GetCMDGrade( m_EVTargetCmdID );
							// targetTID comes from CSCMDBasicInfo for the stored target and is
							// compared with the material's 22103 value.
							long targetTID = CSCMDBasicInfo.Instance.GetCMDTID( m_EVTargetCmdID );
							long id = grade * 100; //tid는 앞에 2자리 뒤에 2자리 
							// CMD_EV_CMD_STRENGTH_LV from the target's grade row is the minimum
							// 22173 level a material must have when its 22184 value is 0.
							long req_strength_lv = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_EV_CMD_STRENGTH_LV" , id );
							long materialCmdTID;
							cmd.GetData( 22103 , out materialCmdTID ); //cmd instance 아이디로 tid를 가져옴 
							long strength_lv;
							cmd.GetData( 22173 , out strength_lv );
							long evoCount;
							cmd.GetData( 22184 , out evoCount );
							// A template mismatch shows
							// NSYS_EVOLUTION_NOTENOUGH_SAME_MATERIAL_CMD. Unlike tabs 2 to 4,
							// where a mismatch is silent, here the player is told.
							if ( targetTID != materialCmdTID )
							{
								if ( CSUtils.IsDebug() )
									UnityEngine.Debug.Log( string.Format( "같은 장수를 재료로 사용 해야 합니다. 타겟 장수 아이디{0}, 재료 장수아이디:{1}" , targetTID , materialCmdTID ) );
								//타겟과 진화 장수는 같은 장수로 강화 
								MsgSystem.Instance.OnMsg( "NSYS_EVOLUTION_NOTENOUGH_SAME_MATERIAL_CMD" );
								return;
							}							
							// A material with a nonzero 22184 skips the level check entirely. For
							// example, with a requirement of 6, a material at level 3 and count 0
							// is rejected with the requirement passed to the message, while level
							// 3 and count 1 passes.
							if ( evoCount == 0 && strength_lv < req_strength_lv )
							{
								if ( CSUtils.IsDebug() )
									UnityEngine.Debug.Log( "different 장수 강화 레벨 cmd:" + strength_lv + ", req_stringth_lv" + req_strength_lv );
								MsgSystem.Instance.OnMsg( "NSYS_EVOLUTION_NOTENOUGH_STRENGTH_LV2" , req_strength_lv );
								return;
							}

							// The template check runs before this test, so clicking the target
							// itself gets this far and stops here silently.
							if ( m_EVTargetCmdID == cmdID ) //상단 대상 장수와 재료 장수셋이 같나..?
							{
								if ( CSUtils.IsDebug() )
									UnityEngine.Debug.Log( "same instance" + m_EVTargetCmdID );
								return;
							}
						
							if ( CSPlayer.Instance.IsAttachableCommander( cmdID ) == false ) //아기 장수는 선택 불가 
								return;

							// Accepted material is stored and drawn. Clearing it is handled by
							// RightClickUpdate_5361_GRP_EvolutionInfo.
							m_EVMaterialCmdID = cmdID;
							UpdateContentsGroup( window , "5361_GRP_EVMaterialCmd" , 1 , m_EVMaterialCmdID );

							if ( CSUtils.IsDebug() )
								UnityEngine.Debug.Log( "Add Material Cmd complete" );
						}
						else //상단 대상 장수셋
						{
							if ( CSUtils.IsDebug() )
								UnityEngine.Debug.Log( "타겟 장수 추가 시도 1 " );


							//진화 가능 장수인지 체크 
							if ( CSVDataParser.Instance.Check_ReqMix_Commander( cmd.GetOriginCMDID() ) == false )
							{
								return;
							}

							//completion check
							long reinforceLv;
							cmd.GetData( 22173 , out reinforceLv );
							long istype;
							cmd.GetData( 22165 , out istype );
							long evoCount;
							cmd.GetData( 22184 , out evoCount );

							//강화레벨 10 미만, 부활 상태가 아니거나 횟수가 2가 아니면 진화 불가 
							if ( reinforceLv < 10 || istype != 2 || evoCount != 2 )
							{
								// A target needs 22173 of at least 10, 22165 equal to 2 and 22184
								// exactly 2; anything else shows NSYS_EVOLUTION_CONDITION.
								MsgSystem.Instance.OnMsg( "NSYS_EVOLUTION_CONDITION" );
								return;
							}

							//진화 가능 횟수 체크 
							if ( evoCount > 2 )
							{
								MsgSystem.Instance.OnMsg( "NSYS_EVOLUTION_MAX" );
								return;
							}

							// The target is stored before its grade and template ID drive the
							// material lookups below.
							m_EVTargetCmdID = cmdID;
							long grade = CSCMDBasicInfo.Instance.GetCMDGrade( cmdID );
							long targetTID = CSCMDBasicInfo.Instance.GetCMDTID( cmdID );

							long id = grade * 100; //tid는 앞에 2자리 뒤에 2자리 

							//재료
							//진화 타입에 따라 진화 재료 tid가 다르므로 타입별로 재료를 가져온다
							long type_tmos = CSVDataParser.Instance.GetCSVIntData( "Commander2" , "CMD_TYPE_TMOS" , targetTID ); //type1:1, type2:2, type3:3
							// The first material item depends on the target template's
							// CMD_TYPE_TMOS. 1 picks the _1 columns, 2 picks the _2 columns, and
							// every other value, including 0, falls through to the _3 columns.
							// Items 2 to 4 do not vary by type.
							if ( type_tmos == 1 ) //type1               
							{
								m_EVMaterialItem1 = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_EV_ITEM_01_1" , id );
								m_EVMaterialItem1Count = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_EV_ITEMCOUNT_01_1" , id );
							}
							else if ( type_tmos == 2 ) //type2
							{
								m_EVMaterialItem1 = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_EV_ITEM_01_2" , id );
								m_EVMaterialItem1Count = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_EV_ITEMCOUNT_01_2" , id );
							}
							else //type3
							{
								m_EVMaterialItem1 = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_EV_ITEM_01_3" , id );
								m_EVMaterialItem1Count = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_EV_ITEMCOUNT_01_3" , id );
							}
							if ( CSUtils.IsDebug() )
								UnityEngine.Debug.Log( "진화 재료 1번 아이템 아이디:" + m_EVMaterialItem1 + ", 갯수:" + m_EVMaterialItem1Count + ", 타입:" + type_tmos );
							m_EVMaterialItem2 = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_EV_ITEM_02" , id );
							m_EVMaterialItem2Count = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_EV_ITEMCOUNT_02" , id );
							m_EVMaterialItem3 = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_EV_ITEM_03" , id );
							m_EVMaterialItem3Count = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_EV_ITEMCOUNT_03" , id );
							m_EVMaterialItem4 = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_EV_ITEM_04" , id );
							m_EVMaterialItem4Count = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_EV_ITEMCOUNT_04" , id );

							//cmd icon for material
							UpdateContentsGroup( window , "5361_GRP_EVMaterialCmd" , 0 , targetTID ); //dummy propretyID 
							// The condition group is filled from the target template here.
							// Reset_5361_GRP_EVMaterial clears it again.
							UpdateContentsGroup( window , "5361_GRP_SelectCmdCondition" , 0 , targetTID ); //dummy propretyID 
							Update_5361_GRP_EVMaterial( window , id );
							UpdateContentsGroup( window , "5361_GRP_EvolutionCmd" , 0 , m_EVTargetCmdID ); //dummy propretyID
							if ( CSUtils.IsDebug() )
								UnityEngine.Debug.Log( "타겟 장수 추가 완료:" + targetTID + ", " + m_EVTargetCmdID );
						}
						// Redraws the evolution info panel after either stage completes.
						Update_5361_GRP_EvolutionInfo( window );
					} break;
			}
		}

		//전승재료 리셋
		public void RightClickUpdate_5361_GRP_TranscendInfo( BitControl control )
		{
			// Clears transcend state depending on which box was right-clicked. Any other control
			// only triggers the info refresh at the end.
			BitWindow window = GetWindow( control );

			// Clearing the target also resets every cached material field and the result preview,
			// because those were derived from the target's grade.
			if ( control.name == "5361_BOX_TranscendCol" )
			{
				// The group to clear is found through the control's grandparent, so this depends
				// on the box sitting two levels below its content group.
				UpdateContentsGroup( window , control.Parent.Parent.name , 22102 , 0 );
				m_TargetCmdID = 0;

				Reset_5361_GRP_Material( window );
				Update_5361_GRP_TranscendResult( window , 0 );
			}
			else if ( control.name == "5361_BOX_MaterialCmdCol0" )
			{
				// Clearing only the material keeps the target. The slot is redrawn with the
				// target's instance ID, the same placeholder set when the target was chosen.
				m_MaterialCmdID = 0;
				UpdateContentsGroup( window , "5361_GRP_MaterialCmd" , 0 , m_TargetCmdID );
			}

			Update_5361_GRP_TranscendInfo( window );
		}

		//부활재료 리셋
		public void RightClickUpdate_5361_GRP_ReviveInfo( BitControl control )
		{
			BitWindow window = GetWindow( control );

			// Same pattern for revival: the target box clears everything, and the material box
			// clears only m_RMaterialCmdID.
			if ( control.name == "5361_BOX_ReviveCol" )
			{
				UpdateContentsGroup( window , control.Parent.Parent.name , 22102 , 0 );
				m_RTargetCmdID = 0;

				Reset_5361_GRP_RMaterial( window );
			}
			else if ( control.name == "5361_BOX_RMaterialCmdCol0" )
			{
				m_RMaterialCmdID = 0;
				//이전 재료셋 갱신:없다면 장수 id 추출해서 갱신 
				long grade = CSCMDBasicInfo.Instance.GetCMDGrade( m_RTargetCmdID );
				// The placeholder template is recomputed from the target's grade row. For example,
				// grade 3 reads CMD_RV_CMD_TID from row 300, matching what the target branch drew.
				long id = grade * 100; //tid는 앞에 2자리 뒤에 2자리 
				long materialCmdTID = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_RV_CMD_TID" , id );
				UpdateContentsGroup( window , "5361_GRP_RMaterialCmd" , 0 , materialCmdTID ); //dummy propretyID 
			}			

			Update_5361_GRP_ReviveInfo( window );
		}

		//각성재료 리셋
		public void RightClickUpdate_5361_GRP_AwakeInfo( BitControl control )
		{
			BitWindow window = GetWindow( control );

			// Same pattern for awakening. The material placeholder comes from CMD_AW_CMD_TID
			// instead of CMD_RV_CMD_TID.
			if ( control.name == "5361_BOX_AwakeCol" )
			{
				UpdateContentsGroup( window , control.Parent.Parent.name , 22102 , 0 );
				m_ATargetCmdID = 0;

				Reset_5361_GRP_AMaterial( window );
			}
			else if ( control.name == "5361_BOX_AMaterialCmdCol0" )
			{
				// Only the material ID is cleared; the cached awakening item requirements stay as
				// loaded for the current target.
				m_AMaterialCmdID = 0;
				//이전 재료셋 갱신:없다면 장수 id 추출해서 갱신 
				long grade = CSCMDBasicInfo.Instance.GetCMDGrade( m_ATargetCmdID );
				long id = grade * 100; //tid는 앞에 2자리 뒤에 2자리 
				long materialCmdTID = CSVDataParser.Instance.GetCSVIntData( "CMDRevival" , "CMD_AW_CMD_TID" , id );
				UpdateContentsGroup( window , "5361_GRP_AMaterialCmd" , 0 , materialCmdTID ); //dummy propretyID 
			}

			Update_5361_GRP_AwakeInfo( window );
		}

		//장수 진화재료 리셋
		public void RightClickUpdate_5361_GRP_EvolutionInfo( BitControl control )
		{
			BitWindow window = GetWindow( control );

			// Clearing the evolution target also clears the condition group through
			// Reset_5361_GRP_EVMaterial.
			if ( control.name == "5361_BOX_EvolutionCol" )
			{
				UpdateContentsGroup( window , control.Parent.Parent.name , 22102 , 0 );
				m_EVTargetCmdID = 0;

				Reset_5361_GRP_EVMaterial( window );
			}
			else if ( control.name == "5361_BOX_EVMaterialCmdCol0" )
			{
				// The slot goes back to the target's template.
				m_EVMaterialCmdID = 0;
				//이전 재료셋 갱신:없다면 장수 id 추출해서 갱신 
				long targetCmdTID = CSCMDBasicInfo.Instance.GetCMDTID( m_EVTargetCmdID );
				// Uses the same template ID that the target branch drew at selection time, so the
				// placeholder looks unchanged after a material is removed.
				UpdateContentsGroup( window , "5361_GRP_EVMaterialCmd" , 0 , targetCmdTID ); //dummy propretyID 
			}

			Update_5361_GRP_EvolutionInfo( window );
		}


		//구장수 능력 증가 재료 리셋 
		public void RightClickUpdate_5361_GRP_StrengthenCmdInfo( BitControl control )
		{
			//숙련도 작업 중일 시 
			if ( m_IsStartMasteryCmd )
				return;

			// Shares the m_IsStartMasteryCmd guard with the tab 1 click handler, so while it is
			// set, neither adding nor removing strengthen commanders does anything.
			BitWindow window = GetWindow( control );

			// The clicked box's name is passed with 0 before the group is cleared, for both the
			// result box and the sacrifice boxes.
			Set_5361_CmdBoxKeyValue( control.name , 0 );
			// The grandparent group is made visible before its contents are cleared, so an emptied
			// slot remains on screen.
			control.Parent.Parent.Visible = true;
			UpdateContentsGroup( window , control.Parent.Parent.name , 22102 , 0 );

			// Removing the result commander also empties every sacrifice slot and the upgrade
			// gauge, since sacrifices only make sense against a result.
			if ( control.name == "5361_BOX_ResultCmd" )
			{
				// Reset_5361_GRP_SacrificeCmd also clears m_IsStartMasteryCmd, so this path
				// re-enables the guarded handlers.
				window.SetHidableControl<BitBox>( "5361_BOX_ResultBonus" , false );
				Reset_5361_GRP_SacrificeCmd( window );
				UpdateContentsGroup( window , "5361_GRP_UpgradeGauge" , 22102 , 0 );
			}
			else
			{
				// A single sacrifice slot was cleared. The gauge is redrawn with 0, and the
				// next-level preview is redrawn for the unchanged result commander.
				Update_5361_GRP_PlusOverGauge( window , 0 );
				UpdateContentsGroup( window , "5361_GRP_NextCmdInfo" , 22102 , m_SacrificeResultCmdID );
			}

			// Refreshes the strengthen summary on both paths.
			Update_5361_GRP_StrengthenCmdInfo( window );
		}

		//부활 재료 셋 리셋 
		public void Reset_5361_GRP_RMaterial( BitWindow window )
		{
			// Zeroes every cached revival material value; the caller decides whether
			// m_RTargetCmdID is also cleared.
			m_RMaterialCmdID = 0;
			m_RMaterialCmdType = 0;
			m_RMaterialItem1 = 0;
			m_RMaterialItem2 = 0;
			m_RMaterialItem3 = 0;
			m_RMaterialItem4 = 0;
			m_RMaterialItem1Count = 0;
			m_RMaterialItem2Count = 0;
			m_RMaterialItem3Count = 0;
			m_RMaterialItem4Count = 0;

			// Redraws the slot and the material group with 0 so the UI shows no stale
			// requirements.
			UpdateContentsGroup( window , "5361_GRP_RMaterialCmd" , 0 , 0 );
			Update_5361_GRP_RMaterial( window , 0 );
		}

		//각성 재료 셋 리셋 
		public void Reset_5361_GRP_AMaterial( BitWindow window )
		{
			// Same reset for the awakening fields. It leaves m_ATargetCmdID alone.
			m_AMaterialCmdID = 0;
			m_AMaterialCmdType = 0;
			m_AMaterialItem1 = 0;
			m_AMaterialItem2 = 0;
			m_AMaterialItem3 = 0;
			m_AMaterialItem4 = 0;
			m_AMaterialItem1Count = 0;
			m_AMaterialItem2Count = 0;
			m_AMaterialItem3Count = 0;
			m_AMaterialItem4Count = 0;

			UpdateContentsGroup( window , "5361_GRP_AMaterialCmd" , 0 , 0 );
			Update_5361_GRP_AMaterial( window , 0 );
		}

		//진화 재료 셋 리셋 
		public void Reset_5361_GRP_EVMaterial( BitWindow window )
		{
			// Same reset for the evolution fields. Unlike the others it also clears the condition
			// group filled when the target was chosen.
			m_EVMaterialCmdID = 0;
			m_EVMaterialCmdType = 0;
			m_EVMaterialItem1 = 0;
			m_EVMaterialItem2 = 0;
			m_EVMaterialItem3 = 0;
			m_EVMaterialItem4 = 0;
			m_EVMaterialItem1Count = 0;
			m_EVMaterialItem2Count = 0;
			m_EVMaterialItem3Count = 0;
			m_EVMaterialItem4Count = 0;

			UpdateContentsGroup( window , "5361_GRP_EVMaterialCmd" , 0 , 0 );
			UpdateContentsGroup( window , "5361_GRP_SelectCmdCondition" , 0 , 0 );
			Update_5361_GRP_EVMaterial( window , 0 );
		}

		//전승 재료 셋 리셋 
		public void Reset_5361_GRP_Material( BitWindow window )
		{
			// Transcend material reset. RightClickUpdate_5361_GRP_TranscendInfo calls it after
			// zeroing m_TargetCmdID.
			m_MaterialCmdID = 0;
			m_MaterialCmdType = 0;
			m_MaterialItem1 = 0;
			m_MaterialItem2 = 0;
			m_MaterialItem3 = 0;
			m_MaterialItem4 = 0;
			m_MaterialItem1Count = 0;
			m_MaterialItem2Count = 0;
			m_MaterialItem3Count = 0;
			m_MaterialItem4Count = 0;

			UpdateContentsGroup( window , "5361_GRP_MaterialCmd" , 0 , 0 );
			Update_5361_GRP_Material( window , 0 );
		}

		//능력증가 재료셋 리셋 
		public void Reset_5361_GRP_SacrificeCmd( BitWindow window )
		{
			// Empties all four sacrifice slots, so the next tab 1 click fills slot 1 again.
			m_SacrificeCmdID1 = 0;
			m_SacrificeCmdID2 = 0;
			m_SacrificeCmdID3 = 0;
			m_SacrificeCmdID4 = 0;

			m_IsStartMasteryCmd = false;

			//기존 재료 셋 제거 

			window.SetVisibleControl<BitGroup>( "5361_GRP_SacrificeCmd" , true );
			// The sacrifice group is made visible and then its contents are cleared.
			UpdateContentsGroup( window , "5361_GRP_SacrificeCmd" , 22102 , 0 );
		}
		#endregion
		#region 숙련도 
		/// <summary>
		/// Returns the experience needed for a commander's next mastery level, or 0 if the ID is
		/// not positive or the commander is missing.
		/// </summary>
		private long GetMasteryReqExpOfCmd( long cmdID , long plusValue )
		{
			long exp = 0;
			if ( cmdID > 0 )
			{
				SGShared.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander( cmdID );
				if ( cmd != null )
				{
					long originalCmdID = cmd.GetOriginCMDID();
					long grade = CSVDataParser.Instance.GetCSVIntData( "Commander2" , "CMD_GRADE" , originalCmdID ); //3~5
					// The column is chosen by the commander's grade from Commander2. For example,
					// grade 4 gives CMDMSTR_REQ_4.
					string key = "CMDMSTR_REQ_" + grade.ToString();
					long lv;
					cmd.GetData( 22173 , out lv );
					// The row is the next level: the current 22173 value plus 1, shifted by
					// plusValue. For example, level 3 with plusValue 0 reads row 4, and with
					// plusValue 2 reads row 6.
					lv += 1;
					exp = CSVDataParser.Instance.GetCSVIntData( "CMDMastery" , key , lv + plusValue ); //현재 숙련도 레벨에 맞는 성장 데이터의 정보를 받아온다.
				}
			}
			return exp;
		}

		//숙련도 추가 경험 받기
		private long GetCurMasteryExpOfCmd( long cmdID )
		{
			// Returns the commander's stored 22174 value, or 0 for a non-positive ID or a missing
			// commander.
			long exp = 0;
			if ( cmdID > 0 )
			{
				SGShared.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander( cmdID );
				if ( cmd != null )
				{
					cmd.GetData( 22174 , out exp );
				}
			}
			return exp;
		}


		//장수 제공 경험치 받기
		private long GetProvidExpOfCmd( long cmdID )
		{
			// Returns the experience a sacrifice commander contributes, from the CMDProvide table
			// with a grade-specific column and a row one above its 22173 level.
			long exp = 0;
			if ( cmdID > 0 )
			{
				SGShared.PlayerData.Commander cmd = CSPlayer.Instance.GetCommander( cmdID );
				if ( cmd != null )
				{
					long originalCmdID = cmd.GetOriginCMDID();
					long grade = CSVDataParser.Instance.GetCSVIntData( "Commander2" , "CMD_GRADE" , originalCmdID ); //3~5
					string key = "CMDPRV_REQ_" + grade.ToString();
					long lv;
					cmd.GetData( 22173 , out lv );
					lv += 1;
					exp = CSVDataParser.Instance.GetCSVIntData( "CMDProvide" , key , lv ); //현재 숙련도 레벨에 맞는 제공 데이터의 정보를 받아온다.

					// A commander whose 22184 value is above 0 also adds the row 11 amount on top.
					// For example, level 10 with count 1 reads row 11 twice and sums the two.
					long revival_count;
					cmd.GetData( 22184 , out revival_count );

					if ( revival_count > 0 ) //부활횟수가 0보다 크면 레벨 11 데이터를 더한다
					{
						exp += CSVDataParser.Instance.GetCSVIntData( "CMDProvide" , key , 11 );
					}
				}
			}
			return exp;
		}

		//강화 기준 
		private int GetCurMasteryCmdValue( out int maxValue )
		{
			// Both values use the current result commander. The required amount is cast from long
			// to int for the caller.
			maxValue = (int)GetMasteryReqExpOfCmd( m_SacrificeResultCmdID , 0 );
			long curValue = GetCurMasteryExpOfCmd( m_SacrificeResultCmdID );
			curValue -= m_SacrificeValue;	//보드에 올린 재화는 이펙트에 포함
			// For example, stored experience 500 with m_SacrificeValue 120 returns 380, with
			// maxValue set to the next-level requirement.
			return (int)curValue;
		}
		#endregion
    }
}
