using UnityEngine;

// Android에서의 ClipBoard
internal class AndroidBoard : IBoard
{
	// Android Library 가져오기
	private AndroidJavaClass cb = new AndroidJavaClass("jp.ne.donuts.uniclipboard.Clipboard");
	
	/// <summary>
	/// Calls static methods of the bundled Java clipboard class; it only works on an Android
	/// device.
	/// </summary>
	public void SetText(string str)
	{
		// Library에 존재하는 메서드를 호출
		cb.CallStatic("setText", str);
	}
	
	public string GetText()
	{
		// Library에 존재하는 메서드를 호출
		return cb.CallStatic<string>("getText");
	}
}
