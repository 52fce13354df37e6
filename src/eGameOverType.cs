/// <summary>
/// Game over kinds numbered 0 to 5, with eGameOver_Max at 6.
/// </summary>
public enum eGameOverType
{
    eGameOver_None,
    eGameOver_Attack,
    eGameOver_Ball_Pass,
    eGameOver_Enemy_Pass,
    eGameOver_Projectile,
    eGameOver_Win,
    eGameOver_Max,
}
