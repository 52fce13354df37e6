/*
 * Sets up a self-defence event that records its type, agent and effect data. When the agent is an
 * enemy of the Defence class, it also casts the agent's action pattern to the defence pattern and
 * starts the self-defence animation, all during construction.
 */
using UnityEngine;

public class GameEvent_GameEffect_Enemy_Self_Defence : GameEvent_GameEffect
{
    public GameEvent_GameEffect_Enemy_Self_Defence(Character character, ExcelData_EffectDataInfo EffectDataInfo)
    {
        _eGameEventType = eGameEventType.eGameEvent_Enemy_Self_Defence;
        _Character_Agent = character;
        _ExcelData_EffectDataInfo = EffectDataInfo;
        
        if(_Character_Agent.GetCharacterType() == eCharacterType.eCharacter_Enemy)
        {
            Character_Enemy enemy = (Character_Enemy)_Character_Agent;
            if(enemy.GetEnemyClassType() == eEnemyClassType.Defence)
            {
                Character_Enemy_Defence enemy_defence = (Character_Enemy_Defence)_Character_Agent;
                ((Action_Pattern_Enemy_Defence)_Character_Agent.GetAction_Pattern()).OnAnimPlay_Self_Defence();
            }
        }
    }

    public override void Update()
    {
    }
}
