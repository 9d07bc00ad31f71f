/*
 * Drives an enemy bot. Every physics step it steers its NavMeshAgent toward the player, it plays a
 * hit animation when its weapon controller fires the knife, and it shuts down movement and weapons
 * when the round stops or the bot dies.
 */
using UnityEngine;

public class BotController : MonoBehaviour {

    private ChangeWeapon _weaponController;
    private NavMeshAgent _navAgent;
    private Animator _anim;
    private Transform _playerTrns;
    private DamagableBehaviour _damagable;
    private CharacterController _charController;

    void Awake()
    {
        _weaponController = GetComponent<ChangeWeapon>();
        _navAgent = GetComponent<NavMeshAgent>();
        _anim = GetComponent<Animator>();
        _damagable = GetComponent<DamagableBehaviour>();
        _charController = GetComponent<CharacterController>();
        
        _weaponController.WeaponFire += FireAnim;
    }


    void Start()
    {
        // FixedUpdate reads this reference every step, so a PlayerController instance must exist
        // when the bot starts.
        _playerTrns = PlayerController.Instance.transform;
    }

    public void Init()
    {
        _damagable.Init();
        _weaponController.Init();
    }

    private void FixedUpdate()
    {
        _navAgent.SetDestination(_playerTrns.position);
    }

    private void FireAnim(WeaponType type)
    {
        if (type == WeaponType.Knife)
            _anim.SetTrigger("Hit");
    }

    public void StopChasing()
    {
        _anim.enabled = false;
        _navAgent.Stop();
        _weaponController.DisableWeapons();
    }

    public void OnDie()
    {
        // Destruction is delayed two seconds so the Die animation can play before the object is
        // removed.
        Destroy(gameObject, 2);
        _anim.SetTrigger("Die");
        _charController.enabled = false;
        _navAgent.Stop();
        _weaponController.DisableWeapons();
    }
}
