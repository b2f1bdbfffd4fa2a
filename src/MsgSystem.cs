public class MsgSystem
{
	public static readonly MsgSystem Instance = new MsgSystem();

	//텍스트 테이블 없음: 키와 인자를 한 줄로 보여줌
	public void OnMsg( string key , params object[] args )
	{
		UnityEngine.Debug.Log( args.Length == 0 ? key : key + " " + string.Join( " " , args ) );
	}
}
