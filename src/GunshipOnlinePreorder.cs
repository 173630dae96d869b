/*
 * Shows either the preorder and restore buttons or the purchased text, depending on whether a
 * PlayerPrefs key exists. Button taps go to the app store, and a success stores the key and
 * redraws the display.
 */
using UnityEngine;

public class GunshipOnlinePreorder : MonoBehaviour {
    public GameObject txtIntro ;
    public GameObject btnPreOrder ;
    public GameObject btnRestorePurchase ;
    public GameObject txtPurchased ;
    public GameObject txtDoesntAllow ;
    public GameObject txtPurchaseFailed ;

    // ios store product id for pre-ordering Gunship Online
    public string iOS_product_id = "preorder1";
    public string gunshipOnlinePreorderKeyName = "gunship-online-ordered" ;
	public bool isDemoMode = true;

    void Start(){
		// The inspector value is replaced: demo mode is on exactly when an isDemoMode key is
		// stored, and then the product id gains a suffix, as in preorder1lite.
		isDemoMode = PlayerPrefs.HasKey("isDemoMode");
		if (isDemoMode){
			iOS_product_id += "lite";
		}
       checkPreorderStatus() ;
       txtDoesntAllow.renderer.enabled = false ;
       txtPurchaseFailed.renderer.enabled = false ;

    }

    void PreorderSucceed(){
        // Only the key's presence is checked, so the stored 1 could be any value.
        PlayerPrefs.SetInt(gunshipOnlinePreorderKeyName , 1);
        checkPreorderStatus();
    }

    void checkPreorderStatus(){
        if (PlayerPrefs.HasKey(gunshipOnlinePreorderKeyName)){
            btnPreOrder.SetActiveRecursively (false) ;
            btnRestorePurchase.SetActiveRecursively(false) ;

            txtPurchased.SetActiveRecursively(true) ;

            txtPurchased.renderer.enabled = true ;
            txtIntro.SetActiveRecursively (false) ;
        } else {
            btnPreOrder.SetActiveRecursively (true) ;
            btnRestorePurchase.SetActiveRecursively (true) ;

            txtPurchased.SetActiveRecursively(false) ;
            
            txtIntro.SetActiveRecursively (true) ;
        }
    }

    void PurchaseFailed(){
        // The failure text and its children receive TouchTap with "preorder", and then the display
        // is redrawn from the stored key.
        txtPurchaseFailed.BroadcastMessage("TouchTap" , "preorder") ;
        checkPreorderStatus() ;
    }

    void TouchTap(string name){
        // The store answers whether the product is paid for; a restore finds an earlier purchase.
        if (name == btnPreOrder.name){
            if (!AppStore.canMakePayments){
                // When payments are disabled, only the warning text appears, with neither success
                // nor failure handling.
                txtDoesntAllow.renderer.enabled = true ;
            } else if (AppStore.Purchase(iOS_product_id)){
                PreorderSucceed();
            } else {
                PurchaseFailed();
            }
        }
        if (name == btnRestorePurchase.name){
            if (AppStore.Restore(iOS_product_id)) PreorderSucceed();
            else PurchaseFailed();
        }
    }

}
