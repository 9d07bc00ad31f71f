/*
 * Player-side damage handling: it loads health and armor from the saved PlayerData values, reports
 * each hit taken while alive to GameManager with the new health and armor, and tells
 * PlayerController once on death.
 */
using UnityEngine;

public class PlayerDamagable : DamagableBehaviour
{
    private PlayerController _controller;

    protected override void Awake()
    {
        base.Awake();
        _controller = GetComponent<PlayerController>();
    }

    public override void Init()
    {
        Health = PlayerData.RemainHealth;
        Armor = PlayerData.RemainArmor;
    }

    public override void TakeDamage(float damage)
    {
        if (IsDead)
        {
            return;
        }
        base.TakeDamage(damage);
        GameManager.Instance.OnPlayerDamaged(Health, Armor);
    }

    protected override void Die()
    {
        if (IsDead)
        {
            return;
        }
        // IsDead is set first, so any later Die or TakeDamage call returns early.
        IsDead = true;
        base.Die();
        _controller.OnDie();
    }
}
