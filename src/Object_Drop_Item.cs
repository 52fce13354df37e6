/*
 * Moves dropped items along the terrain toward a target point and applies their effects to the
 * player on contact. Each Drop_Item loads its particle, then animates from the drop point to the
 * target over a time set by distance and a fixed speed. Every frame it snaps its height to the
 * terrain and checks overlap with the player. Drop_ItemManager owns the items and updates them
 * each frame. It removes items only at the start of its next Update, through a deferred list fed
 * by both pickup and arrival.
 */
using System.Collections.Generic;

using UnityEngine;

public class Drop_Item {
    private ExcelData_ItemDataInfo _ExcelData_ItemDataInfo;
    private ParticleInfo _ParticleInfo_Item;
    private float _Radius;

    private Vector3 _vPos = Vector3.zero;
    private Vector3 _vTargetPos = Vector3.zero;

    private Transformer_Scalar3 _Pos = new Transformer_Scalar3(Vector3.zero);
    private Transformer_Scalar _Scale = new Transformer_Scalar(1);
    private float _PrevScale = 1f;

    public Drop_Item(Vector3 vPos, Vector3 vTargetPos, ExcelData_ItemDataInfo ItemDataInfo) {
        _vPos = vPos;
        _vTargetPos = vTargetPos;

        _ExcelData_ItemDataInfo = ItemDataInfo;
        _ParticleInfo_Item = AppInstance.Instance._ParticleManager.LoadParticleSystem(_ExcelData_ItemDataInfo._EffectFileName, Vector3.zero,
            delegate (ParticleInfo info) {
                if (info != null) {
                    GameObject gameObject = info.GetGameObject();
                    SphereCollider _SphereCollider = gameObject.GetComponentInChildren<SphereCollider>();
                    // The loaded effect's collider radius serves as the item's size for the ground
                    // offset and the pickup test.
                    _Radius = _SphereCollider.radius;

                    float fDistance = Vector3.Distance(_vPos, _vTargetPos);
                    // Travel time is distance over _DropItemSpeed, so the item moves at that speed
                    // for any distance; the animation ends in OnDone_Arrive.
                    float fArriveTime = fDistance / (GameDefine._DropItemSpeed);

                    _Pos = new Transformer_Scalar3(_vPos);

                    TransformerEvent_Scalar3 _TransformerEventScalar3 = null;
                    _TransformerEventScalar3 = new TransformerEvent_Scalar3(fArriveTime, _vTargetPos);
                    _Pos.AddEvent(_TransformerEventScalar3);
                    _Pos.SetCallback(null, OnDone_Arrive);
                    _Pos.OnPlay();
                }
            });
    }

    public void OnDestroy() {
        AppInstance.Instance._ParticleManager.RemoveParticleInfo(_ParticleInfo_Item);
        _ParticleInfo_Item = null;
    }

    public void Update() {
        // Position and scale advance on time scaled by the enemy speed multiplier.
        _Pos.Update(Time.deltaTime * GameInfo._GameProcessSpeed_Enemy);
        Vector3 vPos = _Pos.GetCurScalar3();

        _Scale.Update(Time.deltaTime * GameInfo._GameProcessSpeed_Enemy);
        float fScale = _Scale.GetCurScalar();

        if (_ParticleInfo_Item != null) {
            float fLandScapeHeight = Helper.GetLandScapeHeight(vPos.x, vPos.z);
            // Height becomes terrain height plus the radius so the item rides on the ground.
            vPos.y = fLandScapeHeight + _Radius;

            _ParticleInfo_Item.SetPosition(vPos);

            // Scale is pushed to the particle only when it changed since the last frame.
            if (_PrevScale != fScale) {
                _ParticleInfo_Item.SetScale(fScale);
                _PrevScale = fScale;
            }

            Check_Player(vPos);
        }
    }

    private void Check_Player(Vector3 vPos) {
        Character_Player _Character = AppInstance.Instance._CharacterManager.GetCharacter_Player();
        // No pickup while the player moves to the center point. Copying the player's y makes the
        // test horizontal: a hit means the distance is at most both radii combined.
        if (_Character != null && _Character.IsMove_CenterPoint() == false) {
            Vector3 vCharPos = _Character.GetPosition();
            vPos.y = vCharPos.y;
            float fCharRadius = _Character.GetRadius();

            if (_Radius + fCharRadius >= Vector3.Distance(vCharPos, vPos)) {
                // Removal is queued first. Each nonzero effect id found in the item effect table
                // is then applied with the player as user and sole target, followed by the pickup
                // particle and sound.
                AppInstance.Instance._Drop_ItemManager.ArriveDropItem(this);

                List<Character> _TargetList = new List<Character>();
                _TargetList.Add(_Character);

                ExcelData_EffectData _ExcelData_EffectData = ExcelDataManager.Instance.GetExcelData<ExcelData_EffectData_Item>();

                int ItemEffectIDCount = _ExcelData_ItemDataInfo._EffectIDList.Count;
                for (int i = 0; i < ItemEffectIDCount; i++) {
                    if (_ExcelData_ItemDataInfo._EffectIDList[i] != 0) {
                        ExcelData_EffectDataInfo _ExcelData_EffectDataInfo = _ExcelData_EffectData.FindItem(_ExcelData_ItemDataInfo._EffectIDList[i]);
                        if (_ExcelData_EffectDataInfo != null) {
                            Used_Effect _Used_Effect = AppInstance.Instance._Used_EffectManager.Used_Effect(_Character, _TargetList, _ExcelData_EffectDataInfo);
                            _Used_Effect.ActiveEffect(true);
                        }
                    }
                }

                AppInstance.Instance._ParticleManager.LoadParticleSystem("FX_ItemGet03", _Character.GetPosition(), null);
                AppInstance.Instance._SoundPlayer.EffSoundPlay(_ExcelData_ItemDataInfo._SoundFileName);
            }
        }
    }

    public void OnDone_Arrive(TransformerEvent eventValue) {
        // Reaching the target also queues removal, so an item not picked up vanishes there.
        AppInstance.Instance._Drop_ItemManager.ArriveDropItem(this);
    }
}

public class Drop_ItemManager {
    List<Drop_Item> _Drop_ItemList = new List<Drop_Item>();
    List<Drop_Item> _Remove_Drop_ItemList = new List<Drop_Item>();

    public Drop_ItemManager() {
    }

    /// <summary>
    /// The break is needed because the list was just modified. A duplicate queue entry finds no
    /// match the second time, so an item queued by both pickup and arrival is destroyed once.
    /// </summary>
    void UpdateRemove() {
        foreach (Drop_Item _RemoveItem in _Remove_Drop_ItemList) {
            foreach (Drop_Item _VisibleItem in _Drop_ItemList) {
                if (_RemoveItem == _VisibleItem) {
                    _VisibleItem.OnDestroy();
                    _Drop_ItemList.Remove(_VisibleItem);
                    break;
                }
            }
        }
        _Remove_Drop_ItemList.Clear();
    }

    public void Update() {
        // Removal runs first, so items queued during this frame's loop, which cannot change the
        // list mid-iteration, go on the next frame.
        UpdateRemove();

        foreach (Drop_Item _Drop_Item in _Drop_ItemList) {
            _Drop_Item.Update();
        }
    }

    public void AppearDropItem(Vector3 vPos, Vector3 vTargetPos, ExcelData_ItemDataInfo ItemDataInfo) {
        Drop_Item _Drop_Item = new Drop_Item(vPos, vTargetPos, ItemDataInfo);
        _Drop_ItemList.Add(_Drop_Item);
    }

    public void ArriveDropItem(Drop_Item drop_item) {
        _Remove_Drop_ItemList.Add(drop_item);
    }

    public void RemoveDropItemAll() {
        // Only queues the items; they are destroyed on the next Update.
        foreach (Drop_Item _VisibleItem in _Drop_ItemList) {
            _Remove_Drop_ItemList.Add(_VisibleItem);
        }
    }

    public int GetNumDropItem() {
        return _Drop_ItemList.Count;
    }
}
