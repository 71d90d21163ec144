/*
 * One row of the store's scroll list for StoreMgr's selected tab at index _Num. SetScreen reads
 * the product, limits and price from the table. Update refreshes the used/max count and the
 * recharge countdown every frame and covers exhausted rows. A click pays by ad, by in-app purchase
 * or with an in-game item, and each path ends in Give.
 */
using UnityEngine;

public class StoreItem : DynamicScrollItem
{
  public UILabel[]    _Label;
  public UITexture[]  _Texture;
  public GameObject   _Cover;

  /// <summary>
  /// A negative _ResetItemIDX or _ChargeItemIDX means the row has no limit of that kind; Update,
  /// CheckButton and Give all test for this.
  /// </summary>
  private int         _ProductIDX;
  private int         _ResetItemIDX;
  private int         _ChargeItemIDX;



  void Update()
  {
    if (_ResetItemIDX < 0)
    {
      _Label[2].text = string.Empty;
    }
    else
    {
      _Label[2].text = string.Format("{0}/{1}", SingleTon<PlayerMgr>.Instance.GetResetItem(_ResetItemIDX), SingleTon<TableMgr>.Instance.GetResetItemMax(_ResetItemIDX));
    }
    if (_ChargeItemIDX < 0 || SingleTon<PlayerMgr>.Instance.GetChargeItem(_ChargeItemIDX) > 0)
    {
      _Label[3].text = string.Empty;
    }
    else
    {
      // The countdown is the charge interval minus the time since the last charge, e.g. interval
      // 3600 with 600 elapsed gives 3000. It is shown only when no charge is left.
      _Label[3].text = string.Format("{0}", SingleTon<SystemMgr>.Instance.GetTime(SingleTon<TableMgr>.Instance.GetChargeItemTime(_ChargeItemIDX) - (SingleTon<SystemMgr>.Instance.GetTimestamp() - SingleTon<PlayerMgr>.Instance.GetChargeItemTime(_ChargeItemIDX)), 3));
    }
    CheckButton();
  }



  public override void SetScreen()
  {
    _ProductIDX = SingleTon<TableMgr>.Instance.GetStoreProductIDX(SingleTon<StoreMgr>.Instance.GetSelected(), _Num);
    _ResetItemIDX = SingleTon<TableMgr>.Instance.GetStoreResetItemIDX(SingleTon<StoreMgr>.Instance.GetSelected(), _Num);
    _ChargeItemIDX = SingleTon<TableMgr>.Instance.GetStoreChargeItemIDX(SingleTon<StoreMgr>.Instance.GetSelected(), _Num);
    int _CostType = SingleTon<TableMgr>.Instance.GetStoreCostType(SingleTon<StoreMgr>.Instance.GetSelected(), _Num);
    int _CostValue = SingleTon<TableMgr>.Instance.GetStoreCostValue(SingleTon<StoreMgr>.Instance.GetSelected(), _Num);

    _Texture[0].mainTexture = SingleTon<ResourceMgr>.Instance.GetTexture("Product", _ProductIDX);

    _Label[0].text = string.Format("{0}", SingleTon<TableMgr>.Instance.GetLanguage(_Label[0], SingleTon<TableMgr>.Instance.GetStoreName(SingleTon<StoreMgr>.Instance.GetSelected(), _Num)));
    // Cost type -2 is an ad with fixed text and -1 is real money shown with a dollar sign. Any
    // other value is an item index whose icon sits before the amount, so the label shifts right.
    switch (_CostType)
    {
      case -2:
        _Texture[1].mainTexture = null;
        _Label[1].text = SingleTon<TableMgr>.Instance.GetLanguage(_Label[1], 129);
        _Label[1].transform.localPosition = Vector3.zero;
        break;
      case -1:
        _Texture[1].mainTexture = null;
        _Label[1].text = string.Format("$ {0}", _CostValue);
        _Label[1].transform.localPosition = Vector3.zero;
        break;
      default:
        _Texture[1].mainTexture = SingleTon<ResourceMgr>.Instance.GetTexture("Item", _CostType);
        _Label[1].text = string.Format("{0}", _CostValue);
        _Label[1].transform.localPosition = new Vector3(10f, 0f, 0f);
        break;
    }
  }

  private void CheckButton()
  {
    // The row is covered when the reset counter has reached its max (e.g. 3 of 3) or no charges
    // remain.
    if ((_ResetItemIDX >= 0 && SingleTon<PlayerMgr>.Instance.GetResetItem(_ResetItemIDX) >= SingleTon<TableMgr>.Instance.GetResetItemMax(_ResetItemIDX)) ||
         (_ChargeItemIDX >= 0 && SingleTon<PlayerMgr>.Instance.GetChargeItem(_ChargeItemIDX) <= 0))
    {
      _Cover.SetActive(true);
    }
    else
    {
      _Cover.SetActive(false);
    }
  }

  private void OnClick()
  {
    SingleTon<SystemMgr>.Instance._FX[0].Play();

    // Covered rows still play the click sound but start no purchase.
    if (!_Cover.activeSelf)
    {
      switch (SingleTon<TableMgr>.Instance.GetStoreCostType(SingleTon<StoreMgr>.Instance.GetSelected(), _Num))
      {
        case -2:
          SingleTon<ADColonyMgr>.Instance.ShowAD(Give);
          break;
        case -1:
          SingleTon<UnityIAPMgr>.Instance.Purchase(Give, SingleTon<TableMgr>.Instance.GetStoreSKU(SingleTon<StoreMgr>.Instance.GetSelected(), _Num));
          break;
        default:
          // Item purchases open a two-button popup that is given Buy as its callback.
          SingleTon<TwoButtonMgr>.Instance.Show(null, Buy, 2, 127, 1, 0);
          break;
      }
    }
  }

  void Buy()
  {
    int _CostType = SingleTon<TableMgr>.Instance.GetStoreCostType(SingleTon<StoreMgr>.Instance.GetSelected(), _Num);
    int _CostValue = SingleTon<TableMgr>.Instance.GetStoreCostValue(SingleTon<StoreMgr>.Instance.GetSelected(), _Num);

    // Without enough of the cost item, nothing is charged and nothing is granted.
    if (SingleTon<PlayerMgr>.Instance.GetItem(_CostType) >= _CostValue)
    {
      SingleTon<PlayerMgr>.Instance.SetItem(_CostType, -_CostValue, true);
      Give();
    }
  }

  void Give()
  {
    int _ProductCategory = SingleTon<TableMgr>.Instance.GetProductCategory(_ProductIDX);
    int _ProductType = SingleTon<TableMgr>.Instance.GetProductType(_ProductIDX);
    int _ProductValue = SingleTon<TableMgr>.Instance.GetProductValue(_ProductIDX);

    // Each grant counts one use toward the reset limit and spends one charge before the product is
    // given.
    if (_ResetItemIDX >= 0)
    {
      SingleTon<PlayerMgr>.Instance.SetResetItem(_ResetItemIDX, 1, true);
    }

    if (_ChargeItemIDX >= 0)
    {
      SingleTon<PlayerMgr>.Instance.UseChargeItem(_ChargeItemIDX, 1);
    }

    // Category 0 adds items, 1 requests a gacha through the network manager, and 2 sets a speed
    // entry that expires _ProductValue after now. Other categories grant nothing.
    switch (_ProductCategory)
    {
      case 0:
        SingleTon<OneButtonMgr>.Instance.Show(null, 2, 137, 0);
        SingleTon<PlayerMgr>.Instance.SetItem(_ProductType, _ProductValue, true);
        break;
      case 1:
        SingleTon<NetworkMgr>.Instance.SelectGacha(_ProductType, _ProductValue);
        break;
      case 2:
        SingleTon<OneButtonMgr>.Instance.Show(null, 2, 137, 0);
        SingleTon<PlayerMgr>.Instance.SetSpeed(_ProductType, SingleTon<SystemMgr>.Instance.GetTimestamp() + _ProductValue, true);
        break;
    }
  }
}
