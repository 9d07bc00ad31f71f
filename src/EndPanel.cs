/*
 * Shows the end-of-round result: it picks the win or loss label, shows the player's old level,
 * progress and score, then commits the round's score and exp to PlayerData and animates the
 * display toward the new values. ShowEndPanel works out how many levels' worth of slider progress
 * the gain is. Update then steps a state machine from Level to Score to End. The Level stage
 * begins through StartAnim one second after ShowEndPanel on a loss, or one second after
 * ShowNewCasePanel(false) on a win.
 */
using UnityEngine;
using UnityEngine.UI;

public class EndPanel : MonoBehaviour, IShowPromo
{
    private const float ProgressAnimTime = 1f;
    private const float ScoreAnimTime = 1.46f;
    [SerializeField]
    private Text _endLabel;
    [SerializeField]
    private CustomSlider _levelProgressSlider;
    [SerializeField]
    private Text _levelText;
    [SerializeField]
    private Text _scoreText;
    [SerializeField]
    private GameObject _newCasePanel;
    [SerializeField]
    private GameObject _mainPanel;

    private int _scoreToAdd;

    private float _scoreCounter;

    private float _progressToAdd;

    private bool _isScoreGained;

    private float _progressAnimTimer;
    private float _scoreAnimTimer;

    private States _state;

    public void ShowEndPanel(bool win, int score)
    {
        // Start keeps Update idle until StartAnim moves the state to Level.
        _state = States.Start;
        _scoreToAdd = score;
        gameObject.SetActive(true);
        if (win)
        {
            PlayerData.CaseCount++;
            ShowNewCasePanel(true);
            if (SoundManager.Instance)
            {
                SoundManager.Instance.PlaySound(SoundManager.SoundName.Prize);
            }
        }

        _endLabel.text = LocalizationManager.GetText(win ? LocalizationManager.TextItems.CTWin : LocalizationManager.TextItems.TerWin);
        _levelText.text = PlayerData.CurrentLevel.ToString();
        _levelProgressSlider.SetValue(PlayerData.CurrentLevelProgress);
        // The text and the counter take the old score before Score is raised, so the animation
        // counts up from it.
        _scoreText.text = PlayerData.Score.ToString();
        _scoreCounter = PlayerData.Score;
        PlayerData.Score += _scoreToAdd;

        _progressToAdd = 0;

        // The walk reads CurrentLevel and CurrentLevelExp from the old Exp, which is why Exp is
        // raised only after it. Example: old Exp 150 is level 2 with 50 of its 200 done. A gain of
        // 300 fills 150/200 = 0.75 of level 2, then 150 of level 3's 300 adds 0.5, so
        // _progressToAdd is 1.25.
        int currLv = PlayerData.CurrentLevel;
        int scoreTemp = _scoreToAdd;
        while(true)
        {
            int lvlScore = PlayerData.GetExpByLvl(currLv) - (currLv == PlayerData.CurrentLevel ? PlayerData.CurrentLevelExp : 0);
            scoreTemp -= lvlScore;
            if (scoreTemp <= 0)
            {
                _progressToAdd += (scoreTemp + lvlScore) / (float) PlayerData.GetExpByLvl(currLv);
                break;
            }
            // Each full level crossed counts against its own size.
            _progressToAdd += lvlScore / (float)PlayerData.GetExpByLvl(currLv);
            currLv++;
        }

        _scoreAnimTimer = ScoreAnimTime;
        _progressAnimTimer = ProgressAnimTime;
        PlayerData.Exp += _scoreToAdd;
        if (!win)
        {
            Invoke("StartAnim", 1);
        }
    }

    private void StartAnim()
    {
        _state = States.Level;
    }

    private void Update()
    {
        switch (_state)
        {
            case States.Level:
                _progressAnimTimer -= Time.deltaTime;
                if (_progressAnimTimer <= 0)
                {
                    // When the timer runs out, the slider and level text are set to the real
                    // values, which covers any drift from frame timing.
                    _state = States.Score;
                    _levelProgressSlider.SetValue(PlayerData.CurrentLevelProgress);
                    _levelText.text = PlayerData.CurrentLevel.ToString();
                    if (SoundManager.Instance)
                    {
                        SoundManager.Instance.PlaySound(SoundManager.SoundName.ScoreCounting);
                    }
                }
                else
                {
                    // The step is spread so the total over ProgressAnimTime comes to about
                    // _progressToAdd; each time IncreaseValue returns true, the shown level goes
                    // up by one.
                    if (_levelProgressSlider.IncreaseValue(Time.deltaTime * _progressToAdd / ProgressAnimTime))
                    {
                        // Parses the number that this class itself wrote into the level text.
                        int currLv = int.Parse(_levelText.text);
                        _levelText.text = (currLv + 1).ToString();
                        if (SoundManager.Instance)
                        {
                            SoundManager.Instance.PlaySound(SoundManager.SoundName.LevelUp);
                        }
                    }
                }
                break;
            case States.Score:
                _scoreAnimTimer -= Time.deltaTime;
                if (_scoreAnimTimer <= 0)
                {
                    _state = States.End;
                    _scoreText.text = PlayerData.Score.ToString();
                    // PromoShown is set here, so the promo is offered at most once while the flag
                    // stays true.
                    if (PromoManager.Instance && !PromoManager.PromoShown)
                    {
                        PromoManager.Instance.ShowPromo(this);
                        PromoManager.PromoShown = true;
                    }
                }
                else
                {
                    _scoreCounter += (_scoreToAdd * Time.deltaTime) / ScoreAnimTime;
                    _scoreText.text = ((int)_scoreCounter).ToString();
                }
                break;
        }
    }

    public void ShowNewCasePanel(bool show)
    {
        _newCasePanel.SetActive(show);
        _mainPanel.SetActive(!show);
        // Hiding the new-case panel is what starts the animation on a win, since ShowEndPanel only
        // schedules it on a loss.
        if (!show)
        {
            Invoke("StartAnim", 1);
        }
    }

    public void OnPromoClosed()
    {
        
    }

    private enum States
    {
        Start,
        Level,
        Score,
        End
    }
}
