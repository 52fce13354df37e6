/*
 * Fires shots that arc to a landing point and then damage an area there for a set time. Update
 * moves each shot while in flight. OnDone_Arrive removes the flight particle, stores the landing
 * point in _vPrevPos and starts a timer of _KeepTime. Each frame until the area ends, Update tests
 * the player or the visible enemies against a circle of _AttackRange around that point. The area
 * ends at its first hit or when the timer calls OnDone_Effect, and the event is done once every
 * entry has ended; the base completion check is emptied for this.
 */
using UnityEngine;
    
public class GameEvent_GameEffect_Projectile_Arch_Range_Attack : GameEvent_GameEffect_Projectile
{
    /// <summary>
    /// Adds the flags that split a shot's life into flight, area check and end, plus the arc and
    /// the area timer.
    /// </summary>
    public class ProjectileInfo : ProjectileInfo_Base
    {
        /// <summary>
        /// Set on landing. From then on, the area is checked instead of the arc being moved.
        /// </summary>
        public bool        _CheckStart = false;
        /// <summary>
        /// Set when the area ends, by a hit or by the timer. OnCheckDone_Range waits for it on
        /// every entry.
        /// </summary>
        public bool        _CheckEnd   = false;
        
        public ArchGenerator _ArchGenerator     = new ArchGenerator();
        public Transformer_Scalar _Timer_Check  = new Transformer_Scalar(0.0f);
    }
    
    public GameEvent_GameEffect_Projectile_Arch_Range_Attack(Character character, ExcelData_EffectDataInfo EffectDataInfo , bool IsImmediateExecute)
    {
        _eGameEventType = eGameEventType.eGameEvent_Projectile_Arch_Range_Attack;
        Initialize(character, EffectDataInfo, IsImmediateExecute);
    }
    
    public override void Update()
    {
        foreach(ProjectileInfo projectileInfo in _ProjectileInfoList)
        {
            // In flight means not complete and not yet landed. The same particle steering as the
            // single-target arc is used, but no hit test runs during flight.
            if(projectileInfo._IsComplete == false && projectileInfo._CheckStart == false)
            {
                projectileInfo._ArchGenerator.Update(Time.deltaTime * Helper.GetCharacterGameProcessSpeed(_Character_Agent));
                
                if( projectileInfo._FX_EffectParticle_Projectile != null )
                {
                    Vector3 vCurrPos = projectileInfo._ArchGenerator.GetCurrPos();
                    projectileInfo._FX_EffectParticle_Projectile.SetPosition(vCurrPos);                       
                    
                    Vector3 vDir = vCurrPos - projectileInfo._vPrevPos;
                    vDir.Normalize();
                   
                    Quaternion rot = Quaternion.FromToRotation( new Vector3(0, 0, -1), vDir );
                    projectileInfo._FX_EffectParticle_Projectile.SetRotation(rot);
                    projectileInfo._vPrevPos = vCurrPos;
                }
            }
            else if(projectileInfo._IsComplete == true && projectileInfo._CheckStart == true && projectileInfo._CheckEnd == false)
            {
                projectileInfo._Timer_Check.Update(Time.deltaTime * Helper.GetCharacterGameProcessSpeed(_Character_Agent));

                switch(_ExcelData_EffectDataInfo._eGameEffectTarget)
                {
                    case eGameEffectTarget.Player  : Check_Player(projectileInfo);
                        break;
                    case eGameEffectTarget.Enemy   : Check_Enemy(projectileInfo);
                        break;
                }
            }
        }
    }

    protected override void OnDone_Attack(Vector3 vCurrPos)
    {
        if(_Character_Agent.IsVisible() == true && _ExcelData_EffectDataInfo != null)
        {
            ProjectileInfo projectileInfo     = new ProjectileInfo();
            _ProjectileInfoList.Add(projectileInfo);
            projectileInfo._vPrevPos = vCurrPos;

            Vector3 vTargetPos = Vector3.zero;
            switch(_ExcelData_EffectDataInfo._eGameEffectTarget)
            {
                case eGameEffectTarget.Player:
                    Character_Player player = AppInstance.Instance._CharacterManager.GetCharacter_Player();
                    if(player != null)
                    {
                        Vector3 vPlayerPos = player.GetPosition();
                        // The player target takes the player's y and z, with z pushed 15 further,
                        // at the shot's own x. From (2,5,40) with the player at (0,0,0), the shot
                        // aims at (2,0,15).
                        vTargetPos = new Vector3(vCurrPos.x, vPlayerPos.y, vPlayerPos.z + 15.0f);
                    }
                    break;    
                case eGameEffectTarget.Enemy:
                    vTargetPos = vCurrPos + new Vector3(0.0f, 0.0f, - _ExcelData_EffectDataInfo._AttackLength);
                    break;            
            }
            
            // The arc carries projectileInfo so OnDone_Arrive can find this entry again.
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
                // The load callback copies the SphereCollider radius onto the entry. The area
                // tests in this class use _AttackRange, not this radius.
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
        }
    }
    
    public void OnDone_Arrive(ArchGenerator archGenerator)
    {
        ProjectileInfo projectileInfo = archGenerator.GetParametaData() as ProjectileInfo;
        if(projectileInfo != null)
        {
            // Landing sets _IsComplete and _CheckStart together, which moves the entry into
            // Update's area branch.
            AppInstance.Instance._ParticleManager.RemoveParticleInfo(projectileInfo._FX_EffectParticle_Projectile);
            projectileInfo._FX_EffectParticle_Projectile = null;
            projectileInfo._IsComplete = true;
            projectileInfo._CheckStart = true;
            // The landing point is the area centre, also for a projectile with no flight particle.
            projectileInfo._vPrevPos = projectileInfo._ArchGenerator.GetCurrPos();

            TransformerEvent_Scalar _event = null;
            // The timer event runs for _KeepTime and carries projectileInfo, which OnDone_Effect
            // reads back from the event.
            _event = new TransformerEvent_Scalar(_ExcelData_EffectDataInfo._KeepTime, 0.0f, projectileInfo);            
            projectileInfo._Timer_Check.AddEvent(_event);
            
            projectileInfo._Timer_Check.SetCallback(null, OnDone_Effect);
            projectileInfo._Timer_Check.OnPlay();
            
            string strDamageParticle = _ExcelData_EffectDataInfo._ProjectileDamageParticle;	
            if(strDamageParticle != string.Empty)
            {
                // _vPrevPos holds the landing point, the area centre.
                projectileInfo._FX_EffectParticle_Damage = AppInstance.Instance._ParticleManager.LoadParticleSystem(strDamageParticle, projectileInfo._vPrevPos, null);
            }
        }      
    }
    
    public void OnDone_Effect(TransformerEvent eventValue)
    {
        // The timer ending closes this area without a hit, then checks whether all areas are
        // closed.
        ProjectileInfo projectileInfo = eventValue._object as ProjectileInfo;
        if(projectileInfo != null)
        {
            projectileInfo._CheckEnd = true;
            OnCheckDone_Range();
        }
    }
    
    /// <summary>
    /// Replaces the base test. The player is hit when standing within _AttackRange plus its radius
    /// of the landing point, measured flat. The base's unbeatable-mode and effect checks are not
    /// part of this path.
    /// </summary>
    protected override void Check_Player(ProjectileInfo_Base projectileInfo)
    {
        ProjectileInfo rangeInfo = projectileInfo as ProjectileInfo;
        Character_Player player = AppInstance.Instance._CharacterManager.GetCharacter_Player();

        if(player != null && rangeInfo != null)
        {
            Vector3 vPlayerPos = player.GetPosition();
            Vector3 vCurrPos = rangeInfo._vPrevPos;
            float playerRadius = player.GetRadius();
            // Copying the player's y into the centre makes the distance horizontal. With range 3
            // and radius 1, a centre at (0,9,0) and the player at (3,0,2) give sqrt(13), about
            // 3.6, which is a hit.
            vCurrPos.y = vPlayerPos.y;
            
            float distance = Vector3.Distance(vPlayerPos, vCurrPos);
            if(distance <= _ExcelData_EffectDataInfo._AttackRange + playerRadius)
            {
                // A hit ends the area at once, so one area damages the player at most once.
                rangeInfo._ArchGenerator.OnStop();
                
                AppInstance.Instance._ParticleManager.RemoveParticleInfo(rangeInfo._FX_EffectParticle_Projectile);
                rangeInfo._FX_EffectParticle_Projectile = null;
                rangeInfo._IsComplete                   = true;
                rangeInfo._CheckEnd                     = true;

                OnCheckDone_Range();

                int nHP = player.CurrHP;
                // Damage is the effect data applied to the current HP, as in the base class.
                nHP = (int)Helper.Calculation_Excel_Effect(nHP, nHP, _ExcelData_EffectDataInfo);
                
                bool ret = player.SetCurrHP(nHP, true, eGameOverType.eGameOver_Projectile);
                if(ret == true)
                {
                    AppInstance.Instance._EnemyManager.OnWin();
                }
            }
        }
    }

    /// <summary>
    /// Visible enemies are tested in order and the first hit ends the loop. Because a hit also ends
    /// the area, each area damages at most one enemy.
    /// </summary>
    protected override void Check_Enemy(ProjectileInfo_Base projectileInfo)
    {
        ProjectileInfo rangeInfo = projectileInfo as ProjectileInfo;
        if(rangeInfo != null)
        {
            int numCharacter_Visible = AppInstance.Instance._EnemyManager.GetNumCharacter_Visible();
            for(int i = 0; i < numCharacter_Visible; ++i)
            {
                Character_Enemy enemyCharacter = AppInstance.Instance._EnemyManager.GetCharacter_Visible(i);
                if(Check_Enemy(rangeInfo, enemyCharacter))
                {
                    break;
                }
            }
        }
    }
    
    protected override bool Check_Enemy(ProjectileInfo_Base projectileInfo, Character character)
    {
        ProjectileInfo rangeInfo = projectileInfo as ProjectileInfo;
    
        Vector3 vEnemyPos = character.GetPosition();
        Vector3 vCurrPos = rangeInfo._vPrevPos;
        float enemyRadius = character.GetRadius();
        // The test is flat, as for the player, and enemies in the die pattern inside the circle
        // are passed over.
        vCurrPos.y = vEnemyPos.y;
        
        float distance = Vector3.Distance(vEnemyPos, vCurrPos);
        if(distance <= _ExcelData_EffectDataInfo._AttackRange + enemyRadius)
        {
            if(character.GetAction_Pattern().GetActionPatternType() != eActionPatternType.eActionPattern_Die)
            {
                // The area is closed before damage is decided, so a blocked hit still uses up the
                // area.
                rangeInfo._ArchGenerator.OnStop();
            
                AppInstance.Instance._ParticleManager.RemoveParticleInfo(rangeInfo._FX_EffectParticle_Projectile);
                rangeInfo._FX_EffectParticle_Projectile = null;
                rangeInfo._IsComplete                   = true;
                rangeInfo._CheckEnd                     = true;
    
                OnCheckDone_Range();
                
                if(character.GetCharacterType() == eCharacterType.eCharacter_Enemy)
                {
			        Character_Enemy enemy = (Character_Enemy)character;
			        // A Defence enemy whose current pattern is self-defence takes no damage, but
			        // true is still returned, so the search stops there.
			        if(enemy.GetEnemyClassType() == eEnemyClassType.Defence)
			        {
			            Action_Pattern_Enemy_Defence actionPattern = (Action_Pattern_Enemy_Defence)enemy.GetAction_Pattern();
			            if(actionPattern != null && actionPattern.GetActionPatternType() == eActionPatternType.eActionPattern_Self_Defence)
			            {
			                return true;
			            }
			        }
			    }
			    
		        int nHP = 0;
	            eCharacterType characterType = character.GetCharacterType();
	            switch(characterType)
	            {
	                // Only enemy-type characters lose HP, through SetCurrHP_Projecttile.
	                case eCharacterType.eCharacter_Enemy:
                    {
    	                nHP = ((Character_Enemy)character).CurrHP;
    	                nHP = (int)Helper.Calculation_Excel_Effect(nHP, nHP, _ExcelData_EffectDataInfo);
    	                ((Character_Enemy)character).SetCurrHP_Projecttile(nHP);
                    }
    	            break;
	            }    
	              
	            return true;
            }
        }
        
        return false;
    }
    
    /// <summary>
    /// Emptied so that _IsComplete, which is set on landing, never ends the event; completion
    /// follows _CheckEnd in OnCheckDone_Range.
    /// </summary>
    protected override void OnCheckDone_Projectile()
    {
    }
    
    /// <summary>
    /// Calls OnDone once every entry has _CheckEnd set. With an empty list, it calls OnDone at
    /// once.
    /// </summary>
    private void OnCheckDone_Range()
    {
        bool complete = true;
        foreach(ProjectileInfo projectileInfo in _ProjectileInfoList)
        {
            if(projectileInfo._CheckEnd == false)
            {
                complete = false;
            }
        }
        
        if(complete == true)
        {
            OnDone();
        }
    }
}
