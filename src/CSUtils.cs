/// <summary>
/// Reports whether the build is a debug build, using Unity's Debug.isDebugBuild flag.
/// </summary>
public static class CSUtils
{
	public static bool IsDebug()
	{
		return UnityEngine.Debug.isDebugBuild;
	}
}
