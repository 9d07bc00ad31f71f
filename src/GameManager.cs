/*
 * Runs one round of play. The round starts in the paused shop and play begins when the shop
 * closes. Kills, score, health and armor are tracked from events sent by other scripts, and the
 * round ends on the last kill or the player's death. Ending saves progress to PlayerData, waits
 * _endDelay, then offers the double-points panel, and that panel's closing call,
 * OnRewardedPanelClosed, shows the end panel. Time.timeScale holds the pause state, so the paths
 * that leave Shop or Pause set it back to 1.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityStandardAssets.CrossPlatformInput;


/// <summary>
/// Implemented by screens that open a rewarded-ad panel and must react when it closes.
/// </summary>
public interface IShowVideo
{
    void OnRewardedPanelClosed();
}

public class GameManager : MonoBehaviour, IShowVideo
{
    public static GameManager Instance;

    [SerializeField] private GameObject _gamePanel;
    [SerializeField] private GameObject _pausePanel;
    [SerializeField] private GameObject _shopPanel;
    [SerializeField] private GameObject _settingPanel;
    [SerializeField] private EndPanel _endPanel;
    public RewardedAdPanelScript VideoAdPanel;
    public DoubleRewardPanelScript DoubleRewardPanel;
    [SerializeField] private UnityEngine.UI.Text _roundText;
    [SerializeField] private UnityEngine.UI.Text _enemyCountText;
    [SerializeField] private UnityEngine.UI.Text _healthText;
    [SerializeField] private UnityEngine.UI.Text _armorText;
    [SerializeField] private UnityEngine.UI.Text _bulletsText;
    [SerializeField] private WeaponButton[] _weaponButtons;
    [SerializeField] private TouchPad _touchPad;
    private GameState _state;

    private int _kills = 0;
    private int _score;
    
    private float _lastHp;
    private float _lastArmor;

    private bool _win;
    private bool _isEnd;

    [SerializeField] private float _endDelay;
    [SerializeField] private int _scoreByKill;

    private bool _videoShown = false;

    void Awake()
    {
        // Set without the duplicate check that the persistent managers use, so the newest scene's
        // manager takes over.
        Instance = this; 
    }

    void Start()
    {
        SetSense();
        _roundText.text = PlayerData.Round.ToString();
        SwitchState((int)GameState.Shop);
    }

    public void OnShopClosed()
    {
        PlayerController.Instance.Init(); 
        // The health and armor shown on the HUD come from PlayerData, carried over from the
        // previous round or reset after a loss.
        _lastHp = PlayerData.RemainHealth;
        _lastArmor = PlayerData.RemainArmor;

        _healthText.text = ((int)_lastHp).ToString();
        _armorText.text = ((int)_lastArmor).ToString();
        foreach (var butt in _weaponButtons)
            butt.Init();

        OnWeaponButtonClicked(_weaponButtons.First(w => w.Type == WeaponType.Knife));

        SwitchState((int)GameState.Game);

        if (SoundManager.Instance)
            SoundManager.Instance.SetMusicClip(SoundManager.Instance.Gameclip);
    }

    /// <summary>
    /// Takes an int so UI events can call it. All three panels are hidden first and the chosen
    /// state shows one again; the settings panel is left alone.
    /// </summary>
    public void SwitchState(int state)
    {
        _state = (GameState)state;

        _gamePanel.SetActive(false);
        _pausePanel.SetActive(false);
        _shopPanel.SetActive(false);

        switch (_state)
        {
            case GameState.Game:
                Game();
                break;
            case GameState.Shop:
                Shop();
                break;
            case GameState.Pause:
                Pause();
                break;
        }
    }

    private void Game()
    {
        Time.timeScale = 1;
        _gamePanel.SetActive(true);

        if (SoundManager.Instance)
            SoundManager.Instance.ResumePausedAudio();
    }

    private void Shop()
    {
        Time.timeScale = 0;
        _shopPanel.SetActive(true);
    }

    private void Pause()
    {
        Time.timeScale = 0;
        _pausePanel.SetActive(true);

        if (SoundManager.Instance)
            SoundManager.Instance.PauseAllAudio();
        if (AdsManager.Instance)
            AdsManager.Instance.ShowInterstitial();
    }

    public void ShowSettings(bool show)
    {
        _settingPanel.SetActive(show);
    }

    void End(bool win)
    {
        // Both the last kill and the player's death can reach here, and this flag lets the first
        // one win and blocks later events.
        if (_isEnd)
            return;

        _isEnd = true;
        
        PlayerController.Instance.OnEnd(win);
        if(!win) Spawner.Instance.OnEnd();

        // Set back to 1 so the Invoke below, which runs on scaled time, fires.
        Time.timeScale = 1;
        _win = win;
        PlayerData.Kills += _kills;

        if (AnalyticManager.Instance)
            AnalyticManager.Instance.RoundFinished(_win, PlayerData.Round);

        if (win)
        {
            // A win carries the remaining health and armor into the next round, while a loss
            // resets to 100 health, no armor and round 1.
            PlayerData.RemainHealth = _lastHp;
            PlayerData.RemainArmor = _lastArmor;
            PlayerData.Round++;
        }
        else
        {
            PlayerData.RemainHealth = 100;
            PlayerData.RemainArmor = 0;
            PlayerData.Round = 1;
            
        }
        Invoke("PerformEnd", _endDelay);
        
        if (SoundManager.Instance)
        {
            SoundManager.Instance.MusicSource.Pause();
            SoundManager.Instance.PlaySound(win ? SoundManager.SoundName.Win : SoundManager.SoundName.Lose);
        }
    }

    private void PerformEnd()
    {
        // _score is the kill score; for example, 12 kills at a _scoreByKill of 50 gives 600,
        // offered as 1200.
        DoubleRewardPanel.ShowPanel(RewardPanelTypes.FinishDoublePoints, this, _score);
        if (SoundManager.Instance)
            SoundManager.Instance.PauseAllAudio();
    }

    public void Menu()
    {
        Time.timeScale = 1;
        PlayerData.ShowStats = true;
        SceneManager.LoadScene("Menu");
    }

    public void SenseChanged(float value)
    {
        PlayerData.ControlsSense = value;
        SetSense();
    }

    private void SetSense()
    {
        // Both axes use the stored value divided by 5, so 10 gives a sensitivity of 2.
        _touchPad.Xsensitivity = PlayerData.ControlsSense / 5f;
        _touchPad.Ysensitivity = PlayerData.ControlsSense / 5f;
    }

    public void IncreaseScoreByAd()
    {
        // Marks the video as watched so that no interstitial follows it.
        _videoShown = true;
        _score *= 2;
    }

    public void OnRewardedPanelClosed()
    {
        _endPanel.ShowEndPanel(_win, _score);
        // An interstitial is shown only after a win where the doubling video was not watched.
        if (_videoShown || !_win)
            return;
        if (AdsManager.Instance)
            AdsManager.Instance.ShowInterstitial();
    }

    public void SetEnemyCountUi(int count)
    {
        _enemyCountText.text = count.ToString();
    }

    public void SetBulletsCountUi(int count)
    {
        _bulletsText.text = count.ToString();
    }

    
    #region EventsFromManager

    public void OnEnemyDied(int enemiesRemain)
    {
        // Kills after the round has ended are not counted.
        if (_isEnd) return;
        _kills++;
        _score += _scoreByKill;
        SetEnemyCountUi(enemiesRemain);
        if(enemiesRemain <= 0)
            End(true);
    }

    public void OnPlayerDamaged(float hpRemains, float armorRemains)
    {
        if (_isEnd) return;

        // Armor arrives below zero when a hit exceeds it, so it is clamped to 0 for display and
        // for carrying into the next round.
        _lastArmor = armorRemains < 0 ? 0 : armorRemains;
        _lastHp = hpRemains;

        _healthText.text = ((int)_lastHp).ToString();
        _armorText.text = ((int)_lastArmor).ToString();

        if (hpRemains <= 0)
            End(false);
    }

    public void OnWeaponButtonClicked(WeaponButton button)
    {
        // Enables only the clicked button and disables the rest.
        foreach (var item in _weaponButtons)
            item.Enable(item == button);
    }

    #endregion
}
