/*
 * Enemy version of damage handling: it refreshes the health bar after each hit, and on death it
 * reports to Spawner and hands the body to BotController.
 */
using UnityEngine;

public class BotDamagable : DamagableBehaviour
{

    [SerializeField] private AudioClip _dieSound;
    [SerializeField] private HealthBar _hpBar;

    private BotController _controller;
    
    protected override void Awake()
    {
        base.Awake();
        
        _controller = GetComponent<BotController>();
    }

    public override void Init()
    {
        Health = MaxHealth;
        Armor = 0;
    }

    public override void TakeDamage(float damage)
    {
        base.TakeDamage(damage);
        _hpBar.SetHp(Health);
    }

    protected override void Die()
    {
        // This guard stops a second lethal hit from reporting the same death to Spawner twice.
        if (IsDead) return;

        IsDead = true;
        base.Die();
        
        Spawner.Instance.EnemyHasDied();
        _controller.OnDie();

        ASource.PlayOneShot(_dieSound);
    }
}
