/// <summary>
/// OpenCaseScript maps its weapon prizes onto this order, from Mp5 on.
/// </summary>
public enum WeaponType
{
    Knife,
    Deagle,
    Mp5,
    M16,
    Aug,
    None
}
