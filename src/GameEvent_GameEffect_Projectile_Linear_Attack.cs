/*
 * Fires one straight-flying projectile per attack. OnDone_Attack picks an end point along the z
 * axis from the effect's target type and builds a two-event position transformer from the launch
 * point to it. Update advances each unfinished projectile, moves and orients its particle, and
 * runs the player or enemy hit check. When the transformer finishes, OnDone_Arrive removes the
 * particle, marks the projectile complete and calls OnCheckDone_Projectile.
 */
using UnityEngine;

public class GameEvent_GameEffect_Projectile_Linear_Attack:GameEvent_GameEffect_Projectile
{
    public class ProjectileInfo:ProjectileInfo_Base
    {
        /// <summary>
        /// Interpolates world position from the launch point to the end point. Its end event
        /// carries this info object for OnDone_Arrive.
        /// </summary>
        public Transformer_Scalar3 _Pos_Projectile=new Transformer_Scalar3(new Vector3(0.0f,0.0f,0.0f));
    }

    public GameEvent_GameEffect_Projectile_Linear_Attack(Character character,ExcelData_EffectDataInfo	EffectDataInfo,bool IsImmediateExecute)
    {
        _eGameEventType=eGameEventType.eGameEvent_Projectile_Linear_Attack;
        Initialize(character,EffectDataInfo,IsImmediateExecute);
    }

    public override void Update()
    {
        foreach(GameEvent_GameEffect_Projectile_Linear_Attack.ProjectileInfo projectileInfo in _ProjectileInfoList)
        {
            if(projectileInfo._IsComplete==true)
                continue;

           // Scaled by the agent's game process speed, so the projectile slows or speeds up with
           // the character.
           projectileInfo._Pos_Projectile.Update(Time.deltaTime*Helper.GetCharacterGameProcessSpeed(_Character_Agent));			

            // FX
            if(projectileInfo._FX_EffectParticle_Projectile!=null)
            {
                Vector3 vCurrPos=(Vector3)(projectileInfo._Pos_Projectile.GetCurScalar3());

                projectileInfo._FX_EffectParticle_Projectile.SetPosition(vCurrPos);

                // Heading is the movement since the last frame. The particle is rotated from
                // (0,0,-1) to face it.
                Vector3 vNewFront=vCurrPos-projectileInfo._vPrevPos;
                vNewFront.Normalize();
                Quaternion dir=Quaternion.FromToRotation(new Vector3(0.0f,0.0f,-1.0f),vNewFront);
                projectileInfo._FX_EffectParticle_Projectile.SetRotation(dir);

                projectileInfo._vPrevPos=vCurrPos;

                // Check
                if(_ExcelData_EffectDataInfo!=null)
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
            }
        }       
    }
    protected override void OnDone_Attack(Vector3 vCurrPos)
    {
        GameEvent_GameEffect_Projectile_Linear_Attack.ProjectileInfo projectileInfo=new GameEvent_GameEffect_Projectile_Linear_Attack.ProjectileInfo();
        _ProjectileInfoList.Add(projectileInfo);

        projectileInfo._vPrevPos=vCurrPos;

        // Target types other than Player and Enemy leave the end point at the world origin.
        Vector3 vTargetPos=Vector3.zero;
        switch(_ExcelData_EffectDataInfo._eGameEffectTarget)
        {
            case eGameEffectTarget.Player:
            {
                Character_Player playerCharacter=AppInstance.Instance._CharacterManager.GetCharacter_Player();	
                if(playerCharacter!=null)
                {
                    // Against the player, the projectile keeps the launch x and height and ends
                    // 300 beyond the player's z. For example, a player at z 700 gives an end z of
                    // 1000.
                    vTargetPos=playerCharacter.GetPosition()+new Vector3(0,0,300.0f);					
                    vTargetPos.x=vCurrPos.x;
                    vTargetPos.y=vCurrPos.y;
                }
            }
            break;
            case eGameEffectTarget.Enemy:
            {
                // Against enemies, the projectile travels _AttackLength toward −z from the launch
                // point.
                vTargetPos=vCurrPos+new Vector3(0,0,-_ExcelData_EffectDataInfo._AttackLength);
            }
            break;
        }


        float fTime=0.0f;
        // A speed of 0 falls back to 500 units per second, so 1000 units take 2 seconds.
        if(_ExcelData_EffectDataInfo._ProjectileSpeed==0.0f)
        {
            fTime=Vector3.Distance(vCurrPos,vTargetPos)/500.0f;		
        }
        else
        {
            fTime=Vector3.Distance(vCurrPos,vTargetPos)/_ExcelData_EffectDataInfo._ProjectileSpeed;
        }

        // Clearing old events and callbacks and stopping first means the transformer holds only
        // the two events added below.
        projectileInfo._Pos_Projectile.OnResetEvent();
        projectileInfo._Pos_Projectile.OnResetCallback();
        projectileInfo._Pos_Projectile.OnStop();

        TransformerEvent_Scalar3 pEventT=null;
        pEventT = new TransformerEvent_Scalar3(0.0f,vCurrPos);
        projectileInfo._Pos_Projectile.AddEvent(pEventT);

        // This end event's object is projectileInfo, which OnDone_Arrive casts back from _object.
        pEventT = new TransformerEvent_Scalar3(fTime,vTargetPos,projectileInfo);
        projectileInfo._Pos_Projectile.AddEvent(pEventT);
        projectileInfo._Pos_Projectile.SetCallback(null,OnDone_Arrive);
        projectileInfo._Pos_Projectile.OnPlay();


        string strShotFXName=_ExcelData_EffectDataInfo._ProjectileShotParticle;
        string strFXName=_ExcelData_EffectDataInfo._ProjectileParticle;
        if(strShotFXName!=string.Empty)
        {
            AppInstance.Instance._ParticleManager.LoadParticleSystem(strShotFXName,vCurrPos,null);
        }

        if(strFXName!=string.Empty)
        {
            // projectileInfo is passed as parameter data. When the particle loads, the callback
            // copies its SphereCollider radius into _Projectile_Radius.
            projectileInfo._FX_EffectParticle_Projectile=AppInstance.Instance._ParticleManager.LoadParticleSystem(strFXName,projectileInfo,vCurrPos,
            (info) =>
                {
                    if(info!=null)
                    {
                        SphereCollider pSC=info.GetGameObject().GetComponent<SphereCollider>();
                        if(pSC!=null)
                        {
                            projectileInfo=info.GetParametaData() as GameEvent_GameEffect_Projectile_Linear_Attack.ProjectileInfo;

                            projectileInfo._Projectile_Radius=pSC.radius;
                        }
                    }
                }
            );
        }
    }

    public void OnDone_Arrive(TransformerEvent eventValue)
    {
        GameEvent_GameEffect_Projectile_Linear_Attack.ProjectileInfo projectileInfo=(GameEvent_GameEffect_Projectile_Linear_Attack.ProjectileInfo)eventValue._object;

        // Particle
        AppInstance.Instance._ParticleManager.RemoveParticleInfo(projectileInfo._FX_EffectParticle_Projectile);
        projectileInfo._FX_EffectParticle_Projectile=null;

        projectileInfo._IsComplete=true;
        OnCheckDone_Projectile();
    }
}
