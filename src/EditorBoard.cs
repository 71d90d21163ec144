using UnityEngine;

// 유니티 에디터에서의 ClipBoard
internal class EditorBoard : IBoard
{
	// 해당 값을 ClipBoard에 복사
	public void SetText(string str)
	{
		// In the editor this is the system clipboard.
		GUIUtility.systemCopyBuffer = str;
	}
	
	// ClipBoard에 있는 내용을 반환
	public string GetText()
	{
		return GUIUtility.systemCopyBuffer;
	}
}
