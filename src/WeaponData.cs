/// <summary>
/// One entry of PlayerData's weapon table.
/// </summary>
public class WeaponData
{
    public readonly WeaponType Type;
    public readonly float Damage;
    /// <summary>
    /// Shots a second.
    /// </summary>
    public readonly float FireRate;
    public readonly int Price;
    public readonly int MaxAmmo;
    public readonly LocalizationManager.TextItems Name;

    public WeaponData(WeaponType type, float damage, float fireRate, int price, int maxAmmo, LocalizationManager.TextItems name)
    {
        Type = type;
        Damage = damage;
        FireRate = fireRate;
        Price = price;
        MaxAmmo = maxAmmo;
        Name = name;
    }
}
