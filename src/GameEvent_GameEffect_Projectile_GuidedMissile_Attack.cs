/*
 * Launches homing missiles at one target character when the agent's "Attack" animation event
 * fires. OnAnimEvent checks that the target is alive, and OnDone_Attack spawns a missile at the
 * given position, heading +z or −z depending on whether the agent is an enemy. Update steers each
 * unfinished missile toward the target's "Damage01" point while the target lives, with hit tests
 * against the player or enemies. Once the target dies or is gone, the missile flies to the last
 * recorded point and finishes within 50 units of it. Every finished missile goes through
 * OnCheckDone_GameEvent, and the event ends through OnDone only when all missiles in the list are
 * complete.
 */
using UnityEngine;

public class GameEvent_GameEffect_Projectile_GuidedMissile_Attack:GameEvent_GameEffect_Projectile
{
    public class ProjectileInfo:ProjectileInfo_Base
    {
        /// <summary>
        /// Current world position, advanced manually each frame rather than by a transformer.
        /// </summary>
        public Vector3	_Position=Vector3.zero;	
        /// <summary>
        /// Unit heading from the previous frame, blended into the next heading to limit turning.
        /// </summary>
        public Vector3	_Direction=Vector3.zero;
    }

    Character	_TargetCharacter=null;
    /// <summary>
    /// Last seen position of the target's "Damage01" child. It stays Vector3.zero until Update
    /// first sees a living target.
    /// </summary>
    Vector3		_TargetCharacter_Pos=Vector3.zero;

    public GameEvent_GameEffect_Projectile_GuidedMissile_Attack(Character character,Character TargetCharacter,ExcelData_EffectDataInfo	EffectDataInfo,bool IsImmediateExecute)
    {
        _eGameEventType=eGameEventType.eGameEvent_Projectile_GuidedMissile_Attack;
        _TargetCharacter=TargetCharacter;

        Initialize(character,EffectDataInfo,IsImmediateExecute);
    }

    public override void Update()
    {
        // Without effect data nothing moves, since speed and target type come from it.
        if(_ExcelData_EffectDataInfo!=null)
        {
            foreach(GameEvent_GameEffect_Projectile_GuidedMissile_Attack.ProjectileInfo projectileInfo in _ProjectileInfoList)
            {
                if(projectileInfo._IsComplete==true)
                    continue;

                // While the target lives, the missile tracks it and checks for hits. If the target
                // is dying or it or its object is gone, it flies to the last recorded position.
                if(_TargetCharacter!=null && _TargetCharacter.GetCharacterGameObject()!=null)
                {
                    if(_TargetCharacter.GetAction_Pattern().GetActionPatternType()!=eActionPatternType.eActionPattern_Die)
                    {
                        GameObject E1=_TargetCharacter.FindChildGameObject("Damage01");
                        _TargetCharacter_Pos=E1.transform.position;
                        Update_Projectile(projectileInfo,_TargetCharacter_Pos,true);
                    }
                    else
                    {
                        Update_Projectile(projectileInfo,_TargetCharacter_Pos,false);
                    }
                }
                else
                {
                    Update_Projectile(projectileInfo,_TargetCharacter_Pos,false);
                }

            }
        }
    }

    void Update_Projectile(GameEvent_GameEffect_Projectile_GuidedMissile_Attack.ProjectileInfo projectileInfo,Vector3 vTargetPos,bool CharacterCheck)
    {
        // The desired heading points straight at the target. Adding it to five times the old
        // heading and normalizing turns the missile only partly toward it.
        Vector3 vNewFront=vTargetPos-projectileInfo._Position;
        vNewFront.Normalize();

        // Example: old heading (0,0,1) and target straight along +x give (1,0,5), which normalizes
        // to about (0.196,0,0.981), an 11.3-degree turn. The turn per update does not depend on
        // deltaTime.
        Vector3 vFront=(vNewFront+projectileInfo._Direction*5.0f);
        vFront.Normalize();

        // Distance moved is speed times scaled deltaTime along the blended heading.
        projectileInfo._Position+=vFront*_ExcelData_EffectDataInfo._ProjectileSpeed*Time.deltaTime*Helper.GetCharacterGameProcessSpeed(_Character_Agent);
        projectileInfo._Direction=vFront;

        // FX
        if(projectileInfo._FX_EffectParticle_Projectile!=null)
        {
            projectileInfo._FX_EffectParticle_Projectile.SetPosition(projectileInfo._Position);
            Vector3 vNewFront2=projectileInfo._Position-projectileInfo._vPrevPos;
            vNewFront2.Normalize();

            // The particle faces (0,0,-1) in its own space, so it is rotated from there onto the
            // movement since the last frame.
            Quaternion dir=Quaternion.FromToRotation(new Vector3(0.0f,0.0f,-1.0f),vNewFront2);
            projectileInfo._FX_EffectParticle_Projectile.SetRotation(dir);

            projectileInfo._vPrevPos=projectileInfo._Position;

            // With a living target, the missile only finishes by hitting something. The 50-unit
            // arrival test applies only after the target is dead or gone.
            if(CharacterCheck)
            {
                switch(_ExcelData_EffectDataInfo._eGameEffectTarget)
                {
                    case eGameEffectTarget.Player:
                        Check_Player(projectileInfo);
                        break;
                    case eGameEffectTarget.Enemy:
                        Check_Enemy(projectileInfo);
                        break;
                }
            }
            else
            {
                // Measured in full 3D against the recorded point, unlike the hit tests, which
                // ignore height.
                float fDistance=Vector3.Distance(projectileInfo._Position,_TargetCharacter_Pos);
                if(fDistance<=50.0f)
                {
                    OnDone_Arrive(projectileInfo);
                }
            }
        }
    }
    public override void OnAnimEvent(Character agentCharacter,EventInfo eventInfo)
    {
        string strEventName=eventInfo.GetEventName();


        if(agentCharacter==_Character_Agent)
        {
            if(strEventName=="Attack")
            {
                // Animation events that IsValidAnimEvent rejects are ignored before the target is
                // examined.
                if(IsValidAnimEvent()==false)
                {
                    return;
                }
                // No missile is launched if the target is missing, has no object, or is already
                // dying at the moment of the event.
                if(_TargetCharacter!=null && _TargetCharacter.GetCharacterGameObject()!=null)
                {
                    if(_TargetCharacter.GetAction_Pattern().GetActionPatternType()!=eActionPatternType.eActionPattern_Die)
                    {
                        ReceiveAnimEvent();
                        OnDone_Attack(eventInfo);
                    }
                }
            }
        }
    }    
    protected override void OnDone_Attack(Vector3 vCurrPos)
    {
        // The target must have a "Damage01" child, or no missile is created at all.
        GameObject E1=_TargetCharacter.FindChildGameObject("Damage01");
        if(E1!=null)
        {
            GameEvent_GameEffect_Projectile_GuidedMissile_Attack.ProjectileInfo projectileInfo=new GameEvent_GameEffect_Projectile_GuidedMissile_Attack.ProjectileInfo();
            _ProjectileInfoList.Add(projectileInfo);

            projectileInfo._Position=vCurrPos;
            projectileInfo._vPrevPos=vCurrPos;

            // Missiles start heading +z, or −z when the agent is an enemy. This initial heading is
            // what the first steering blend in Update_Projectile bends.
            Vector3 vPos=new Vector3(0.0f,0.0f,1.0f);
            switch(_Character_Agent.GetCharacterType())
            {
                case eCharacterType.eCharacter_Enemy:
                    vPos=new Vector3(0.0f,0.0f,-1.0f);
                    break;
            }
            vPos.Normalize();

            projectileInfo._Direction=vPos;


            string strShotFXName=_ExcelData_EffectDataInfo._ProjectileShotParticle;
            string strFXName=_ExcelData_EffectDataInfo._ProjectileParticle;
            if(strShotFXName!=string.Empty)
            {
                AppInstance.Instance._ParticleManager.LoadParticleSystem(strShotFXName,vCurrPos,null);
            }

            if(strFXName!=string.Empty)
            {
                // projectileInfo is passed as parameter data. When the particle loads, the
                // callback copies its SphereCollider radius into _Projectile_Radius.
                projectileInfo._FX_EffectParticle_Projectile=AppInstance.Instance._ParticleManager.LoadParticleSystem(strFXName,projectileInfo,vCurrPos,
                (info) =>
                {
                    if(info!=null)
                    {
                        SphereCollider pSC=info.GetGameObject().GetComponent<SphereCollider>();
                        if(pSC!=null)
                        {
                            projectileInfo=info.GetParametaData() as GameEvent_GameEffect_Projectile_GuidedMissile_Attack.ProjectileInfo;

                            projectileInfo._Projectile_Radius=pSC.radius;
                        }
                    }
                }
                );
            }
        }
    }

    public void OnDone_Arrive(GameEvent_GameEffect_Projectile_GuidedMissile_Attack.ProjectileInfo projectileInfo)
    {
        // Particle
        AppInstance.Instance._ParticleManager.RemoveParticleInfo(projectileInfo._FX_EffectParticle_Projectile);
        projectileInfo._FX_EffectParticle_Projectile=null;

        projectileInfo._IsComplete=true;
        OnCheckDone_GameEvent();
    }

    void Check_Player(GameEvent_GameEffect_Projectile_GuidedMissile_Attack.ProjectileInfo projectileInfo)
    {
        // Height is zeroed on both points, so a hit is a horizontal distance within the player's
        // radius.
        Vector3 vParticlePos=projectileInfo._FX_EffectParticle_Projectile.GetPosition();
        vParticlePos.y=0.0f;


        Character_Player pPlayerCharacter=AppInstance.Instance._CharacterManager.GetCharacter_Player();
        if(pPlayerCharacter!=null)
        {
            Vector3 vPlayerCharacterPos=pPlayerCharacter.GetPosition();
            vPlayerCharacterPos.y=0.0f;

            float fRadius=pPlayerCharacter.GetRadius();
            if(fRadius>=Vector3.Distance(vPlayerCharacterPos,vParticlePos))
            {
                // 투사체
                ExcelData_EffectDataInfo	effectInfo=null;
                // Unless a Target_Penetration effect is active for the agent's character type, the
                // missile is removed and marked complete on hit. With it active the missile keeps
                // flying, and this test runs again on later frames while it overlaps.
                effectInfo=AppInstance.Instance._Used_EffectManager.IsEffectActive(_Character_Agent.GetCharacterType(),eGameEffectType.Target_Penetration,eGameEffectTarget.Projectile,eGameEffectApplyType.None);
                if(effectInfo==null)
                {
                    AppInstance.Instance._ParticleManager.RemoveParticleInfo(projectileInfo._FX_EffectParticle_Projectile);
                    projectileInfo._FX_EffectParticle_Projectile=null;

                    projectileInfo._IsComplete=true;
                    OnCheckDone_GameEvent();
                }

                // 데미지
                effectInfo=AppInstance.Instance._Used_EffectManager.IsEffectActive(_Character_Agent.GetCharacterType(),eGameEffectType.NoDamage,eGameEffectTarget.Player,eGameEffectApplyType.None);
                if(effectInfo==null)
                {
                    int nValue=pPlayerCharacter.CurrHP;
                    // The new HP comes from Helper.Calculation_Excel_Effect, with the current HP
                    // passed as both inputs.
                    nValue=(int)Helper.Calculation_Excel_Effect(nValue,nValue,_ExcelData_EffectDataInfo);
                    bool bResult=pPlayerCharacter.SetCurrHP(nValue,true,eGameOverType.eGameOver_Projectile);
                    // A true result from SetCurrHP makes the enemy manager's OnWin run.
                    if(bResult)
                    {
                        AppInstance.Instance._EnemyManager.OnWin();
                    }
                }

                // Damage_FX
                string strDamageFXName=_ExcelData_EffectDataInfo._ProjectileDamageParticle;
                if(strDamageFXName!=string.Empty)
                {
                    GameObject E1=pPlayerCharacter.FindChildGameObject("Damage01");
                    // The damage particle is spawned at the player's "Damage01" child and kept on
                    // the info object.
                    projectileInfo._FX_EffectParticle_Damage=AppInstance.Instance._ParticleManager.LoadParticleSystem(strDamageFXName,E1.transform.position,null);
                }							
            }
        }
    }

    void Check_Enemy(GameEvent_GameEffect_Projectile_GuidedMissile_Attack.ProjectileInfo projectileInfo)
    {
        if(projectileInfo!=null)
        {
            if(projectileInfo._FX_EffectParticle_Projectile!=null)
            {

                int nEnemyCount=AppInstance.Instance._EnemyManager.GetNumCharacter_Visible();
                // Enemies are tested in visible-list order, and the loop stops at the first one
                // the overload reports as hit. Stopping matters because the overload may already
                // have removed the particle it reads positions from.
                for(int i=0;i<nEnemyCount;i++)
                {
                    Character_Enemy character=AppInstance.Instance._EnemyManager.GetCharacter_Visible(i);
                    if(character!=null)
                    {						
                        if(Check_Enemy(projectileInfo,character))
                        {
                            return;
                        }
                    }
                }
            }
        }
    }

    bool Check_Enemy(GameEvent_GameEffect_Projectile_GuidedMissile_Attack.ProjectileInfo projectileInfo,Character character)
    {	
        // Height is zeroed on both points, so the hit test is horizontal distance against the
        // character's radius.
        Vector3 vParticlePos=projectileInfo._FX_EffectParticle_Projectile.GetPosition();
        vParticlePos.y=0.0f;


        Vector3 vCharacterPos=character.GetPosition();
        vCharacterPos.y=0.0f;

        float fRadius=character.GetRadius();

        vParticlePos.y=vCharacterPos.y;

        if(fRadius>=Vector3.Distance(vCharacterPos,vParticlePos))
        {
            // 죽은 상태는 체크 X
            if(character.GetAction_Pattern().GetActionPatternType()!=eActionPatternType.eActionPattern_Die)
            {
                // 투사체
                ExcelData_EffectDataInfo	effectInfo=null;
                // As in Check_Player, the missile is consumed on hit unless a Target_Penetration
                // effect is active.
                effectInfo=AppInstance.Instance._Used_EffectManager.IsEffectActive(_Character_Agent.GetCharacterType(),eGameEffectType.Target_Penetration,eGameEffectTarget.Projectile,eGameEffectApplyType.None);
                if(effectInfo==null)
                {
                    AppInstance.Instance._ParticleManager.RemoveParticleInfo(projectileInfo._FX_EffectParticle_Projectile);
                    projectileInfo._FX_EffectParticle_Projectile=null;

                    projectileInfo._IsComplete=true;
                    OnCheckDone_GameEvent();
                }

                // 방어
                if(character.GetCharacterType()==eCharacterType.eCharacter_Enemy)
                {
                    Character_Enemy enemyCharacter=(Character_Enemy)character;
                    // A Defence-class enemy in its Self_Defence pattern counts as hit but takes no
                    // damage and spawns no damage particle; the missile may already have been
                    // removed above.
                    if(enemyCharacter.GetEnemyClassType()==eEnemyClassType.Defence)
                    {
                        Action_Pattern_Enemy_Defence defensePattern=(Action_Pattern_Enemy_Defence)(enemyCharacter.GetAction_Pattern());
                        if(defensePattern!=null)
                        {
                            if(defensePattern.GetActionPatternType()==eActionPatternType.eActionPattern_Self_Defence)
                            {													
                                return true;
                            }
                        }
                    }
                }

                // 데미지
                switch(character.GetCharacterType())
                {
                    case eCharacterType.eCharacter_Enemy:
                        {
                            int nValue=((Character_Enemy)character).CurrHP;
                            nValue=(int)Helper.Calculation_Excel_Effect(nValue,nValue,_ExcelData_EffectDataInfo);								
                            ((Character_Enemy)character).SetCurrHP_Projecttile(nValue);
                        }
                        break;
                }

                // Damage_FX
                string strDamageFXName=_ExcelData_EffectDataInfo._ProjectileDamageParticle;
                if(strDamageFXName!=string.Empty)
                {
                    GameObject E1=character.FindChildGameObject("Damage01");
                    projectileInfo._FX_EffectParticle_Damage=AppInstance.Instance._ParticleManager.LoadParticleSystem(strDamageFXName,E1.transform.position,null);
                }			

                // Reporting true stops Check_Enemy's loop, so one update damages at most one
                // enemy.
                return true;
            }
        }
        return false;
    }

    protected override void Inner_OnDestroy()
    {
        foreach(GameEvent_GameEffect_Projectile_GuidedMissile_Attack.ProjectileInfo projectileInfo in _ProjectileInfoList)
        {
            // Particle
            if(projectileInfo._FX_EffectParticle_Projectile!=null)
            {
                // The particle of every listed missile still in flight is released before the list
                // is cleared.
                AppInstance.Instance._ParticleManager.RemoveParticleInfo(projectileInfo._FX_EffectParticle_Projectile);
            }
        }
        _ProjectileInfoList.Clear();
    }

    void OnCheckDone_GameEvent()
    {
        bool bComplete=true;
        // OnDone is called only once no listed missile remains incomplete.
        foreach(GameEvent_GameEffect_Projectile_GuidedMissile_Attack.ProjectileInfo projectileInfo in _ProjectileInfoList)
        {
            if(projectileInfo._IsComplete==false)
            {
                bComplete=false;
            }
        }
        if(bComplete==true)
        {
            OnDone();
        }
    }
}
