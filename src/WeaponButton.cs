using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// HUD button for one weapon; shown only when the player has that weapon.
/// </summary>
public class WeaponButton : MonoBehaviour
{
    public WeaponType Type;

    public void Init()
    {
        gameObject.SetActive(Type == WeaponType.Knife || PlayerData.GotWeapon(Type));
    }

    public void OnClick()
    {
        PlayerController.Instance.GetComponent<ChangeWeapon>().SetWeapon(Type);
        GameManager.Instance.OnWeaponButtonClicked(this);
    }

    /// <summary>
    /// The chosen weapon's button can't be tapped again.
    /// </summary>
    public void Enable(bool enable)
    {
        GetComponent<Button>().interactable = !enable;
    }
}
