/*
 * Drives window 5361 through Host.Execute with tab, click and clear lines. It checks group texts,
 * box visibility and the system messages written to standard output. Each Run builds a fresh
 * window and GUIManager, so the selection fields and the per-window tab start over, while the
 * CSPlayer commanders are reloaded over the same ids and CSVDataParser keeps its cached tables. On
 * each tab, a click picks the target or result first and the materials after. Refusals are checked
 * by the returned message and by the group that stays empty.
 */
using System;
using System.IO;
using SMGUIManager;
using Xunit;

// Drives window 5361 as the host joins it, with the sample player of stubs/commanders.csv.
// One class, so that the tests run one at a time and each reads its own standard output.
public class Window5361Tests
{
	/// <summary>
	/// Holds the window from the most recent Run. Text and the visibility checks read it, so a
	/// second Run in one test replaces the window the first one built.
	/// </summary>
	private BitWindow m_Window;

	// Returns the system messages that the lines brought.
	private string Run( params string[] lines )
	{
		StringWriter output = new StringWriter();
		// MsgSystem's Debug.Log lines land in this writer. Execute prints no window dump, so the
		// writer only collects messages and unknown-command lines.
		Console.SetOut( output );
		// AddCommander overwrites by id, so reloading the file on every Run leaves one commander
		// per id.
		Host.LoadCommanders( Path.Combine( AppContext.BaseDirectory , "commanders.csv" ) );
		m_Window = Host.LoadWindow();
		GUIManager manager = new GUIManager();
		foreach ( string line in lines )
			Host.Execute( manager , m_Window , line );
		// Trim drops the final newline, so a single message equals its key and no message gives an
		// empty string.
		return output.ToString().Trim();
	}

	private string Text( string name )
	{
		// A name absent from the layout makes GetControlByType return null, and this line then
		// throws, so a misspelt group name fails the test instead of reading as empty.
		return m_Window.GetControlByType<BitControl>( name ).Text;
	}

	[Fact]
	public void Strengthen_FirstClickChoosesResult()
	{
		Run( "click 1" );
		Assert.Equal( "1" , Text( "5361_GRP_ResultCmd" ) );
		// Lv is property 22173 of commander 1. 120/400 is its current mastery exp over the 400 its
		// next row needs.
		Assert.Equal( "Lv 3 120/400" , Text( "5361_GRP_ResultCmdInfo" ) );
		Assert.True( m_Window.GetControlByType<BitBox>( "5361_BOX_ResultCmdRevert" ).Visible );
		// A result with no sacrifice is not ready yet.
		Assert.Equal( "" , Text( "5361_GRP_StrengthenCmdInfo" ) );
	}

	[Fact]
	public void Strengthen_LaterClicksFillSlotsInOrder()
	{
		Run( "click 1" , "click 2" , "click 3" );
		Assert.Equal( "2" , Text( "5361_GRP_CmdSlot1" ) );
		Assert.Equal( "3" , Text( "5361_GRP_CmdSlot2" ) );
		// Commander 2 gives 50 and commander 3 gives 300, as the clearing test shows, so the two
		// slots add 350 on top of the result's 120.
		Assert.Equal( "120+350/400" , Text( "5361_GRP_PlusOverGauge" ) );
		Assert.Equal( "1" , Text( "5361_GRP_NextCmdInfo" ) );
		Assert.Equal( "ready" , Text( "5361_GRP_StrengthenCmdInfo" ) );
	}

	[Fact]
	public void Strengthen_Clearing()
	{
		Run( "click 1" , "click 2" , "click 3" , "clear 5361_BOX_CmdSlot1" );
		Assert.Equal( "" , Text( "5361_GRP_CmdSlot1" ) );
		// Clearing slot 1 does not shift slot 2 down. The plus value drops by commander 2's 50, to
		// 300.
		Assert.Equal( "3" , Text( "5361_GRP_CmdSlot2" ) );
		Assert.Equal( "120+300/400" , Text( "5361_GRP_PlusOverGauge" ) );

		// This Run builds a new window, so the earlier clear does not carry over.
		Run( "click 1" , "click 2" , "clear 5361_BOX_ResultCmd" );
		Assert.Equal( "" , Text( "5361_GRP_ResultCmd" ) );
		Assert.Equal( "" , Text( "5361_GRP_CmdSlot1" ) );
		Assert.Equal( "" , Text( "5361_GRP_PlusOverGauge" ) );
		// Clearing the result also empties the slots and the gauge and hides the bonus box.
		Assert.False( m_Window.GetControlByType<BitBox>( "5361_BOX_ResultBonus" ).Visible );
		Assert.Equal( "" , Text( "5361_GRP_StrengthenCmdInfo" ) );
	}

	[Fact]
	public void Transcend_TargetThenMaterial()
	{
		Run( "tab 2" , "click 10" , "click 11" );
		Assert.Equal( "10" , Text( "5361_GRP_TranscendCmd" ) );
		// The result group shows the target's id as soon as the target is chosen.
		Assert.Equal( "10" , Text( "5361_GRP_TranscendResult" ) );
		Assert.Equal( "9101x2, 9102x2, 9103x1" , Text( "5361_GRP_Material" ) );
		Assert.Equal( "11" , Text( "5361_GRP_MaterialCmd" ) );
		Assert.Equal( "ready" , Text( "5361_GRP_TranscendInfo" ) );
	}

	[Fact]
	public void Transcend_Clearing()
	{
		Run( "tab 2" , "click 10" , "click 11" , "clear 5361_BOX_MaterialCmdCol0" );
		// After the material is cleared, its group shows 10, the target's id, rather than an empty
		// text, and the tab is no longer ready.
		Assert.Equal( "10" , Text( "5361_GRP_MaterialCmd" ) );
		Assert.Equal( "" , Text( "5361_GRP_TranscendInfo" ) );

		Run( "tab 2" , "click 10" , "click 11" , "clear 5361_BOX_TranscendCol" );
		Assert.Equal( "" , Text( "5361_GRP_TranscendCmd" ) );
		Assert.Equal( "" , Text( "5361_GRP_MaterialCmd" ) );
		Assert.Equal( "" , Text( "5361_GRP_Material" ) );
		Assert.Equal( "" , Text( "5361_GRP_TranscendResult" ) );
	}

	[Fact]
	public void Revive_TargetThenTableMaterial()
	{
		Run( "tab 3" , "click 12" , "click 2" );
		Assert.Equal( "12" , Text( "5361_GRP_ReviveCmd" ) );
		Assert.Equal( "9201x3, 9202x3, 9203x3, 9204x3" , Text( "5361_GRP_RMaterial" ) );
		Assert.Equal( "2" , Text( "5361_GRP_RMaterialCmd" ) );
		Assert.Equal( "ready" , Text( "5361_GRP_ReviveInfo" ) );
	}

	[Fact]
	public void Revive_Clearing()
	{
		Run( "tab 3" , "click 12" , "click 2" , "clear 5361_BOX_RMaterialCmdCol0" );
		// Unlike transcend, the cleared revive material group shows 1001, not the target id 12.
		Assert.Equal( "1001" , Text( "5361_GRP_RMaterialCmd" ) );
		Assert.Equal( "" , Text( "5361_GRP_ReviveInfo" ) );

		Run( "tab 3" , "click 12" , "click 2" , "clear 5361_BOX_ReviveCol" );
		Assert.Equal( "" , Text( "5361_GRP_ReviveCmd" ) );
		Assert.Equal( "" , Text( "5361_GRP_RMaterialCmd" ) );
		Assert.Equal( "" , Text( "5361_GRP_RMaterial" ) );
	}

	[Fact]
	public void Awaken_TargetThenMaterial()
	{
		Run( "tab 4" , "click 13" , "click 3" );
		Assert.Equal( "13" , Text( "5361_GRP_AwakeCmd" ) );
		Assert.Equal( "9301x3, 9302x3, 9303x3, 9304x3" , Text( "5361_GRP_AMaterial" ) );
		Assert.Equal( "3" , Text( "5361_GRP_AMaterialCmd" ) );
		Assert.Equal( "ready" , Text( "5361_GRP_AwakeInfo" ) );
	}

	[Fact]
	public void Awaken_Clearing()
	{
		Run( "tab 4" , "click 13" , "click 3" , "clear 5361_BOX_AMaterialCmdCol0" );
		Assert.Equal( "1002" , Text( "5361_GRP_AMaterialCmd" ) );
		Assert.Equal( "" , Text( "5361_GRP_AwakeInfo" ) );

		Run( "tab 4" , "click 13" , "click 3" , "clear 5361_BOX_AwakeCol" );
		Assert.Equal( "" , Text( "5361_GRP_AwakeCmd" ) );
		Assert.Equal( "" , Text( "5361_GRP_AMaterialCmd" ) );
		Assert.Equal( "" , Text( "5361_GRP_AMaterial" ) );
	}

	[Fact]
	public void Evolve_TargetThenMaterial()
	{
		Run( "tab 5" , "click 14" , "click 15" );
		Assert.Equal( "14" , Text( "5361_GRP_EvolutionCmd" ) );
		// Once commander 14 is the target, the condition group shows 1001. The material group
		// returns to the same 1001 after a clear.
		Assert.Equal( "1001" , Text( "5361_GRP_SelectCmdCondition" ) );
		Assert.Equal( "9411x1, 9402x1" , Text( "5361_GRP_EVMaterial" ) );
		Assert.Equal( "15" , Text( "5361_GRP_EVMaterialCmd" ) );
		Assert.Equal( "ready" , Text( "5361_GRP_EvolutionInfo" ) );
	}

	[Fact]
	public void Evolve_Clearing()
	{
		Run( "tab 5" , "click 14" , "click 15" , "clear 5361_BOX_EVMaterialCmdCol0" );
		Assert.Equal( "1001" , Text( "5361_GRP_EVMaterialCmd" ) );
		Assert.Equal( "" , Text( "5361_GRP_EvolutionInfo" ) );

		Run( "tab 5" , "click 14" , "click 15" , "clear 5361_BOX_EvolutionCol" );
		Assert.Equal( "" , Text( "5361_GRP_EvolutionCmd" ) );
		Assert.Equal( "" , Text( "5361_GRP_EVMaterialCmd" ) );
		Assert.Equal( "" , Text( "5361_GRP_SelectCmdCondition" ) );
		Assert.Equal( "" , Text( "5361_GRP_EVMaterial" ) );
	}

	// 4: level 6 while 22183 is 0; 5: level 10 while 22183 is 1.
	[Theory]
	[InlineData( "click 4" )]
	[InlineData( "click 5" )]
	public void Strengthen_CapRefusesResult( string click )
	{
		// Both the level-6 and the level-10 case write only the cap message and leave no result
		// chosen.
		Assert.Equal( "NSYS_REINFORCE_MAX" , Run( click ) );
		Assert.Equal( "" , Text( "5361_GRP_ResultCmd" ) );
	}

	[Fact]
	public void Strengthen_FifthSacrificeRefused()
	{
		// Slots take 2, 3, 4 and 11, and commander 15 gets the full-slots message. The plus value
		// 1350 is 50 + 300 + 900 + 100, so commander 11 adds 100.
		Assert.Equal( "TEXTBOX_NOMORE_SELLBLOCK" , Run( "click 1" , "click 2" , "click 3" , "click 4" , "click 11" , "click 15" ) );
		Assert.Equal( "11" , Text( "5361_GRP_CmdSlot4" ) );
		Assert.Equal( "120+1350/400" , Text( "5361_GRP_PlusOverGauge" ) );
	}

	// 6: CMD_REQ_MIX_1 2; 7: a player-level need; 8: a baby commander.
	[Theory]
	[InlineData( "click 6" , "NSYS_ECCMD_DISABLE" )]
	[InlineData( "click 7" , "NSYS_CMDREINFORCE_DISABLE" )]
	[InlineData( "click 8" , "" )]
	public void Strengthen_SacrificeRefused( string click , string message )
	{
		// Commander 8 is refused without any message, so Run returns an empty string for it.
		Assert.Equal( message , Run( "click 1" , click ) );
		Assert.Equal( "" , Text( "5361_GRP_CmdSlot1" ) );
		Assert.Equal( "" , Text( "5361_GRP_StrengthenCmdInfo" ) );
	}

	[Theory]
	[InlineData( "tab 2" , "click 1" , "NSYS_TRANSCEND_CONDITION" , "5361_GRP_TranscendCmd" )]
	[InlineData( "tab 2" , "click 5" , "NSYS_TRANSCEND_MAX" , "5361_GRP_TranscendCmd" )]
	[InlineData( "tab 3" , "click 1" , "NSYS_REVIVAL_CONDITION" , "5361_GRP_ReviveCmd" )]
	[InlineData( "tab 3" , "click 13" , "NSYS_REVIVAL_MAX" , "5361_GRP_ReviveCmd" )]
	[InlineData( "tab 4" , "click 12" , "NSYS_AWAKE_CONDITION" , "5361_GRP_AwakeCmd" )]
	[InlineData( "tab 5" , "click 13" , "NSYS_EVOLUTION_CONDITION" , "5361_GRP_EvolutionCmd" )]
	public void TargetConditionsRefused( string tab , string click , string message , string group )
	{
		// Each tab has its own target check. A refused commander never reaches the tab's target
		// group.
		Assert.Equal( message , Run( tab , click ) );
		Assert.Equal( "" , Text( group ) );
	}

	// 3: another template; 2: level 0 under the table's 8 while its count is 0.
	[Theory]
	[InlineData( "click 3" , "NSYS_EVOLUTION_NOTENOUGH_SAME_MATERIAL_CMD" )]
	[InlineData( "click 2" , "NSYS_EVOLUTION_NOTENOUGH_STRENGTH_LV2 8" )]
	public void Evolve_MaterialRefused( string click , string message )
	{
		// OnMsg appends its arguments after a space, so the needed level 8 follows the key. The
		// material group keeps its 1001.
		Assert.Equal( message , Run( "tab 5" , "click 14" , click ) );
		Assert.Equal( "1001" , Text( "5361_GRP_EVMaterialCmd" ) );
	}

	// Commander 1 at level 3 needs row 4 (400); revived commander 4 at level 6 gives row 7 (350) and row 11 (550).
	[Fact]
	public void Mastery_RevivedSacrificeAddsRow11()
	{
		Run( "click 1" , "click 4" );
		// The plus value is 350 + 550 = 900, which may exceed the 400 the result needs.
		Assert.Equal( "120+900/400" , Text( "5361_GRP_PlusOverGauge" ) );
	}

	// 99: no such commander; 9: level 11, past the last mastery row.
	[Theory]
	[InlineData( "click 99" )]
	[InlineData( "click 9" )]
	public void UnknownOrLastRowChangesNothing( string click )
	{
		// Clicking on tab 2 and then, after switching this same window back, on tab 1 must write
		// no message and leave every control's text empty.
		Assert.Equal( "" , Run( "tab 2" , click , "tab 1" , click ) );
		foreach ( BitControl control in m_Window.AllControls )
			Assert.Equal( "" , control.Text );
	}
}
