/*
 * Caches the player's health and weapon components in Awake and publishes Instance, readies both
 * in Init, and disables the weapons on death or at the round's end.
 */
using UnityEngine;

/// <summary>
/// The player's character: readies its health and weapons when the round starts.
/// </summary>
public class PlayerController : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites it, so it holds the latest player woken.
    /// </summary>
    public static PlayerController Instance;

    private DamagableBehaviour _damagable;
    private ChangeWeapon _weaponController;

    void Awake()
    {
        Instance = this;
        _damagable = GetComponent<DamagableBehaviour>();
        _weaponController = GetComponent<ChangeWeapon>();
    }

    public void Init()
    {
        _damagable.Init();
        _weaponController.Init();
    }

    public void OnDie()
    {
        _weaponController.DisableWeapons();
    }

    public void OnEnd(bool win)
    {
        _weaponController.DisableWeapons();
        // Disabling comes first, and only a win keeps the ammo that is left.
        _weaponController.SaveAmmo(win);
    }
}
