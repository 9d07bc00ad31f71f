/*
 * Menu panel for opening cases. It shows the case and key counts, opens a case through MenuManager
 * when a key is available, and otherwise offers a rewarded video. It passes itself as the
 * requester so the video panel can call back OnRewardedPanelClosed, which refreshes the counts.
 */
using UnityEngine;
using UnityEngine.UI;

public class CasesPanel : MonoBehaviour, IShowVideo {

    public Text CasesCountText;
    public Text KeysCountText;
    public Button OpenButton;
    public GameObject WinPanel;
    public Image WinItemImage;
    public Text WinItemText;
    public Animator CaseAnim;

    void OnEnable()
    {
        Reset();
        if (AnalyticManager.Instance)
            AnalyticManager.Instance.CasesPanelOpened();
    }

    public void Reset()
    {
        CasesCountText.text = PlayerData.CaseCount.ToString();
        KeysCountText.text = PlayerData.KeysCount.ToString();
        // The button needs at least one case to be enabled, while OnOpen separately needs at least
        // one key.
        OpenButton.interactable = PlayerData.CaseCount > 0;
    }

    public void OnOpen()
    {
        if (PlayerData.KeysCount > 0)
            MenuManager.Instance.OpenCase();
        else
            ShowNotEnoughtPanel();
    }

    private void ShowNotEnoughtPanel()
    {
        MenuManager.Instance.VideoAdPanel.ShowPanel(RewardPanelTypes.NotEnoughtKeys, this);
    }

    public void ShowAdditionalKeysPanel()
    {
        MenuManager.Instance.VideoAdPanel.ShowPanel(RewardPanelTypes.AddKey, this);
    }

    public void ShowWinItem(Sprite itemImage)
    {
        CaseAnim.SetTrigger("Open");
        
        WinPanel.SetActive(true);
        WinItemImage.sprite = itemImage;
        // The single-argument form hides the caption, and the two-argument form below calls this
        // one and then turns the caption back on.
        WinItemText.gameObject.SetActive(false);
    }

    public void ShowWinItem(Sprite itemImage, string itemText)
    {
        ShowWinItem(itemImage);
        WinItemText.gameObject.SetActive(true);
        WinItemText.text = itemText;
    }

    public void DisableWinPanel()
    {
        WinPanel.SetActive(false);

        CaseAnim.SetTrigger("Close");
    }

    public void OnRewardedPanelClosed()
    {
        Reset();
    }
}
