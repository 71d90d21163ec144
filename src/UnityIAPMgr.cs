/*
 * Registers each non-empty SKU from four store tables as a consumable with Unity IAP, then buys
 * products through a stored callback and SKU. ProcessPurchase parses the receipt's Payload and
 * verifies its json against its signature using the configured public key. The callback runs only
 * when both the product id and the json productId match the stored SKU. In the editor, Purchase
 * runs the callback at once, without a store. SetUnityIAP must run first, because Purchase and
 * RestorePurchase rely on what OnInitialized stores.
 */
using UnityEngine;
using UnityEngine.Purchasing;
using SimpleJSON;

public class UnityIAPMgr : SingleTon<UnityIAPMgr>, IStoreListener
{

	private GoogleSignatureVerify _GSV;

	private IStoreController _StoreController;
	private IExtensionProvider _StoreExtensionProvider;

	private System.Action _OnFinished;
	private string _Sku;

	// 영수증 검증을 위한 Public Key 가져오기
	public void SetUnityIAP()
	{
		_GSV = new GoogleSignatureVerify(SingleTon<ConfigMgr>.Instance.GetPublicKey());

		ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

		// Store tables 0 through 3 are scanned, and empty SKUs are skipped so that no blank
		// product id is added.
		for(int i=0; i<4; i++)
		{
			for(int j=0; j<SingleTon<TableMgr>.Instance.GetStoreCnt(i); j++)
			{
				if(SingleTon<TableMgr>.Instance.GetStoreSKU(i, j) != string.Empty)
				{
					builder.AddProduct(SingleTon<TableMgr>.Instance.GetStoreSKU(i, j), ProductType.Consumable);
				}
			}
		}

		UnityPurchasing.Initialize(this, builder);
	}

	public void OnInitialized(IStoreController _Controller, IExtensionProvider _Extenstions)
	{
		_StoreController = _Controller;
		_StoreExtensionProvider = _Extenstions;
	}

	public void OnInitializeFailed(InitializationFailureReason _Error)
	{
		_StoreController = null;
		_StoreExtensionProvider = null;
	}

	// iOS에서 구매 내역 복원
	public void RestorePurchase()
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			_StoreExtensionProvider.GetExtension<IAppleExtensions>().RestoreTransactions(OnTransactionRestored);
		}
	}

	public void OnTransactionRestored(bool _Success)
	{

	}

	public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs _Args)
	{
		// The waiting popup is closed first, whatever the verification result.
		SingleTon<WaitingMgr>.Instance.Close();

		JSONNode Receipt = JSON.Parse(_Args.purchasedProduct.receipt);
		JSONNode Payload = JSON.Parse(Receipt["Payload"]);

		if(_GSV.Verify(Payload["json"], Payload["signature"]))
		{
			JSONNode PurchaseData = JSON.Parse(Payload["json"]);

			if(PurchaseData != null
				&& _Args.purchasedProduct.definition.id == _Sku
				&& PurchaseData["productId"].Value == _Sku)
			{
				_OnFinished();
			}
		}

		// Complete is returned whether or not verification passed, so the store treats the
		// purchase as finished either way.
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed(Product _Product, PurchaseFailureReason _Error)
	{
		SingleTon<WaitingMgr>.Instance.Close();
	}

	// 구매 시작
	public void Purchase(System.Action _OnFinished, string _Sku)
	{
		this._OnFinished = _OnFinished;
		this._Sku = _Sku;

		if(!Application.isEditor == true)
		{
			SingleTon<WaitingMgr>.Instance.Show();

			_StoreController.InitiatePurchase(_StoreController.products.WithID(_Sku));
		}
		else
		{
			_OnFinished();
		}
	}

	public void OnFinish()
	{
		_OnFinished();
	}
}
