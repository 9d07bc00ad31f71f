using UnityEngine;

/// <summary>
/// One weapon of a character. While enabled and shown it fires whenever its AttackSource attacks,
/// at most FireRate shots a second.
/// </summary>
public class Weapon : MonoBehaviour
{
    public WeaponType Type;
    [SerializeField] private float _range;

    private WeaponData _data;
    private int _ammo;
    private AttackSource _attackSource;
    private ChangeWeapon _owner;
    private bool _isPlayer;
    private float _nextShotTime;

    public void Init()
    {
        _data = PlayerData.GetWeaponData(Type);
        _ammo = PlayerData.GetAmmo(Type);
    }

    public void SetAttackSource(AttackSource attackSource, ChangeWeapon owner)
    {
        _attackSource = attackSource;
        _owner = owner;
        _isPlayer = owner.GetComponent<PlayerController>();
    }

    public void Enable(bool enable)
    {
        gameObject.SetActive(enable);
        if (enable)
            ShowAmmo();
    }

    private void Update()
    {
        if (_attackSource && _attackSource.IsAttacking && Time.time >= _nextShotTime)
            Fire();
    }

    /// <summary>
    /// A gun spends one bullet a shot and does not fire when empty; the knife (MaxAmmo 0) needs none.
    /// </summary>
    private void Fire()
    {
        if (_data.MaxAmmo > 0)
        {
            if (_ammo <= 0)
                return;
            _ammo--;
        }
        _nextShotTime = Time.time + 1 / _data.FireRate;

        var origin = _attackSource.transform;
        RaycastHit hit;
        if (Physics.Raycast(origin.position, origin.forward, out hit, _range))
        {
            var target = hit.transform.GetComponent<DamagableBehaviour>();
            if (target)
                target.TakeDamage(_data.Damage);
        }
        _owner.OnWeaponFire(Type);
        ShowAmmo();
    }

    private void ShowAmmo()
    {
        if (_isPlayer && GameManager.Instance)
            GameManager.Instance.SetBulletsCountUi(_ammo);
    }

    /// <summary>
    /// Only a won round keeps the ammo that is left.
    /// </summary>
    public void SaveAmmo(bool win)
    {
        if (win)
            PlayerData.SetAmmo(Type, _ammo);
    }
}
