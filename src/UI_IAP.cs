/*
 * Switches an in-app purchase panel between four mutually exclusive windows. The four
 * single-window methods each activate one window and deactivate the other three without touching
 * obj. IAPWindowShow opens obj with every window off, and IAPWindowClose plays a close sound and
 * turns obj and every window off.
 */
using UnityEngine;

public class UI_IAP : MonoBehaviour {

	public GameObject obj;
	public GameObject window_thanks;
	public GameObject window_purchase;
	public GameObject window_receipt;
	public GameObject window_purchase_none;

	/// <summary>
	/// Show設定
	/// </summary>
	public void ThanksShow(){
		window_thanks.SetActive(true);
		window_purchase.SetActive(false);
		window_receipt.SetActive(false);
		window_purchase_none.SetActive(false);
	}
	public void PurchaseShow(){
		window_thanks.SetActive(false);
		window_purchase.SetActive(true);
		window_receipt.SetActive(false);
		window_purchase_none.SetActive(false);
	}
	
	public void ReceiptShow(){
		window_thanks.SetActive(false);
		window_purchase.SetActive(false);
		window_receipt.SetActive(true);
		window_purchase_none.SetActive(false);
	}

	public void PurchaseNoneShow(){
		window_thanks.SetActive(false);
		window_purchase.SetActive(false);
		window_receipt.SetActive(false);
		window_purchase_none.SetActive(true);
	}
	
	/// <summary>
	/// This method and IAPWindowClose are the only ones that change obj's active state.
	/// </summary>
	public void IAPWindowShow(){
		obj.SetActive(true);
		window_thanks.SetActive(false);
		window_purchase.SetActive(false);
		window_receipt.SetActive(false);
		window_purchase_none.SetActive(false);
	}
	
	public void IAPWindowClose(){
		AudioController.Play("btn_close");
		obj.SetActive(false);
		window_thanks.SetActive(false);
		window_purchase.SetActive(false);
		window_receipt.SetActive(false);
		window_purchase_none.SetActive(false);
	}
}
