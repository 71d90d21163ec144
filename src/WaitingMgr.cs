/*
 * Shows a waiting popup, and uses new to make the inherited Close public so that other managers
 * can hide it.
 */
using UnityEngine;

public class WaitingMgr : NormalPopup<WaitingMgr>
{
	// 표시
	public void Show()
	{
		Open();
	}
	
	// 비활성화 처리
	public new void Close()
	{
		base.Close();
	}
}
