/*
 * Owns a character's weapon set. Init prepares each weapon and links it to this object's
 * AttackSource, SetWeapon leaves only the chosen weapon enabled, and OnWeaponFire passes fire
 * events on to subscribers such as BotController.
 */
using System.Linq;
using UnityEngine;

public class ChangeWeapon : MonoBehaviour {

    [SerializeField] private Weapon[] _weapons;
    
    private AttackSource _attackSource;
    private Weapon _currentWeapon;

    public delegate void FireContainer(WeaponType type);
    public event FireContainer WeaponFire;

    void Awake()
    {
        _attackSource = GetComponent<AttackSource>();
    }

    public void Init()
    {
        foreach(var item in _weapons)
        {
            item.Init();
            item.SetAttackSource(_attackSource, this);
        }

        // After Init the character starts with the knife.
        SetWeapon(WeaponType.Knife);
    }

    public void DisableWeapons()
    {
        foreach (var item in _weapons)
            item.enabled = false;
    }

    public void SetWeapon(WeaponType type)
    {
        // All weapons are switched off first, so only the chosen one ends up enabled.
        foreach (var item in _weapons)
            item.Enable(false);

        var weapon = _weapons.First(w => w.Type == type);
        if (weapon)
        {
            _currentWeapon = weapon;
            _currentWeapon.Enable(true);
        }
    }

    public void SaveAmmo(bool win)
    {
        foreach (var item in _weapons)
            item.SaveAmmo(win);
    }

    public void OnWeaponFire(WeaponType type)
    {
        if (WeaponFire != null)
            WeaponFire(type);
    }
}
