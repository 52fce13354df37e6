/*
 * Fires a randomized rain of arrows across the battlefield. There are eight evenly spaced lanes
 * across the background's width and five volleys, and each lane fires in exactly three of the
 * five. The constructor fills the volley/lane table and starts a 0.16-second timer. Each time the
 * timer finishes, OnDone_Timer_Projectile fires one row through CreateProjectile and restarts the
 * timer for the next row. Each arrow is moved by its own position transformer from beyond the far
 * z edge toward −z, while Update moves its particle and runs enemy hit checks. OnDone_Arrive
 * removes the particle and marks the arrow complete.
 */
using UnityEngine;

public class GameEvent_GameEffect_Projectile_ArrowEntireLinear_Attack:GameEvent_GameEffect_Projectile
{
    public class ProjectileInfo:ProjectileInfo_Base
    {
        /// <summary>
        /// Set from the lane's _IsLast flag for the volley in which this arrow is created.
        /// </summary>
        public bool _IsEffectActive;
        /// <summary>
        /// Interpolates the arrow's world position between the start and end events added in
        /// CreateProjectile. The end event carries this info object so OnDone_Arrive can recover
        /// it.
        /// </summary>
        public Transformer_Scalar3 _Pos_Projectile=new Transformer_Scalar3(new Vector3(0.0f,0.0f,0.0f));
    }


    /// <summary>
    /// Paces the volleys with one 0.16-second event whose _object holds the volley row to fire
    /// next.
    /// </summary>
    Transformer_Scalar _Timer_Project=new Transformer_Scalar(0.0f);
    /// <summary>
    /// Number of volley rows; it must not exceed 5, the first dimension of _IsProjectileExist.
    /// </summary>
    int _LineCount=5;



    public struct sProjectileExist
    {
        public bool	_IsProjectile;
        public bool	_IsLast;
    }
    /// <summary>
    /// Indexed [volley row, lane], 5 rows by 8 lanes; _IsProjectile says whether that lane fires in
    /// that volley.
    /// </summary>
    sProjectileExist [,] _IsProjectileExist=new sProjectileExist[5,8];
    public GameEvent_GameEffect_Projectile_ArrowEntireLinear_Attack(Character character,ExcelData_EffectDataInfo	EffectDataInfo)
    {
        _eGameEventType=eGameEventType.eGameEvent_Projectile_ArrowEntireLinear_Attack;

        _Character_Agent=character;
        _ExcelData_EffectDataInfo=EffectDataInfo;

        // Each lane gets exactly _LineCount-2 (3) distinct rows. Random picks repeat until three
        // different rows are set, and a pick of an already set row just loops again.
        for(int x=0;x<8;x++)
        {
            for(int y=0;y<_LineCount;y++)
            {
                _IsProjectileExist[y,x]._IsProjectile=false;
                _IsProjectileExist[y,x]._IsLast=false;
            }

            while(true)
            {
                int nRand=Random.Range(0,_LineCount);
                if(_IsProjectileExist[nRand,x]._IsProjectile==false)
                {				
                    _IsProjectileExist[nRand,x]._IsProjectile=true;
                }

                int nSetCount=0;
                for(int i=0;i<_LineCount;i++)
                {
                    if(_IsProjectileExist[i,x]._IsProjectile)
                    {
                        nSetCount++;
                    }
                }
                // The count can only reach three right after a new row is set, so _IsLast marks
                // the third row picked for this lane, whichever row that is, not the latest volley
                // in time.
                if(nSetCount==_LineCount-2)
                {					
                    _IsProjectileExist[nRand,x]._IsLast=true;
                    break;
                }
            }
        }

        // Clearing old events and callbacks and stopping before adding the event gives the timer a
        // known starting state.
        _Timer_Project.OnResetEvent();
        _Timer_Project.OnResetCallback();
        _Timer_Project.OnStop();

        TransformerEvent_Scalar pEvent=null;
        // The trailing 0 is the first volley row, read back as the event's _object in
        // OnDone_Timer_Projectile.
        pEvent=new TransformerEvent_Scalar(0.16f,0.0f,0);
        _Timer_Project.AddEvent(pEvent);

        _Timer_Project.SetCallback(null,OnDone_Timer_Projectile);

        _Timer_Project.OnPlay();
    }

    public override void Update()
    {
        // 타이머
        _Timer_Project.Update(Time.deltaTime*Helper.GetCharacterGameProcessSpeed(_Character_Agent));

        // Projectiles already complete (arrived or hit) are skipped.
        foreach(GameEvent_GameEffect_Projectile_ArrowEntireLinear_Attack.ProjectileInfo projectileInfo in _ProjectileInfoList)
        {
            if(projectileInfo._IsComplete==true)
                continue;

           // Scaled by the agent's game process speed, like the volley timer, so arrows and
           // volleys slow down together.
           projectileInfo._Pos_Projectile.Update(Time.deltaTime*Helper.GetCharacterGameProcessSpeed(_Character_Agent));			

            // FX
            if(projectileInfo._FX_EffectParticle_Projectile!=null)
            {
                Vector3 vCurrPos=(Vector3)(projectileInfo._Pos_Projectile.GetCurScalar3());

                projectileInfo._FX_EffectParticle_Projectile.SetPosition(vCurrPos);

                // Heading is the movement since the previous frame. The particle is rotated from
                // (0,0,-1) to face it, and _vPrevPos is then updated for the next frame.
                Vector3 vNewFront=vCurrPos-projectileInfo._vPrevPos;
                vNewFront.Normalize();
                Quaternion dir=Quaternion.FromToRotation(new Vector3(0.0f,0.0f,-1.0f),vNewFront);
                projectileInfo._FX_EffectParticle_Projectile.SetRotation(dir);

                projectileInfo._vPrevPos=vCurrPos;

                // Check
                if(_ExcelData_EffectDataInfo!=null)
                {				
                    // Hit checks run only while the arrow still has a projectile particle.
                    Check_Enemy(projectileInfo);
                }
            }
        }
    }

    protected override void Inner_OnDestroy()
    {
        foreach(GameEvent_GameEffect_Projectile_ArrowEntireLinear_Attack.ProjectileInfo projectileInfo in _ProjectileInfoList)
        {
            // Particle
            if(projectileInfo._FX_EffectParticle_Projectile!=null)
            {
                AppInstance.Instance._ParticleManager.RemoveParticleInfo(projectileInfo._FX_EffectParticle_Projectile);
            }
        }
        _ProjectileInfoList.Clear();
    }

    public void OnDone_Timer_Projectile(TransformerEvent eventValue)
    {
        // Row index of the volley to fire now: 0 on the first call, then incremented below.
        int nIndex=(int)eventValue._object;


        for(int i=0;i<8;i++)
        {
            if(_IsProjectileExist[nIndex,i]._IsProjectile==true)
            {
                CreateProjectile(i,_IsProjectileExist[nIndex,i]._IsLast);
            }
        }

        // Rows 0 to 3 advance the same event's _object and replay the timer. After row 4
        // (_LineCount-1) the timer is left stopped, so exactly five volleys fire.
        if(nIndex!=(_LineCount-1))
        {
            nIndex+=1;
            eventValue._object=nIndex;

            _Timer_Project.SetCallback(null,OnDone_Timer_Projectile);
            _Timer_Project.OnPlay();
        }
    }

    void CreateProjectile(int Index,bool IsLast)
    {
        InGame inGame=AppInstance.Instance._SceneManager.GetScene_InGame();
        if(inGame!=null)
        {
            InGameBackGround inGamePlayBackGround=inGame.GetInGameBackGround();
            if(inGamePlayBackGround!=null)
            {
                Vector3 vMin=inGamePlayBackGround.GetMin();
                Vector3 vMax=inGamePlayBackGround.GetMax();

                // Lane spacing is one eighth of the background width. For example, min x 0 and max
                // x 800 give 100.
                float fDistance=(vMax.x-vMin.x)/8.0f;
                Vector3 vStartPos=new Vector3(vMax.x-fDistance,0.0f,vMax.z+10.0f);

                // 지형
                float fLandScapeHeight=Helper.GetLandScapeHeight(vStartPos.x,vStartPos.z);			
                // Height is sampled at lane 0's start point only, so every lane launches from the
                // same height, 40 above that terrain.
                vStartPos.y=fLandScapeHeight+40.0f;

                GameEvent_GameEffect_Projectile_ArrowEntireLinear_Attack.ProjectileInfo projectileInfo=new GameEvent_GameEffect_Projectile_ArrowEntireLinear_Attack.ProjectileInfo();
                _ProjectileInfoList.Add(projectileInfo);

                projectileInfo._IsEffectActive=IsLast;

                // Lane Index sits Index+1 spacings inside max x. With the example above, lane 0 is
                // at x 700 and lane 7 at x 0 (the min edge).
                Vector3 vPos=new Vector3(vStartPos.x-(fDistance*Index),vStartPos.y,vStartPos.z);
                projectileInfo._vPrevPos=vPos;


                // The arrow keeps its x and height and travels 1.8 times the background depth
                // toward −z. For example, a depth of 1000 gives 1800.
                Vector3 vTarget=new Vector3(vPos.x,vPos.y,vPos.z-((vMax.z-vMin.z)*1.8f));				

                float fTime=0.0f;
                // A projectile speed of 0 falls back to 1900 units per second, so 1800 units take
                // about 0.95 seconds.
                if(_ExcelData_EffectDataInfo._ProjectileSpeed==0.0f)
                {
                    fTime=Vector3.Distance(vPos,vTarget)/1900.0f;		
                }
                else
                {
                    fTime=Vector3.Distance(vPos,vTarget)/_ExcelData_EffectDataInfo._ProjectileSpeed;
                }

                projectileInfo._Pos_Projectile.OnResetEvent();
                projectileInfo._Pos_Projectile.OnResetCallback();
                projectileInfo._Pos_Projectile.OnStop();

                TransformerEvent_Scalar3 pEventT=null;
                pEventT = new TransformerEvent_Scalar3(0.0f,vPos);
                projectileInfo._Pos_Projectile.AddEvent(pEventT);

                // This end event's object is projectileInfo, which OnDone_Arrive casts back from
                // _object when the transformer finishes.
                pEventT = new TransformerEvent_Scalar3(fTime,vTarget,projectileInfo);
                projectileInfo._Pos_Projectile.AddEvent(pEventT);
                projectileInfo._Pos_Projectile.SetCallback(null,OnDone_Arrive);
                projectileInfo._Pos_Projectile.OnPlay();


                string strShotFXName=_ExcelData_EffectDataInfo._ProjectileShotParticle;
                string strFXName=_ExcelData_EffectDataInfo._ProjectileParticle;
                // The shot particle is spawned at the start point and not tracked.
                if(strShotFXName!=string.Empty)
                {
                    AppInstance.Instance._ParticleManager.LoadParticleSystem(strShotFXName,vPos,null);
                }

                if(strFXName!=string.Empty)
                {
                    // projectileInfo is passed as parameter data. When the particle loads, the
                    // callback copies its SphereCollider radius into _Projectile_Radius.
                    projectileInfo._FX_EffectParticle_Projectile=AppInstance.Instance._ParticleManager.LoadParticleSystem(strFXName,projectileInfo,vPos,
                    (info) =>
                        {
                            if(info!=null)
                            {
                                SphereCollider pSC=info.GetGameObject().GetComponent<SphereCollider>();
                                if(pSC!=null)
                                {
                                    projectileInfo=info.GetParametaData() as GameEvent_GameEffect_Projectile_ArrowEntireLinear_Attack.ProjectileInfo;

                                    projectileInfo._Projectile_Radius=pSC.radius;
                                }
                            }
                        }
                    );
                }
            }
        }
    }	

    public void OnDone_Arrive(TransformerEvent eventValue)
    {
        GameEvent_GameEffect_Projectile_ArrowEntireLinear_Attack.ProjectileInfo projectileInfo=(GameEvent_GameEffect_Projectile_ArrowEntireLinear_Attack.ProjectileInfo)eventValue._object;
       

        if(projectileInfo._FX_EffectParticle_Projectile!=null)
        {
            AppInstance.Instance._ParticleManager.RemoveParticleInfo(projectileInfo._FX_EffectParticle_Projectile);
            projectileInfo._FX_EffectParticle_Projectile=null;
        }

        // The arrow is marked complete before OnCheckDone_Projectile, which checks the projectile
        // list.
        projectileInfo._IsComplete=true;
        OnCheckDone_Projectile();
    }
}
