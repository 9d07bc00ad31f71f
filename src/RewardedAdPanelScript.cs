using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Panel that offers a rewarded video. The requester is told when the panel closes, whether or not
/// the reward was granted.
/// </summary>
public class RewardedAdPanelScript : MonoBehaviour
{
    public Text PanelTitle;
    public Text PanelText;

    protected IShowVideo _requester;
    protected RewardPanelTypes _rewardType;
    protected int _rewardPoints;

    public virtual void ShowPanel(RewardPanelTypes type, IShowVideo requester, int rewardPoints = 0)
    {
        _requester = requester;
        _rewardType = type;
        _rewardPoints = rewardPoints;
        bool addKey = type == RewardPanelTypes.AddKey;
        PanelTitle.text = LocalizationManager.GetText(addKey ? LocalizationManager.TextItems.AddKey : LocalizationManager.TextItems.NotEnoghtKeys);
        PanelText.text = LocalizationManager.GetText(addKey ? LocalizationManager.TextItems.AddKeyText : LocalizationManager.TextItems.NotEnoughtKeysText);
        gameObject.SetActive(true);

        if (AnalyticManager.Instance)
            AnalyticManager.Instance.RewardPanelShown(_rewardType);
    }

    public void OnWatchClick()
    {
        if (AnalyticManager.Instance)
            AnalyticManager.Instance.RewardTypeRequested(_rewardType);
        AdsManager.Instance.ShowRewardedVideo(this);
    }

    /// <summary>
    /// Called by AdsManager when the video has been watched: grants the reward and closes.
    /// </summary>
    public void OnVideoFinished()
    {
        if (_rewardType == RewardPanelTypes.FinishDoublePoints)
            GameManager.Instance.IncreaseScoreByAd();
        else
            PlayerData.KeysCount++;
        OnCloseClick();
    }

    public void OnCloseClick()
    {
        gameObject.SetActive(false);
        _requester.OnRewardedPanelClosed();
    }
}
