/// <summary>
/// The rewarded-video offers; each grants its own reward when the video is watched.
/// </summary>
public enum RewardPanelTypes
{
    NotEnoughtKeys,
    AddKey,
    FinishDoublePoints
}
