/*
 * Sets up a trap character with a trap action pattern and, once its model has loaded, records the
 * rectangle of its fall area from the first BoxCollider among its children. Callers read that
 * rectangle through the two getters.
 */
using UnityEngine;

public class Character_Trap : Character
{
    /// <summary>
    /// Stays at zero until OnCharacterGameObjectComplete runs.
    /// </summary>
    private Vector3 _Min_FallRound = Vector3.zero;
    private Vector3 _Max_FallRound = Vector3.zero;

    public Character_Trap()
    {
        _eCharacterType = eCharacterType.eCharacter_Trap;
        _Action_Pattern = new Action_Pattern_Trap();
        _Action_Pattern.SetCharacter(this);
    }

    protected override void Inner_Update()
    {
    }

    protected override void OnCharacterGameObjectComplete()
    {
        base.OnCharacterGameObjectComplete();

        BoxCollider Collider = _CharacterGameObject.GetComponentInChildren<BoxCollider>();
        Vector3 ColliderPos = Collider.gameObject.transform.position;
        // Corners are the collider position plus or minus half its x and z size, with no y offset.
        // Size 4 by 2 at (10,0,5) gives min (8,0,4) and max (12,0,6).
        _Min_FallRound = ColliderPos + new Vector3(-Collider.size.x * 0.5f, 0f, -Collider.size.z * 0.5f);
        _Max_FallRound = ColliderPos + new Vector3(Collider.size.x * 0.5f, 0f, Collider.size.z * 0.5f);
    }

    public override void SetVisible(bool IsVisible)
    {
        base.SetVisible(IsVisible);
    }

    public Vector3 GetMin_FallRound()
    {
        return _Min_FallRound;
    }

    public Vector3 GetMax_FallRound()
    {
        return _Max_FallRound;
    }

    public override void OnDone_AnimPattern(eActionPatternType eType)
    {
        switch(eType)
        {
            case eActionPatternType.eActionPattern_Attack:
                break;
            case eActionPatternType.eActionPattern_Damage:
                break;
        }
    }
}
