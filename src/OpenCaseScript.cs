/*
 * Runs a case-opening roulette. On enable and on each start, it fills every child CaseItem with a
 * random prize, then scrolls the roller strips at a falling speed. StartRoulette spends a key and
 * a case and pauses the music. Update moves and wraps the rollers until the speed reaches zero,
 * then OnStop schedules PerformStopAction 1.5 s later to stop each CaseItem. Prizes come back
 * through TakeItemBonus by item index, and disabling mid-roll refunds the key and case.
 */
using UnityEngine;
using UnityEngine.UI;

public class OpenCaseScript : MonoBehaviour
{
    private const float WeaponChance = 0.15f;
    /// <summary>
    /// ItemSprites, ItemNames and ItemColors are parallel arrays: indices below 5 are non-weapon
    /// prizes, and 5 and up are weapons.
    /// </summary>
    private const int WeaponStartIndex = 5;
    public Sprite[] ItemSprites;
    public LocalizationManager.TextItems[] ItemNames;
    public Color[] ItemColors;

    private CaseItem[] _caseItems;

    [SerializeField]
    private Button _startButton;

    [SerializeField]
    private RectTransform _contentMask;
    [SerializeField]
    private RectTransform[] _rouletteRollers;

    private float _maskWidth;
    private float _rollerWidth;
    
    // Score bonus
    private int[] _scoreBonus = { 100, 500, 1000 };

    [SerializeField]
    private float _startRollingSpeed = 5000;
    [SerializeField]
    private float _speedDecreaseRate = 1000;

    private float _rollingSpeed;

    private bool _isRolling;

    private void Awake()
    {
        _caseItems = GetComponentsInChildren<CaseItem>();
        _maskWidth = _contentMask.rect.width;
        // The widths are read once here and used by the wrap logic in Update.
        _rollerWidth = _rouletteRollers[0].rect.width;
    }

    private void RandomizeItems()
    {
        for (int i = 0; i < _caseItems.Length; i++)
        {
            // Random.Range(0f, 1f) >= 0.85 picks a weapon about 15% of the time.
            bool takeWeapon = Random.Range(0f, 1f) >= (1 - WeaponChance);
            // Integer Random.Range excludes its upper bound, so weapons take 5 to
            // ItemSprites.Length - 1 and other prizes take 0 to 4.
            int indexToSet = takeWeapon ? Random.Range(WeaponStartIndex, ItemSprites.Length) : Random.Range(0, WeaponStartIndex);
            // Maps item index WeaponStartIndex.. to WeaponType from Mp5 on; an owned weapon is
            // swapped for a non-weapon prize.
            if (takeWeapon && PlayerData.GotWeapon((WeaponType)(indexToSet - WeaponStartIndex + (int)WeaponType.Mp5)))
            {
                indexToSet = Random.Range(0, WeaponStartIndex);
            }
            _caseItems[i].Init(indexToSet, ItemSprites[indexToSet],
                LocalizationManager.GetText(ItemNames[indexToSet]), ItemColors[indexToSet], this);
        }
    }

    private void OnEnable()
    {
        RandomizeItems();
        _startButton.interactable = true;
    }

    private void OnDisable()
    {
        // A roll cut short grants nothing, so its key and case come back and the music resumes.
        if (_isRolling)
        {
            PlayerData.KeysCount++;
            PlayerData.CaseCount++;
            if (SoundManager.Instance)
            {
                SoundManager.Instance.MusicSource.UnPause();
            }
        }
        _isRolling = false;
        _startButton.interactable = true;
    }

    public void StartRoulette()
    {
        if (_isRolling)
        {
            return;
        }
        _startButton.interactable = false;
        // Starting a roll re-randomizes the prizes, so the result differs from what was shown
        // while idle.
        RandomizeItems();
        _isRolling = true;
        _rollingSpeed = _startRollingSpeed;
        PlayerData.KeysCount--;
        PlayerData.CaseCount--;
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundName.RouletteRoll);
            SoundManager.Instance.MusicSource.Pause();
        }
    }

    private void Update()
    {
        if (!_isRolling)
        {
            return;
        }

        for (int i = 0; i < _rouletteRollers.Length; i++)
        {
            Vector2 position = _rouletteRollers[i].anchoredPosition;
            position.x += _rollingSpeed * Time.deltaTime;
            _rouletteRollers[i].anchoredPosition = position;
        }

        // Only the first two rollers are paired: once one passes half the mask width, it is moved
        // to sit one roller width left of the other, so the strip looks endless.
        for (int i = 0; i < _rouletteRollers.Length; i++)
        {
            Vector2 position = _rouletteRollers[i].anchoredPosition;
            if (position.x > _maskWidth / 2)
            {
                RectTransform other = i == 0 ? _rouletteRollers[1] : _rouletteRollers[0];
                position.x = other.anchoredPosition.x - _rollerWidth;
                _rouletteRollers[i].anchoredPosition = position;
            }
        }

        // The speed falls linearly: with the defaults of 5000 and 1000 per second, rolling lasts 5
        // s and covers about 12500 units.
        _rollingSpeed -= _speedDecreaseRate * Time.deltaTime;
        if (_rollingSpeed <= 0)
        {
            OnStop();
        }
    }

    private void OnStop()
    {
        _rollingSpeed = 0;
        // _isRolling clears before the 1.5 s delay, so disabling during the wait no longer refunds
        // the key and case.
        _isRolling = false;
        Invoke("PerformStopAction", 1.5f);
    }

    public void TakeItemBonus(int itemId)
    {
        // Ids 0 to 2 index _scoreBonus for 100, 500 or 1000 points; analytics is logged only for
        // the other ids.
        if (itemId < _scoreBonus.Length)
        {
            PlayerData.Score += _scoreBonus[itemId];
            MenuManager.Instance.OnWinItem(ItemSprites[itemId], _scoreBonus[itemId].ToString());
        }
        else
        {
            switch (itemId)
            {
                case 3:
                    PlayerData.KeysCount++;
                    break;
                case 4:
                    PlayerData.CaseCount++;
                    break;
                case 5:
                    PlayerData.SetWeapon(WeaponType.Mp5);
                    break;
                case 6:
                    PlayerData.SetWeapon(WeaponType.M16);
                    break;
                case 7:
                    PlayerData.SetWeapon(WeaponType.Aug);
                    break;
            }
            MenuManager.Instance.OnWinItem(ItemSprites[itemId], string.Empty);
            if (AnalyticManager.Instance)
            {
                AnalyticManager.Instance.CaseOpened(ItemNames[itemId].ToString());
            }
        }
        if (SoundManager.Instance)
        {
            SoundManager.Instance.PlaySound(SoundManager.SoundName.Prize);
            SoundManager.Instance.MusicSource.UnPause();
        }
    }

    private void PerformStopAction()
    {
        foreach (var item in _caseItems)
        {
            item.OnStop();
        }
    }
}
