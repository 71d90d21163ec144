// 플랫폼에 맞는 ClipBoard
public class UniClipboard
{
	static IBoard _Board = null;

	static IBoard Board
	{
		get
		{
			if(_Board == null)
			{
#if UNITY_ANDROID && !UNITY_EDITOR
				_Board = new AndroidBoard();
#else
				_Board = new EditorBoard();
#endif
			}
			return _Board;
		}
	}

	// ClipBoard에 복사
	public static void SetText(string str)
	{
		Board.SetText(str);
	}

	// ClipBoard에 복사한 내용을 반환
	public static string GetText()
	{
		return Board.GetText();
	}
}
