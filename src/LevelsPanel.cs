/*
 * A level-select panel: each time it is enabled it hides the info panel, shows the player's level
 * and may offer a promo. It then either loads the chosen scene or explains why it is locked,
 * logging each click to analytics.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class LevelsPanel : MonoBehaviour, IShowPromo
{
    [SerializeField]
    private GameObject _infoPanel;
    [SerializeField]
    private Text _infoText;
    [SerializeField]
    private Text _levelText;

    private void OnEnable()
    {
        _infoPanel.SetActive(false);
        _levelText.text = PlayerData.CurrentLevel.ToString();
        // This panel does not set PromoShown itself, unlike EndPanel.
        if (PromoManager.Instance && !PromoManager.PromoShown)
        {
            PromoManager.Instance.ShowPromo(this);
        }
    }

    public void LoadLevel(string levelName)
    {
        // Level_1 is always open, and Level_2 needs player level 5 or more; any other name only
        // shows the locked text.
        if (levelName == "Level_1" || (levelName == "Level_2" && PlayerData.CurrentLevel > 4))
        {
            SceneManager.LoadScene(levelName);
        }
        else
        {
            _infoText.text = LocalizationManager.GetText(levelName == "Level_2"
                ? LocalizationManager.TextItems.DustInfo
                : LocalizationManager.TextItems.SecretInfo);
            _infoPanel.SetActive(true);
        }

        // Without an AnalyticManager instance only the logging is skipped; the load or info panel
        // has already been handled.
        if (!AnalyticManager.Instance)
        {
            return;
        }
        switch (levelName)
        {
            case "Level_1":
                AnalyticManager.Instance.LevelClicked("Assault");
                break;
            case "Level_2":
                AnalyticManager.Instance.LevelClicked(PlayerData.CurrentLevel > 4 ? "Dust" : "Dust fail");
                break;
            default:
                AnalyticManager.Instance.LevelClicked("Secret");
                break;
        }
    }

    public void OnPromoClosed()
    {
    }
}
