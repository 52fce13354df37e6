/*
 * Fires shots that fly along an arc from the spawn point to a target and shows a cross-hair at the
 * target. For an effect aimed at the player, the target keeps the shot's x and takes the player's
 * y and z. For one aimed at enemies, it lies _AttackLength along negative z. Update advances each
 * arc every frame, turns the flight particle along its motion and runs the hit test, and
 * OnDone_Arrive runs a last test at landing and completes the entry.
 */
using UnityEngine;
   
public class GameEvent_GameEffect_Projectile_Arch_Attack : GameEvent_GameEffect_Projectile
{
    /// <summary>
    /// Adds the cross-hair particle and the arc that moves the shot. The arc built here is replaced
    /// when the shot is fired.
    /// </summary>
    public class ProjectileInfo : ProjectileInfo_Base
    {
        public ParticleInfo _ParticleInfo_Target  = null;
        
        public ArchGenerator _ArchGenerator       = new ArchGenerator();
    }
    
    public GameEvent_GameEffect_Projectile_Arch_Attack(Character character, ExcelData_EffectDataInfo EffectDataInfo, bool IsImmediateExecute)
    {
        _eGameEventType = eGameEventType.eGameEvent_Projectile_Arch_Attack;
        Initialize(character, EffectDataInfo, IsImmediateExecute);
    }

    public override void Update()
    {
        foreach(ProjectileInfo projectileInfo in _ProjectileInfoList)
        {
            if(projectileInfo._IsComplete == false)
            {
                // The arc advances by frame time multiplied by the agent's game process speed.
                projectileInfo._ArchGenerator.Update(Time.deltaTime * Helper.GetCharacterGameProcessSpeed(_Character_Agent));
                
                if( projectileInfo._FX_EffectParticle_Projectile != null )
                {
                    Vector3 vCurrPos = projectileInfo._ArchGenerator.GetCurrPos();
                    projectileInfo._FX_EffectParticle_Projectile.SetPosition(vCurrPos);                       
                    
                    // The facing comes from this frame's step: the particle's negative z axis is
                    // turned onto the direction from last frame's position to the new one, which
                    // is then stored for the next frame.
                    Vector3 vDir = vCurrPos - projectileInfo._vPrevPos;
                    vDir.Normalize();
                   
                    Quaternion rot = Quaternion.FromToRotation( new Vector3(0, 0, -1), vDir );
                    projectileInfo._FX_EffectParticle_Projectile.SetRotation(rot);
                    projectileInfo._vPrevPos = vCurrPos;

                    // Hits are tested every frame in flight. A shot removed on a hit is skipped on
                    // later frames because it is marked complete.
                    switch(_ExcelData_EffectDataInfo._eGameEffectTarget)
                    {
                        case eGameEffectTarget.Player  : Check_Player((ProjectileInfo)projectileInfo);
                            break;
                        case eGameEffectTarget.Enemy   : Check_Enemy((ProjectileInfo)projectileInfo);
                            break;
                    }
                }
            }
        }
    }
    
    protected override void OnDone_Attack(Vector3 vCurrPos)
    {
        if(_Character_Agent.IsVisible() == true && _ExcelData_EffectDataInfo != null)
        {
            // The entry is added before anything is loaded, so OnCheckDone_Projectile counts it
            // even if no particle is set up.
            ProjectileInfo projectileInfo = new ProjectileInfo();
            _ProjectileInfoList.Add(projectileInfo);
            projectileInfo._vPrevPos      = vCurrPos;

            Vector3 vTargetPos = Vector3.zero;
            switch(_ExcelData_EffectDataInfo._eGameEffectTarget)
            {
                case eGameEffectTarget.Player:
                    Character_Player player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
                    if(player != null)
                    {
                        Vector3 vPlayerPos = player.GetPosition();
                        // Only y and z follow the player, so the shot lands in the player's row at
                        // its own x. From (2,5,40) with the player at (0,0,0), it aims at (2,0,0).
                        vTargetPos = new Vector3(vCurrPos.x, vPlayerPos.y, vPlayerPos.z);
                    }
                    break;    
                case eGameEffectTarget.Enemy:
                    vTargetPos = vCurrPos + new Vector3(0.0f, 0.0f, - _ExcelData_EffectDataInfo._AttackLength);
                    break;            
            }
   
            
            // The arc carries projectileInfo as its data so OnDone_Arrive can find the entry.
            // Speed comes from the effect data.
            projectileInfo._ArchGenerator          = new ArchGenerator(vCurrPos, vTargetPos, 0.35f, ArchGenerator.eCalculateType.eCalculate_Speed, _ExcelData_EffectDataInfo._ProjectileSpeed, projectileInfo);
            projectileInfo._ArchGenerator.OnStart();
            projectileInfo._ArchGenerator.SetCallback(OnDone_Arrive);
 
            string strShotParticle = _ExcelData_EffectDataInfo._ProjectileShotParticle;	
            if(strShotParticle != string.Empty)
            {
                AppInstance.Instance._ParticleManager.LoadParticleSystem(strShotParticle, vCurrPos, null);
            }
            
            string strProjectileParticle = _ExcelData_EffectDataInfo._ProjectileParticle;	
            if(strProjectileParticle != string.Empty)
            {
                // The flight particle also carries projectileInfo. Its load callback copies the
                // SphereCollider radius onto that entry; without a collider, the radius stays 0.
                projectileInfo._FX_EffectParticle_Projectile = AppInstance.Instance._ParticleManager.LoadParticleSystem(strProjectileParticle
                                                                            , projectileInfo
                                                                            , vCurrPos
                                                                             , (info) =>
                                                                              {
                                                                                if(info != null)
                                                                                {
                                                                                    SphereCollider collider = info.GetGameObject().GetComponent<SphereCollider>();
                                                                                    if(collider != null)
                                                                                    {
                                                                                        projectileInfo = info.GetParametaData() as ProjectileInfo;
                                                                                        projectileInfo._Projectile_Radius = collider.radius;
                                                                                    }
                                                                                }
                                                                             });    
            }
            
            // The cross-hair is raised 5 units on y from the target it marks, and is removed on
            // landing or in Inner_OnDestroy.
            vTargetPos.y += 5.0f;
            projectileInfo._ParticleInfo_Target = AppInstance.Instance._ParticleManager.LoadParticleSystem("Cross_Hair", vTargetPos, null);    
        }
    }

    /// <summary>
    /// When the arc lands, a projectile with its particle does a final hit test at the end point (as
    /// in flight); then the projectile and cross-hair are removed and the entry is marked complete.
    /// </summary>
    public void OnDone_Arrive(ArchGenerator archGenerator)
    {
        ProjectileInfo projectileInfo = archGenerator.GetParametaData() as ProjectileInfo;
        if(projectileInfo != null)
        {
            // A shot whose flight particle was never loaded is never hit-tested, either in flight
            // or here.
            if(projectileInfo._FX_EffectParticle_Projectile != null)
            {
                Vector3 vCurrPos = projectileInfo._ArchGenerator.GetCurrPos();
                projectileInfo._FX_EffectParticle_Projectile.SetPosition(vCurrPos); 

                switch(_ExcelData_EffectDataInfo._eGameEffectTarget)
                {
                    case eGameEffectTarget.Player  : Check_Player(projectileInfo);
                        break;
                    case eGameEffectTarget.Enemy   : Check_Enemy(projectileInfo);
                        break;
                } 
            }

            AppInstance.Instance._ParticleManager.RemoveParticleInfo(projectileInfo._FX_EffectParticle_Projectile);
            AppInstance.Instance._ParticleManager.RemoveParticleInfo(projectileInfo._ParticleInfo_Target);
            projectileInfo._FX_EffectParticle_Projectile = null;
            projectileInfo._ParticleInfo_Target          = null;
            projectileInfo._IsComplete                   = true;
   
            OnCheckDone_Projectile();
        }      
    }
    
    protected override void Inner_OnDestroy()
    {
        // Cross-hairs are removed here before the base removes the flight particles and clears the
        // list.
        foreach(ProjectileInfo projectileInfo in _ProjectileInfoList)
        {
            if(projectileInfo._ParticleInfo_Target != null)
            {
                AppInstance.Instance._ParticleManager.RemoveParticleInfo(projectileInfo._ParticleInfo_Target);
            }
        }

        base.Inner_OnDestroy();
    }
}
