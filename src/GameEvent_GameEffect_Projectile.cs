/*
 * Shared base for projectile game effects: it fires shots, tests them for hits and decides when
 * the whole event is done. Initialize either plays the agent's attack animation and waits for an
 * "Attack" animation event, or fires one shot at once from the agent's mid-height. Either way,
 * OnDone_Attack(Vector3), which subclasses supply, creates the shot and adds it to
 * _ProjectileInfoList. Subclasses move shots in Update and call Check_Player or Check_Enemy, which
 * damage targets and mark entries complete. OnCheckDone_Projectile ends the event once every entry
 * is complete, and Inner_OnDestroy removes leftover flight particles.
 */
using UnityEngine;
using System.Collections.Generic;

public class GameEvent_GameEffect_Projectile : GameEvent_GameEffect
{
    /// <summary>
    /// Per-shot state that subclasses derive from and extend. One instance is kept in
    /// _ProjectileInfoList for each shot fired.
    /// </summary>
    public class ProjectileInfo_Base
    {
        /// <summary>
        /// Last known position of the shot. Subclasses use it to orient the flight particle and,
        /// for area shots, as the area centre.
        /// </summary>
        public Vector3      _vPrevPos  = Vector3.zero;
        
        public ParticleInfo _FX_EffectParticle_Projectile = null;
        public ParticleInfo _FX_EffectParticle_Damage       = null;
        
        /// <summary>
        /// Set when the shot has ended. OnCheckDone_Projectile waits until it is set on every
        /// entry.
        /// </summary>
        public bool         _IsComplete = false;
        /// <summary>
        /// Stays 0 until a subclass reads it from the flight particle's SphereCollider. Until then,
        /// a hit needs the target's radius alone to cover the distance.
        /// </summary>
        public float        _Projectile_Radius = 0;
    }
    
    protected List<ProjectileInfo_Base> _ProjectileInfoList = new List<ProjectileInfo_Base>();
          
    public GameEvent_GameEffect_Projectile()
    {
    }
    
    protected void Initialize(Character character, ExcelData_EffectDataInfo EffectDataInfo, bool IsImmediateExecute)
    {
        _Character_Agent      = character;
        _ExcelData_EffectDataInfo = EffectDataInfo;
                
        // When not immediate, the agent plays its attack animation, Calculate_ValidAnimEventCount
        // is run for "Attack", and this event is registered on the agent's action pattern, so the
        // shot is fired later from OnAnimEvent.
        if(IsImmediateExecute == false)
        {
            switch(_Character_Agent.GetCharacterType())
            {
                case eCharacterType.eCharacter_Player:
                    ((Action_Pattern_Player)_Character_Agent.GetAction_Pattern()).OnAnimPlay_Attack();
                    break;
                case eCharacterType.eCharacter_Enemy:
                    ((Action_Pattern_Enemy)_Character_Agent.GetAction_Pattern()).OnAnimPlay_Attack();
                    break;
            }

            Calculate_ValidAnimEventCount("Attack");
        
            _Character_Agent.GetAction_Pattern().AddGameEvent_GameEffect(this);
        }
        else
        {
            // Immediate path: one valid event is assumed and the shot is fired from the agent's
            // position raised by half its height; a height of 2 gives +1 on y.
            _ValidAnimEventCount = 1;
            Vector3 vCurrPos = _Character_Agent.GetPosition();
            vCurrPos.y += _Character_Agent.GetHeight() * 0.5f;
            OnDone_Attack(vCurrPos);
        }
    }
    
    public override void OnAnimEvent(Character agentCharacter, EventInfo eventInfo)
    {
        string eventName = eventInfo.GetEventName();
        // Only "Attack" events from this event's own agent count, and only while IsValidAnimEvent
        // allows. ReceiveAnimEvent is called before the shot is fired.
        if(agentCharacter == _Character_Agent && eventName == "Attack" && IsValidAnimEvent() == true)
        {
            ReceiveAnimEvent();
            OnDone_Attack(eventInfo);
        }
    }
    
    public virtual void OnDone_Attack(EventInfo eventInfo)
    {
        if(_Character_Agent.IsVisible() == true && _ExcelData_EffectDataInfo != null)
        {
            Vector3 vPos = Vector3.zero;
            Quaternion rot = new Quaternion(0.0f, 0.0f, 0.0f, 1.0f);
            // The spawn point is the named bone's position plus the event's offset turned by the
            // bone's rotation. With the bone turned 90 degrees about y, an offset of (0,0,1)
            // becomes (1,0,0).
            _Character_Agent.GetBoneInfo(eventInfo.GetBoneName(), out vPos, out rot);
                 
            vPos += rot * eventInfo.GetBonePosInterval();   
            
            OnDone_Attack(vPos);
        }
    }
    
    protected virtual void OnDone_Attack(Vector3 vPos)
    {
    }
    
    protected virtual void Check_Player(ProjectileInfo_Base projectileInfo)
    {
        // In unbeatable mode the player is never hit, and the shot is not removed either.
        if(GameDefine._InGame_UnBeatableMode == true)
        {
            return;
        }

        if(projectileInfo._FX_EffectParticle_Projectile != null)
        {
            Vector3 vCurrPos = projectileInfo._FX_EffectParticle_Projectile.GetPosition();

            Character_Player player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
            if(player != null)
            {
                Vector3 vPlayerPos = player.GetPosition();
                float playerRadius = player.GetRadius();
                
                float distance = Vector3.Distance(vPlayerPos, vCurrPos);
                // The hit test is a sphere overlap: a player radius of 0.5 and a shot radius of
                // 0.3 give a hit at any distance up to 0.8.
                if(distance <= playerRadius + projectileInfo._Projectile_Radius)
                {
                    ExcelData_EffectDataInfo used_EffectDataInfo = AppInstance.Instance._Used_EffectManager.IsEffectActive(
                                                                                                    _Character_Agent.GetCharacterType()
                                                                                                    , eGameEffectType.Target_Penetration
                                                                                                    , eGameEffectTarget.Projectile
                                                                                                    , eGameEffectApplyType.None);
                    // Without an active Target_Penetration effect, the shot is removed and marked
                    // complete. With one, it keeps flying and is tested again on later checks.
                    if(used_EffectDataInfo == null)
                    {
                        AppInstance.Instance._ParticleManager.RemoveParticleInfo(projectileInfo._FX_EffectParticle_Projectile);
                        projectileInfo._FX_EffectParticle_Projectile = null;
                        projectileInfo._IsComplete                   = true;
    
                        OnCheckDone_Projectile();
                    }
    
                    used_EffectDataInfo = AppInstance.Instance._Used_EffectManager.IsEffectActive(
                                                                                                    _Character_Agent.GetCharacterType()
                                                                                                    , eGameEffectType.NoDamage
                                                                                                    , eGameEffectTarget.Player
                                                                                                    , eGameEffectApplyType.None);
                    // An active NoDamage effect skips only the HP change; the hit particle still
                    // plays. The new HP comes from the effect data applied to the current HP.
                    if(used_EffectDataInfo == null)
                    {
                        int nHP = player.CurrHP;
                        nHP = (int)Helper.Calculation_Excel_Effect(nHP, nHP, _ExcelData_EffectDataInfo);
    
                        bool ret = player.SetCurrHP(nHP, true, eGameOverType.eGameOver_Projectile);
                    } 
                    
                    string strDamageParticle = _ExcelData_EffectDataInfo._ProjectileDamageParticle;	
                    if(strDamageParticle != string.Empty)
                    {
                        GameObject damagePoint = player.FindChildGameObject("Damage01");
                        projectileInfo._FX_EffectParticle_Damage = AppInstance.Instance._ParticleManager.LoadParticleSystem(strDamageParticle, damagePoint.transform.position, null);
                    }   
                }
            }
        }
    }

    protected virtual void Check_Enemy(ProjectileInfo_Base projectileInfo)
    {
        if(projectileInfo != null)
        {
            // Visible enemies are tested in order and the loop stops at the first hit, so one call
            // damages at most one enemy.
            int numCharacter_Visible = AppInstance.Instance._EnemyManager.GetNumCharacter_Visible();
            for(int i = 0; i < numCharacter_Visible; ++i)
            {
                Character_Enemy enemyCharacter = AppInstance.Instance._EnemyManager.GetCharacter_Visible(i);
                if(Check_Enemy(projectileInfo, enemyCharacter))
                {
                    break;
                }
            }
        }
    }
    
    protected virtual bool Check_Enemy(ProjectileInfo_Base projectileInfo, Character character)
    {
        // Unlike the player test, the enemy is measured from half its height, so the shot is
        // compared against the middle of the body rather than its feet.
        Vector3 vCurrPos = projectileInfo._FX_EffectParticle_Projectile.GetPosition();
        
        Vector3 vEnemyPos = character.GetPosition();
        vEnemyPos.y += character.GetHeight() * 0.5f;
        float enemyRadius = character.GetRadius();
        
        float distance = Vector3.Distance(vEnemyPos, vCurrPos);
        // Enemies in the die pattern are never hit, and the test passes on to the next enemy.
        if(distance <= enemyRadius + projectileInfo._Projectile_Radius
        && character.GetAction_Pattern().GetActionPatternType() != eActionPatternType.eActionPattern_Die)
        {
            ExcelData_EffectDataInfo used_EffectDataInfo = AppInstance.Instance._Used_EffectManager.IsEffectActive(
                                                                                        _Character_Agent.GetCharacterType()
                                                                                        , eGameEffectType.Target_Penetration
                                                                                        , eGameEffectTarget.Projectile
                                                                                        , eGameEffectApplyType.None);

            if(used_EffectDataInfo == null)
            {
                AppInstance.Instance._ParticleManager.RemoveParticleInfo(projectileInfo._FX_EffectParticle_Projectile);
                projectileInfo._FX_EffectParticle_Projectile = null;
                projectileInfo._IsComplete = true;

                OnCheckDone_Projectile();
            } 

            // Only characters of enemy type lose HP. For any other type the hit still counts and
            // true is returned.
            int nHP = 0;
            eCharacterType characterType = character.GetCharacterType();
            switch(characterType)
            {
                case eCharacterType.eCharacter_Enemy:
                {
                    nHP = ((Character_Enemy)character).CurrHP;
                    nHP = (int)Helper.Calculation_Excel_Effect(nHP, nHP, _ExcelData_EffectDataInfo);
                    ((Character_Enemy)character).SetCurrHP_Projecttile(nHP);
                }
                break;
            }

            string strDamageParticle = _ExcelData_EffectDataInfo._ProjectileDamageParticle;
            if(strDamageParticle != string.Empty)
            {
                GameObject damagePoint = character.FindChildGameObject("Damage01");
                projectileInfo._FX_EffectParticle_Damage = AppInstance.Instance._ParticleManager.LoadParticleSystem(strDamageParticle, damagePoint.transform.position, null);
            }   

            return true;
        }
        
        return false;
    }
    
    protected virtual void OnCheckDone_Projectile()
    {
        // With an empty list nothing blocks completion, so OnDone runs.
        bool complete = true;
        foreach(ProjectileInfo_Base projectileInfo in _ProjectileInfoList)
        {
            if(projectileInfo._IsComplete == false)
            {
                complete = false;
            }
        }
        
        if(complete == true)
        {
            OnDone();
        }
    }

    protected override void Inner_OnDestroy()
    {
        // Only flight particles still alive are removed; damage particles are not touched here.
        foreach(ProjectileInfo_Base projectileInfo in _ProjectileInfoList)
        {
            if(projectileInfo._FX_EffectParticle_Projectile != null)
            {
                AppInstance.Instance._ParticleManager.RemoveParticleInfo(projectileInfo._FX_EffectParticle_Projectile);
            }            
        }
        
        _ProjectileInfoList.Clear();
    }
}
