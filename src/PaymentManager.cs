/*
 * Connects the Android in-app billing manager to the game's premium unlock. init registers
 * purchase, consume and setup listeners and then loads the store; once setup succeeds, the setup
 * listener is removed and product details are requested. A successful purchase, or a response
 * saying the item is already owned, activates the pro version through MenuController. A successful
 * consume clears the saved proVer flag. All members are static, so calling init more than once
 * adds the listeners again.
 */
using UnityEngine;

public class PaymentManager : MonoBehaviour 
{
	/// <summary>
	/// Billing response code treated as a completed purchase, so an earlier owner is unlocked
	/// again.
	/// </summary>
	private const int ITEM_ALREADY_OWNED = 7;
	private static bool _isInited = false;
	
	public void Start()
	{
		init();
	}
	
	public static void init()
	{
		// Listeners are added before loadStore so the setup-finished event can't arrive unheard.
		Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_purchased", OnProductPurchased);
		Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_product_consumed", OnProductConsumed);
		Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_billing_setup_finished", OnBillingConnected);
		Singleton<AndroidInAppPurchaseManager>.instance.loadStore();

	}
	
	public static void purchasePremium()
	{
		// Both purchase and consume act on the single product id "premium".
		Singleton<AndroidInAppPurchaseManager>.instance.purchase("premium");
	}

	public static void consume()
	{
		Singleton<AndroidInAppPurchaseManager>.instance.consume("premium");
	}
	
	public static bool isInited
	{
		get
		{
			return _isInited;
		}
	}

	private static void OnProcessingPurchasedProduct(GooglePurchaseTemplate purchase) {
		MenuController.menu.ActivePro();
	}
	
	
	private static void OnProcessingConsumeProduct(GooglePurchaseTemplate purchase) {
		DataController.data.proVer = false;
		DataController.data.Save();
	}


	private static void OnProductPurchased(CEvent e) { 
		BillingResult result = e.data as BillingResult;
		if(result.isSuccess) {
			OnProcessingPurchasedProduct(result.purchase);
		} else if(result.response == ITEM_ALREADY_OWNED) {
			OnProcessingPurchasedProduct(result.purchase);
		}
		
		Debug.Log("Purchased Responce: " + result.response.ToString() + " " + result.message);
	}
	
	
	private static void OnBillingConnected(CEvent e) {
		BillingResult result = e.data as BillingResult;
		// Setup listener removes itself so it handles only the first result.
		Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener("on_billing_setup_finished", OnBillingConnected);
		if(result.isSuccess) {
			Singleton<AndroidInAppPurchaseManager>.instance.retrieveProducDetails();
			Singleton<AndroidInAppPurchaseManager>.instance.addEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
		}
	}
	
	private static void OnRetriveProductsFinised(CEvent e) {
		BillingResult result = e.data as BillingResult;
		Singleton<AndroidInAppPurchaseManager>.instance.removeEventListener("on_retrieve_produc_finished", OnRetriveProductsFinised);
	}
	
	private static void OnProductConsumed(CEvent e) {
		BillingResult result = e.data as BillingResult;
		if(result.isSuccess){
			OnProcessingConsumeProduct(result.purchase);
		} else {

		}
	
	}
}
