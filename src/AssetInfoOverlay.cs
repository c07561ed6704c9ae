/*
 * A popup that shows a localized icon, title, text and optional button for an item, and for shop
 * items also the purchase state. ShowInfoOverlay resets the fields, fills them and opens the
 * popup. ShowItemInfoOverlay also remembers the asset and lets SetIAP choose which purchase
 * controls to show when the platform has in-app purchases; otherwise it hides them all.
 * PressedClose uses the remembered asset and calls Kill on it when it is for sale but not on this
 * device.
 */
using Talnovo.UI.Localization;
using UnityEngine;
using UnityEngine.UI;

public class AssetInfoOverlay : Popup
{
    // IAP
    public Text alreadyPurchasedLabel;
    public Text priceLabel;
    public TalnovoIAPButton purchaseButton;
    public TalnovoIAPButton restoreButton;

    public NewUIImage icon;
    public Text title;
    public Text text;
    public Text button;

    X_Asset removeAssetAfterClosing;
    X_Asset asset;

    string buttonMethod;

    public NewUICanvasGroup loadingOverlay;

	public override void Initialization(Game game)
	{
		base.Initialization(game);
	}

    public void ShowInfoOverlay(Sprite icon, string title, string text, string buttonText = "", string buttonMethod = "")
	{
		Reset();
		SetIcon(icon);
		SetText(text);
		SetTitle(title);
		SetButton(buttonText, buttonMethod);
		ShowPopup();
	}
    
    public void ShowItemInfoOverlay(X_Asset asset, Sprite icon, string title, string text, string buttonText = "", string buttonMethod = "", string slug = "")
	{
        this.asset = asset;
		ShowInfoOverlay(icon, title, text, buttonText, buttonMethod);

		if (TalnovoShop.inAppPurchasesAvailabeOnThisPlatform()) 
		{
			SetIAP (slug);
		} 
		else 
		{
			HideIAPButtonPurchase();
			HideIAPButtonRestore();
            HideIAPAlreadyPurchased();
		}
	}

	public void ShowIAPButtonPurchase()
    {
		if (priceLabel != null) 
		{
			priceLabel.gameObject.SetActive (true);
		}
        if (purchaseButton != null) 
        {
            purchaseButton.gameObject.SetActive (true);
        }
    }

	public void HideIAPButtonPurchase()
    {
		if (priceLabel != null) 
		{
			priceLabel.gameObject.SetActive (false);
		}
        if (purchaseButton != null) 
        {
            purchaseButton.gameObject.SetActive (false);
        }
    }

	public void ShowIAPButtonRestore()
    {
        if (restoreButton != null) 
        {
            restoreButton.gameObject.SetActive (true);
        }
    }

	public void HideIAPButtonRestore()
    {
        if (restoreButton != null) 
        {
            restoreButton.gameObject.SetActive (false);
        }
    }

	public void ShowIAPAlreadyPurchased()
    {
		if (alreadyPurchasedLabel != null) 
		{
			alreadyPurchasedLabel.gameObject.SetActive (true);
		}
    }

	public void HideIAPAlreadyPurchased()
    {
		if (alreadyPurchasedLabel != null) 
		{
			alreadyPurchasedLabel.gameObject.SetActive (false);
		}
    }

	public void SetIAP (string slug)
    {
		// Everything starts hidden, so each branch below only turns on what applies.
		HideIAPButtonPurchase();
		HideIAPButtonRestore();
        HideIAPAlreadyPurchased();
        
		if (!string.IsNullOrEmpty(slug))
		{
			if (TalnovoShop.IsAssetForSale(slug))
			{
				// There are three cases. An item owned on this device shows the already-purchased
				// label. An item bought but not on this device shows only Restore. Otherwise
				// Restore is shown, the purchase button gets this product ID, the price label gets
				// a currency code plus the localized price, and Purchase appears only if the shop
				// allows buying.
				if (TalnovoShop.IsAssetOnThisDevice(slug))
				{
					alreadyPurchasedLabel.text = LocalizationManager.instance.GetLocalizedValue("You have already purchased") + " " + TalnovoShop.GetProductData(slug).localizedTitle;
					ShowIAPAlreadyPurchased();
				}
				else if (TalnovoShop.HasAssetBeenPurchased(slug))
				{
					ShowIAPButtonRestore();
				}
				else
				{
					ShowIAPButtonRestore();
					purchaseButton.productID = slug;
					if (priceLabel != null) 
					{
						priceLabel.text = TalnovoShop.GetProductData(slug).isoCurrencyCode + " " + TalnovoShop.GetProductData(slug).localizedPriceString;
					}
					if (TalnovoShop.CanPurchase(slug))
					{
						ShowIAPButtonPurchase();
					}
				}
			}
		}
		else
		{
			Debug.LogWarning("The item has no slug.");
		}
    }

	public void SetIcon(Sprite sprite)
	{
		icon.image.sprite = sprite;
	}

	public void SetTitle(string title)
	{
		// Title and text are passed as localization keys, not shown verbatim.
		this.title.text = LocalizationManager.instance.GetLocalizedValue(title);
	}

	public void SetText(string text)
	{
		this.text.text = LocalizationManager.instance.GetLocalizedValue(text);
	}

	public void SetButton(string buttonText, string buttonMethod)
	{
		// Only an exactly empty method hides the button; null takes the enabled branch. The method
		// name is only stored here.
		if (buttonMethod == string.Empty)
		{
			button.enabled = false;
		}
		else
		{
			button.enabled = true;
			button.text = LocalizationManager.instance.GetLocalizedValue(buttonText);
			this.buttonMethod = buttonMethod;
		}
	}

	public void Reset()
	{
		icon.image.sprite = null;
		title.text = string.Empty;
		text.text = string.Empty;
		button.text = string.Empty;
		buttonMethod = string.Empty;
	}

    public void PressedClose()
	{
        if (asset)
        {
            // Kill runs only for an unowned sale item. The asset reference is then cleared, so a
            // later close does nothing to it.
            if (TalnovoShop.IsAssetForSale(asset.slug) && !TalnovoShop.IsAssetOnThisDevice(asset.slug))
            {
                asset.Kill();
            }
            asset = null;
        }
        FadeOut(0f);
	}
}
