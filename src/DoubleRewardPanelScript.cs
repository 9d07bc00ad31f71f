/*
 * Rewarded-ad panel that offers to double the end-of-round points. It fills the inherited
 * requester, type and points fields before showing itself.
 */
using UnityEngine;
using UnityEngine.UI;

public class DoubleRewardPanelScript : RewardedAdPanelScript {

    public Text PointsText;
    public Text DoublePointsText;

    public override void ShowPanel(RewardPanelTypes type, IShowVideo requester, int rewardPoints = 0)
    {
        _requester = requester;
        _rewardType = type;
        _rewardPoints = rewardPoints;
        PanelTitle.text = LocalizationManager.GetText(LocalizationManager.TextItems.DoublePoints);
        PanelText.text = LocalizationManager.GetText(LocalizationManager.TextItems.DoublePointsText);
        PointsText.text = _rewardPoints + " " + LocalizationManager.GetText(LocalizationManager.TextItems.Points);
        // Shows the current and doubled amounts side by side; for example, 150 points reads 150
        // and 300, each followed by the localized word for points.
        DoublePointsText.text = (_rewardPoints * 2f) + " " + LocalizationManager.GetText(LocalizationManager.TextItems.Points);
        gameObject.SetActive(true);

        if (AnalyticManager.Instance)
            AnalyticManager.Instance.RewardPanelShown(_rewardType);
    }
}
