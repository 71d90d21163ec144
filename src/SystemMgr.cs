/*
 * Handles app-wide behaviour from one singleton: touch particle feedback, keeping the screen
 * awake, scene changes with background-music switching, restarting to the title scene, and
 * formatting of times and large numbers. SetSystem must run first, because it subscribes MoveEnd
 * to scene loads; without that, _Movable stays false after the first MoveScene and only calls with
 * _Ignore set can change scenes. GetDoubleString caches its last input and result in the two
 * private fields.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;
using System;
using System.Text;
using System.Collections.Generic;

public class SystemMgr : SingleTon<SystemMgr>
{
	public List<SystemLanguage> _LanguageList = new List<SystemLanguage>();

	// [ Public ]
	public Camera _Camera = null;
	public Shader[] _Shader = null;
	public ParticleSystem[] _Touch = null;
	public AudioSource[] _BGM = null;
	public AudioSource[] _FX = null;
	public int _Version = 0;
	public string _FacebookID = string.Empty;
	public string _GoogleID = string.Empty;

	// [ Private ]
	private double _DoubleInput = 0.0d;
	private string _DoubleString = string.Empty;
	private bool _Movable = true;

	// [ System ]
	void Update()
	{
		// A mouse click restarts the first effect on every press, while touches below only start
		// it if it is not already playing.
		if (Input.GetMouseButtonDown(0) == true)// press left mouse
		{
			_Touch[0].transform.position = _Camera.ScreenToWorldPoint(Input.mousePosition);
			_Touch[0].Play();
		}
		if (Input.touchCount > 0)// when a touch, click too
		{
			if (Input.GetTouch(0).phase == TouchPhase.Began || Input.GetTouch(0).phase == TouchPhase.Moved)
			{
				_Touch[0].transform.position = _Camera.ScreenToWorldPoint(Input.GetTouch(0).position);
				if (_Touch[0].isPlaying == false)
				{
					_Touch[0].Play();
				}
			}
		}
		if (Input.touchCount > 1)// when a double touch, click too
		{
			if (Input.GetTouch(1).phase == TouchPhase.Began || Input.GetTouch(1).phase == TouchPhase.Moved)
			{
				_Touch[1].transform.position = _Camera.ScreenToWorldPoint(Input.GetTouch(1).position);
				if (_Touch[1].isPlaying == false)
				{
					_Touch[1].Play();
				}
			}
		}
	}

	void OnApplicationFocus(bool _Focus)
	{
		if (_Focus == true)
		{
			SingleTon<NetworkMgr>.Instance.Time();
		}
	}

	// [ Public ]
	public void SetSystem()
	{
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		// Persists the parent object, and this component with it, across scene loads, so a parent
		// must exist.
		DontDestroyOnLoad(transform.parent);
		
		SceneManager.sceneLoaded += MoveEnd;
	}
	
	public void Restart()
	{
		SingleTon<LoadingMgr>.Instance.Show();
		SingleTon<NetworkMgr>.Instance.StopPost();
		SingleTon<PopupMgr>.Instance.ClearPopup();
		SingleTon<PublicUIMgr>.Instance.Close();
		// Passes _Ignore so a restart goes through even while another scene load is still pending.
		MoveScene("Title", true);
	}

	public void Quit()
	{
		Application.Quit();
	}

	public void SetTimeScale(float _Scale)
	{
		Time.timeScale = _Scale;
	}

	public double GetTimestamp()
	{
		TimeSpan _Span = DateTime.Now.ToUniversalTime() - new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
		// Seconds since the Unix epoch, keeping a fractional millisecond part.
		return _Span.TotalMilliseconds / 1000;
	}

	/// <summary>
	/// _Cnt caps how many units are written, and zero-valued units are skipped without counting.
	/// For example, 90061 seconds with _Cnt 2 gives days 1 and hours 1 with a trailing space.
	/// Hours, minutes and seconds are components, not totals.
	/// </summary>
	public string GetTime(double _Stamp, int _Cnt)
	{
		TimeSpan _Time = TimeSpan.FromSeconds(_Stamp);
		StringBuilder _Builder = new StringBuilder();
		int _Index = 0;

		if (_Time.Days > 0)
		{
			_Builder.AppendFormat("{0}{1} ", _Time.Days, SingleTon<TableMgr>.Instance.GetLanguage(null, 18));
			_Index++;
		}
		if (_Index >= _Cnt)
		{
			return _Builder.ToString();
		}

		if (_Time.Hours > 0)
		{
			_Builder.AppendFormat("{0}{1} ", _Time.Hours, SingleTon<TableMgr>.Instance.GetLanguage(null, 19));
			_Index++;
		}
		if (_Index >= _Cnt)
		{
			return _Builder.ToString();
		}

		if (_Time.Minutes > 0)
		{
			_Builder.AppendFormat("{0}{1} ", _Time.Minutes, SingleTon<TableMgr>.Instance.GetLanguage(null, 20));
			_Index++;
		}
		if (_Index >= _Cnt)
		{
			return _Builder.ToString();
		}

		// Always true, so seconds are appended even when zero, as in an input of 0 with any _Cnt
		// above 0.
		if (_Time.Seconds >= 0)
		{
			_Builder.AppendFormat("{0}{1}", _Time.Seconds, SingleTon<TableMgr>.Instance.GetLanguage(null, 21));
		}

		return _Builder.ToString();
	}

	public string GetDoubleString(double _Input)
	{
		if (_Input == 0.0d)
		{
			return "0";
		}
		if (_Input == _DoubleInput)
		{
			return _DoubleString;
		}

		_DoubleInput = _Input;
		int _Flag = _Input < 0 ? -1 : 1;
		_Input *= _Flag;

		// Exponent of the leading digit; 0 < _Input < 1 counts as exponent 0, so those values keep
		// their plain decimal form below.
		int _Length = Math.Max(0, (int)Math.Log10(_Input));
		double _Number = _Input / Math.Pow(10, _Length);

		// Lowers the exponent to a multiple of 3 so _Number lands in [1, 1000). For example, 12345
		// gives exponent 4 and _Number 1.2345, which becomes 12.345 with exponent 3, so the result
		// is "12.35A".
		switch (_Length % 3)
		{
		case 0:
			break;
		case 1:
			_Number *= 10;
			_Length -= 1;
			break;
		case 2:
			_Number *= 100;
			_Length -= 2;
			break;
		}

		_Length /= 3;
		if (_Length > 0)
		{
			_DoubleString = string.Format("{0:0.##}{1}", _Number * _Flag, GetCode(_Length, string.Empty));
		}
		else
		{
			_DoubleString = string.Format("{0:0.##}", _Number * _Flag);
		}

		return _DoubleString;
	}

	/// <summary>
	/// Turns a thousands-group index into letters in bijective base 26: 1 is A, 26 is Z, 27 is AA,
	/// and 53 is BA. The recursion writes the higher letters first.
	/// </summary>
	private string GetCode(int _Length, string _String)
	{
		int _L = (_Length - 1) / 26;

		if (_L > 0)
		{
			_String = string.Format("{0}{1}", _String, GetCode(_L, _String));
		}

		int _S = (_Length - 1) % 26;
		_String = string.Format("{0}{1}", _String, (char)(_S + 'A'));

		return _String;
	}

	public void MoveScene(string _Scene, bool _Ignore = false)
	{
		// _Movable blocks repeat requests until MoveEnd runs on the next scene load.
		if (_Movable == true || _Ignore == true)
		{
			_Movable = false;

			switch (_Scene)
			{
			case "Title":
				// _BGM[0] is the title track and _BGM[1] the episode track, and other scenes keep
				// whichever is playing.
				if (_BGM[0].isPlaying == false)
				{
					_BGM[0].Play();
					_BGM[1].Stop();
				}
				break;
			case "Episode":
				if (_BGM[1].isPlaying == false)
				{
					_BGM[0].Stop();
					_BGM[1].Play();
				}
				break;
			}

			SceneManager.LoadSceneAsync(_Scene);
		}
	}

	// [ Private ]
	private void MoveEnd(Scene _Scene, LoadSceneMode _Mode)
	{
		_Movable = true;
	}
}
