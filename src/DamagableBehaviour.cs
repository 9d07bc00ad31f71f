/*
 * Base health and armor model, which subclasses extend through Init and Die.
 */
using UnityEngine;

public class DamagableBehaviour : MonoBehaviour {

	[SerializeField] private float _maxHealth;

	public float MaxHealth { get { return _maxHealth; } }

	protected float Health;
	protected float Armor;

	protected bool IsDead;

	public bool Dead { get { return IsDead; } }

	protected AudioSource ASource;
	[SerializeField] private AudioClip _hitSound;

	protected virtual void Awake()
	{
		ASource = GetComponent<AudioSource>();
	}
	
	public virtual void Init()
	{
	}

	public virtual void TakeDamage(float damage)
	{
		if (IsDead) return;

		// While armor is positive it takes the whole hit, even one larger than itself: armor 10
		// and damage 30 leave armor at -20 and health untouched.
		if (Armor > 0)
		{
			Armor -= damage;
		}
		else
		{
			Health -= damage;
		}
		if (Health <= 0 && !IsDead)
			Die();

		if (_hitSound) ASource.PlayOneShot(_hitSound);
	}

	protected virtual void Die()
	{
		Health = 0;
	}

}
