/*
 * Shows one upgrade row for the attribute group chosen in PublicUIMgr, with _Num as the row.
 * SetScreen fills level, name, description, current bonus, per-level gain and price, and Click_Buy
 * spends the currency named by the table's price type, raises the level and redraws the row.
 */
using UnityEngine;

public class AttributeItem : DynamicScrollItem
{
	public UILabel [] _Label;
	public UITexture _Texture;

	public override void SetScreen()
	{
		_Label[0].text = string.Format("Lv {0}", SingleTon<PlayerMgr>.Instance.GetAttributeLV(SingleTon<PublicUIMgr>.Instance.GetSelectedAttribute(), _Num));
		_Label[1].text = SingleTon<TableMgr>.Instance.GetAttributeName(_Label[1], SingleTon<PublicUIMgr>.Instance.GetSelectedAttribute(), _Num);
		_Label[2].text = SingleTon<TableMgr>.Instance.GetAttributeInfo(_Label[2], SingleTon<PublicUIMgr>.Instance.GetSelectedAttribute(), _Num);
		// Language entry 289 is a format string that receives the current bonus; label 4 shows the
		// table's gain per level.
		_Label[3].text = string.Format(SingleTon<TableMgr>.Instance.GetLanguage(_Label[3], 289), SingleTon<PlayerMgr>.Instance.GetAttributeValue(SingleTon<PublicUIMgr>.Instance.GetSelectedAttribute(), _Num));
		_Label[4].text = string.Format("+{0}", SingleTon<TableMgr>.Instance.GetAttributeValue(SingleTon<PublicUIMgr>.Instance.GetSelectedAttribute(), _Num));
		_Label[5].text = SingleTon<SystemMgr>.Instance.GetDoubleString(SingleTon<PlayerMgr>.Instance.GetAttributeCost(SingleTon<PublicUIMgr>.Instance.GetSelectedAttribute(), _Num));
		_Texture.mainTexture = SingleTon<ResourceMgr>.Instance.GetTexture("Item", SingleTon<TableMgr>.Instance.GetAttributePriceType(SingleTon<PublicUIMgr>.Instance.GetSelectedAttribute(), _Num));
	}

	/// <summary>
	/// 구매하기
	/// </summary>
	public void Click_Buy()
	{
		SingleTon<SystemMgr>.Instance._FX[0].Play();
		int _Price = SingleTon<PlayerMgr>.Instance.GetAttributeCost(SingleTon<PublicUIMgr>.Instance.GetSelectedAttribute(), _Num);
		int _PriceType = SingleTon<TableMgr>.Instance.GetAttributePriceType(SingleTon<PublicUIMgr>.Instance.GetSelectedAttribute(), _Num);
		// Buys only while the player holds at least the price in that currency and the level is
		// below the table maximum; otherwise the click only plays the sound.
		if(SingleTon<PlayerMgr>.Instance.GetItem(_PriceType) >= _Price && SingleTon<PlayerMgr>.Instance.GetAttributeLV(SingleTon<PublicUIMgr>.Instance.GetSelectedAttribute(), _Num) < SingleTon<TableMgr>.Instance.GetAttributeMax(SingleTon<PublicUIMgr>.Instance.GetSelectedAttribute(), _Num))
		{
			// The negative amount deducts the price before the level is raised.
			SingleTon<PlayerMgr>.Instance.SetItem(_PriceType, -_Price);
			SingleTon<PlayerMgr>.Instance.SetAttributeLV(SingleTon<PublicUIMgr>.Instance.GetSelectedAttribute(), _Num, 1);
			SetScreen();
		}
	}
}
