// ClipBoard 인터페이스
internal interface IBoard
{
	// ClipBoard에 복사
	void SetText(string str);
	
	// ClipBoard에 복사한 내용을 반환
	string GetText();
}
