// Stand-in for the Unity engine: only what the project calls. Debug.Log writes one line to standard output.
namespace UnityEngine
{
	public static class Debug
	{
		public static bool isDebugBuild = false;

		public static void Log( object message )
		{
			System.Console.WriteLine( message );
		}
	}
}

namespace UnityEngine.EventSystems
{
}

namespace UnityEngine.SceneManagement
{
}
