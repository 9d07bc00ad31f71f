/*
 * Shows a damageable object's health as a fraction of its MaxHealth and turns the bar every frame
 * to match the main camera's rotation.
 */
using UnityEngine;
using UnityEngine.UI;

public class HealthBar : MonoBehaviour
{
    [SerializeField]
    private Slider _heathBar;

    [SerializeField]
    private DamagableBehaviour _infoSource;

    private Transform _trns;
    private Transform _camTrns;

    private void Start()
    {
        _trns = transform;
        _camTrns = Camera.main.transform;
        _heathBar.value = 1;
    }

    public void SetHp(float health)
    {
        // Example: 50 health out of 200 sets the slider to 0.25.
        _heathBar.value = health / _infoSource.MaxHealth;
    }

    private void Update()
    {
        _trns.rotation = _camTrns.rotation;
    }
}
