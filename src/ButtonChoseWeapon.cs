using UnityEngine;
using UnityStandardAssets.CrossPlatformInput;

public class ButtonChoseWeapon : MonoBehaviour, IPointerDown
{

    public GameObject weapon;
    public bool weaponSet = false;
    public GameObject weaponSelect;
    public GameObject handBone;

    void Start()
    {
    }

    /// <summary>
    /// Re-parents the weapon under the hand bone so it follows the animation. The setWeapon argument
    /// is ignored.
    /// </summary>
    public void SetWeapon(GameObject weapon, bool setWeapon)
    {
        weapon.SetActive(true);
        weapon.transform.parent = null;
        weapon.transform.parent = handBone.transform;
        weaponSelect.SetActive(true);
    }

}
