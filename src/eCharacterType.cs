/// <summary>
/// Character kinds numbered implicitly: player 0, enemy 1, trap 2.
/// </summary>
public enum eCharacterType
{
    eCharacter_Player,
    eCharacter_Enemy,
    eCharacter_Trap,
}
