using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Menu scene controller: opens the case roulette, shows its prize, and shows the stats after a
/// round.
/// </summary>
public class MenuManager : MonoBehaviour
{
    public static MenuManager Instance;

    public RewardedAdPanelScript VideoAdPanel;
    [SerializeField] private CasesPanel _casesPanel;
    [SerializeField] private OpenCaseScript _roulette;
    [SerializeField] private GameObject _statsPanel;
    [SerializeField] private Text _scoreText;
    [SerializeField] private Text _killsText;

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        // Set by GameManager.Menu when a round sends the player back here.
        if (PlayerData.ShowStats)
        {
            _scoreText.text = PlayerData.Score.ToString();
            _killsText.text = PlayerData.Kills.ToString();
            _statsPanel.SetActive(true);
            PlayerData.ShowStats = false;
        }
    }

    public void OpenCase()
    {
        _roulette.gameObject.SetActive(true);
    }

    public void OnWinItem(Sprite itemImage, string itemText)
    {
        _roulette.gameObject.SetActive(false);
        if (string.IsNullOrEmpty(itemText))
            _casesPanel.ShowWinItem(itemImage);
        else
            _casesPanel.ShowWinItem(itemImage, itemText);
        _casesPanel.Reset();
    }
}
