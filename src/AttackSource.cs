using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

/// <summary>
/// Says when its character attacks: the player while the fire button is held, a bot while the
/// player is within its reach. Shots start at its position along its forward.
/// </summary>
public class AttackSource : MonoBehaviour
{
    [SerializeField] private string _fireButton = "Fire";
    [SerializeField] private float _reach;

    private bool _isPlayer;

    void Awake()
    {
        _isPlayer = GetComponent<PlayerController>();
    }

    public bool IsAttacking
    {
        get
        {
            if (_isPlayer)
                return CrossPlatformInputManager.GetButton(_fireButton);
            return PlayerController.Instance &&
                   Vector3.Distance(transform.position, PlayerController.Instance.transform.position) <= _reach;
        }
    }
}
