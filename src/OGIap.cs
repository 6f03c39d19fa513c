using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// In-app purchases through the device's billing store. Off unless OGKey.EnableOGIap; every
/// purchase and restore ends through its delegate, unpaid when the store says so or when off.
/// </summary>
public class OGIap : Singleton<OGIap>
{
	public delegate void OnProductCompleteDelegate(string productId, bool isSuccess);

	private bool m_isInit = false;
	private List<OGIapProductData> m_productDataList = new List<OGIapProductData>();

	public bool LogEnabled { get; set; }

	public OnProductCompleteDelegate OnPurchaseProductComplete;
	public OnProductCompleteDelegate OnRestoreProductComplete;

	public void Init(string androidInAppBillingBase64EncodedRSAPublicKey, List<OGIapProductData> productDataList)
	{
		if (!OGKey.EnableOGIap)
		{
			if (LogEnabled)
			{
				Debug.Log("[OGIap] Disabled by OGKey.EnableOGIap");
			}
			return;
		}

		m_productDataList = productDataList;
		m_isInit = BillingStore.Connect(androidInAppBillingBase64EncodedRSAPublicKey);
	}

	public void PurchaseProduct(string productId)
	{
		if (!m_isInit)
		{
			Complete(OnPurchaseProductComplete, productId, false);
			return;
		}

		BillingStore.Purchase(productId, (bool isPaid) => Complete(OnPurchaseProductComplete, productId, isPaid));
	}

	/// <summary>
	/// Only non-consumables can be restored; each is reported with whether the store holds it.
	/// </summary>
	public void RestoreProducts()
	{
		foreach (OGIapProductData productData in m_productDataList)
		{
			if (!productData.isConsumable)
			{
				Complete(OnRestoreProductComplete, productData.productId, m_isInit && BillingStore.IsOwned(productData.productId));
			}
		}
	}

	public void _RegisterBackdoor()
	{
		OG.Backdoor.AddTitle("[ OGIap ]");

		foreach (OGIapProductData productData in m_productDataList)
		{
			string productId = productData.productId;
			OG.Backdoor.AddButton("Buy " + productId, () => PurchaseProduct(productId));
		}

		OG.Backdoor.AddButton("Restore", RestoreProducts);
	}

	// Private

	private void Complete(OnProductCompleteDelegate onComplete, string productId, bool isSuccess)
	{
		if (LogEnabled)
		{
			Debug.LogFormat("[OGIap] {0} success = {1}", productId, isSuccess);
		}

		if (onComplete != null)
		{
			onComplete(productId, isSuccess);
		}
	}
}
