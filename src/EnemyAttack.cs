/*
 * Periodic melee trigger: while the player is within attackRange, it schedules an attack after
 * attackDelay seconds and starts a new countdown only once that one has run.
 */
using UnityEngine;

public class EnemyAttack : MonoBehaviour {

    public Transform player;
    public float attackRange = 2;
    public float attackDelay = 2;
    bool isCharging = false;
    Animator anim;
    Transform _trns;

    private bool IsInAttackRange
    {
        get { return Vector3.Distance(_trns.position, player.position) < attackRange; }
    }

    void Awake()
    {
        _trns = transform;
    }

    void Start()
    {
        player = PlayerController.Instance.transform.root;
        anim = GetComponent<Animator>();
    }

    void Update()
    {
        if (IsInAttackRange && !isCharging) 
        {
            Invoke("Attack", attackDelay);
            isCharging = true;
        }
    }

    void Attack()
    {
        isCharging = false;

        // Range is checked again because the player may have moved away during the delay.
        if (!IsInAttackRange) return;
        anim.SetTrigger("Hit");
    }
}
