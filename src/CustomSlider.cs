/*
 * Drives an image's fill amount as a progress bar that wraps around when full.
 */
using UnityEngine;
using UnityEngine.UI;

public class CustomSlider : MonoBehaviour {

    [SerializeField] private Image _filler;
    
    public void SetValue(float fillValue)
    {
        _filler.fillAmount = fillValue;
    }

    /// <summary>
    /// Wraps past full: 0.8 plus 0.3 leaves the fill at 0.1 and returns true to report one
    /// completed cycle.
    /// </summary>
    public bool IncreaseValue(float amount)
    {
        float value = _filler.fillAmount + amount;
        if (value >= 1)
        {
            _filler.fillAmount = value - 1;
            return true;
        }
        else
        {
            _filler.fillAmount = value;
            return false;
        }
    }
}
