/*
 * Wraps the selected hero's around particle effect. Its radius comes from a SphereCollider on the
 * loaded effect, kept as the original and multiplied by SetScale. BallObject reads GetRadius to
 * place the ball just short of it.
 */
using UnityEngine;

public class Player_Around 
{
    private ParticleInfo           _FX_EffectParticle_Around;


    /// <summary>
    /// Stays zero until the load callback finds a SphereCollider, or for good if the effect has
    /// none.
    /// </summary>
    private float                   _Radius             = 0.0f;
    private float                   _OriginRadius       = 0.0f;

    public Player_Around()
    {
        uint nSelectHeroID = AppInstance.Instance._MyInfo.UserInfo.selectcharid;

        ExcelData_HeroParticleDataInfo excelData_HeroParticleData = ExcelDataManager.Instance.GetExcelData<ExcelData_HeroParticleData>().FindItem(nSelectHeroID);
        
        _FX_EffectParticle_Around =  AppInstance.Instance._ParticleManager.LoadParticleSystem(excelData_HeroParticleData._PlayerAroundEffect, Vector3.zero, (ParticleInfo info) => {
            SphereCollider collider = info.GetGameObject().GetComponent<SphereCollider>();

            if(collider != null)
            {
                _Radius = collider.radius;
                _OriginRadius = _Radius;
            }
        });
    }

    public void SetPosition(Vector3 vPos)
    {
        float fPosY = Helper.GetLandScapeHeight(vPos.x, vPos.z);
        // The effect floats five units above the terrain, whatever y the caller passes.
        vPos.y = fPosY + 5.0f;

        if(_FX_EffectParticle_Around != null)
        {
            _FX_EffectParticle_Around.SetPosition(vPos);
        }
    }

    public void SetRotation(Vector3 vRot)
    {
        if (_FX_EffectParticle_Around != null)
        {
            _FX_EffectParticle_Around.SetRotation(vRot);
        }
    }
    
    public void SetScale(float scale)
    {
        if (_FX_EffectParticle_Around != null)
        {
            _FX_EffectParticle_Around.SetScale(scale);

            // If this runs before the load callback, the original radius is still zero, so the
            // radius becomes zero. The callback later resets it to the unscaled collider radius.
            _Radius = _OriginRadius * scale;
        }
    }

    public Vector3 GetPosition()
    {
        if (_FX_EffectParticle_Around != null)
        {
            return _FX_EffectParticle_Around.GetPosition();
        }
        
        return Vector3.zero;
    }

    public float GetRadius()
    {
        return _Radius;
    }

    public void OnPlay()
    {
        if (_FX_EffectParticle_Around != null)
        {
            _FX_EffectParticle_Around.OnPlay();
        }
    }
    
    public void OnStop()
    {
        if (_FX_EffectParticle_Around != null)
        {
            _FX_EffectParticle_Around.OnStop();
        }
    }
}
