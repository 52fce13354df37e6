/// <summary>
/// Equip slots numbered implicitly, from None at 0 to Back at 4.
/// </summary>
public enum eLinkItemEquipType
{
    None,
    Left_Hand,
    Right_Hand,
    Dual_Hand,
    Back,
}
