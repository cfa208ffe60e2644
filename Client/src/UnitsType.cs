/// <summary>
/// Units of UnityUtils.GetUnitsPrefix; each name is also the localization key of the unit.
/// </summary>
public enum UnitsType
{
    sMinutes,
    sSeconds,
    sHours,
    sUnits
}
