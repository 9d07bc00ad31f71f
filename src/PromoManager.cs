/*
 * Shows a promo panel for a requester and hands control back when it is dismissed. ShowPromo
 * stores the IShowPromo and opens the panel. A click, which also opens _promoUrl, or a close
 * reports to analytics when present, hides the panel and calls the requester back.
 */
using UnityEngine;

/// <summary>
/// Shows the scene's promo panel; a click opens the promoted address.
/// </summary>
public class PromoManager : MonoBehaviour
{
    public static PromoManager Instance;
    public static bool PromoShown;

    [SerializeField] private GameObject _promoPanel;
    [SerializeField] private string _promoUrl;

    private IShowPromo _requester;

    void Awake()
    {
        Instance = this;
    }

    public void ShowPromo(IShowPromo requester)
    {
        _requester = requester;
        _promoPanel.SetActive(true);
    }

    public void OnPromoClick()
    {
        if (AnalyticManager.Instance)
            AnalyticManager.Instance.PromoClick();
        Application.OpenURL(_promoUrl);
        Hide();
    }

    public void OnPromoClose()
    {
        if (AnalyticManager.Instance)
            AnalyticManager.Instance.PromoClose();
        Hide();
    }

    private void Hide()
    {
        _promoPanel.SetActive(false);
        // _requester is only set in ShowPromo, so Hide relies on ShowPromo having run first.
        _requester.OnPromoClosed();
    }
}
