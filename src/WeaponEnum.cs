/// <summary>
/// Three ammo kinds, Rock 0, Greanade 1, ImpackFuseGrenade 2, in order.
/// </summary>
public enum WeaponEnum
{
    Rock,
    Greanade,
    ImpackFuseGrenade
}
