// Stand-in for the anti-cheat toolkit's obscured types: the names GUIManager.cs aliases, empty.
// Nothing uses them; they hide nothing and decode nothing.
namespace CodeStage.AntiCheat.ObscuredTypes
{
	public struct ObscuredInt { }
	public struct ObscuredUInt { }
	public struct ObscuredLong { }
	public struct ObscuredBool { }
	public struct ObscuredFloat { }
	public struct ObscuredDouble { }
	public struct ObscuredString { }
}
