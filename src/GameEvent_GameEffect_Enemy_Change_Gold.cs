/*
 * Scatters a drop from every visible enemy that is not in the die pattern and removes those
 * enemies, all inside the constructor. It then marks the event done at once, so Update and
 * Inner_OnDestroy have nothing to do. Each drop starts at the enemy's position and is sent to the
 * same x and y, 300 units past the in-game background's maximum z.
 */
using UnityEngine;

public class GameEvent_GameEffect_Enemy_Change_Gold : GameEvent_GameEffect
{
    public GameEvent_GameEffect_Enemy_Change_Gold(Character character, ExcelData_EffectDataInfo EffectDataInfo)
    {
        _eGameEventType       = eGameEventType.eGameEvent_Enemy_Chnage_Gold;
        _Character_Agent      = character;
        _ExcelData_EffectDataInfo = EffectDataInfo;
                                   
        int numCharacter_Visible = AppInstance.Instance._EnemyManager.GetNumCharacter_Visible();
        for(int i = 0; i < numCharacter_Visible; ++i)
        {
            Character_Enemy enemyCharacter = AppInstance.Instance._EnemyManager.GetCharacter_Visible(i);
            if( null != enemyCharacter
            &&     (enemyCharacter.GetAction_Pattern().GetActionPatternType() != eActionPatternType.eActionPattern_Die))
            {
                Vector3 currPos  = enemyCharacter.GetPosition();
                Vector3 max      = AppInstance.Instance._SceneManager.GetScene_InGame().GetInGameBackGround().GetMax();
                Vector3 targetPos = new Vector3(currPos.x, currPos.y, max.z + 300.0f);
                // Item 70103001 is looked up in the item data on every pass. If it is missing, no
                // item appears, but the enemy is still removed.
                ExcelData_ItemDataInfo dropItemExcelData = ExcelDataManager.Instance.GetExcelData<ExcelData_ItemData>().FindItem(70103001);
                if(dropItemExcelData != null)
                {
                    AppInstance.Instance._Drop_ItemManager.AppearDropItem(currPos, targetPos, dropItemExcelData);
                }
                
                AppInstance.Instance._EnemyManager.RemoveCharacter(enemyCharacter);
            }
        }
                
        OnDone();
    }
    
    public override void Update()
    {
    }

    protected override void Inner_OnDestroy()
    {
    }
}
