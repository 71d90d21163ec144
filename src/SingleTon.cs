using UnityEngine;

// 싱글톤을 구현하는 컴포넌트
public class SingleTon<T> : MonoBehaviour
{
	// 해당 클래스를 저장하는 정적변수
	private static T _Instance;

	// 해당 클래스의 Instance를 반환
	public static T Instance
	{
		get
		{
			return _Instance;
		}
	}

	protected void Awake()
	{
		// Instance stays null until this Awake runs; a later object of the same type replaces it.
		_Instance = GetComponent<T>();
	}
}
