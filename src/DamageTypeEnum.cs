/// <summary>
/// Two damage kinds, numbered in order: Wykop 0, Banish 1.
/// </summary>
public enum DamageTypeEnum
{
    Wykop,
    Banish
}
