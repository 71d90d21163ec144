// 변수의 메모리상 값을 난독화 하는 컴포넌트
public class Encription
{
	// Int 값에 대한 암호화
	// 값을 설정하고 얻을수 있는 Property를 구현
	// ToString()를 재정의
	public struct Int
	{
		// 암호화를 하기 위한 랜덤값
		private int _Key;

		// 실제값에 암호화를 처리한 값
		private int _Value;

		// Self를 설정하면 랜덤값을 생성
		// 랜덤값을 곱해서 값을 변경
		public int Self
		{
			set
			{
				// Range with int bounds excludes the maximum, so the key is 11 to 18.
				_Key = UnityEngine.Random.Range(11, 19);
				_Value = value * _Key;
			}
			
			// Self를 얻으면 값의 무결성을 체크
			// 값을 복호화 해서 반환
			get
			{
				// Example: setting 5 with key 13 stores 65, and get returns 65 / 13 = 5. An unset
				// struct has key 0 and reads as 0.
				if(_Key == 0 || _Value == 0 || _Value % _Key > 0)
					return 0;
				
				return _Value / _Key;
			}
		}

		// ToString 재정의
		public new string ToString()
		{
			return Self.ToString();
		}
	}
}
