/*
 * Builds one object pool per enemy type from the enemy pool table and looks pooled enemies up by
 * enemy table ID. CreateMemoryPool_Enemy walks each pool row, builds that row's enemies from the
 * enemy and resource tables, and passes the list to Character.CheckLoadCompleteProcess with
 * OnDone_CharacterGameObjectLoad_Enemy as the callback. The callback wraps the loaded enemies in a
 * CharacterMemoryPool, hides them and stores the pool in the table. Pools must be registered
 * through that callback before GetInActiveGameObject_Enemy or SetInActiveGameObject_Enemy can find
 * them.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 적 몹 종류별로 객체 풀에 등록시키는 그룹 클래스
/// </summary>
public class CharacterMemoryPoolGroup
{
    /// <summary>
    /// 몹 종류별 객체 풀 정보
    /// </summary>
    private Dictionary<uint, CharacterMemoryPool> _CharacterMemoryPoolTable = new Dictionary<uint, CharacterMemoryPool>();
    
    public CharacterMemoryPoolGroup()
    { }

    /// <summary>
    /// 몹 종류별로 객체 풀 생성
    /// </summary>
    public void CreateMemoryPool_Enemy()
    {
        ExcelData_EnemyMemoryPoolData memoryPoolData = ExcelDataManager.Instance.GetExcelData<ExcelData_EnemyMemoryPoolData>();
        int iNumData = memoryPoolData.GetNumEnemyMemoryPool();

        for (int iPool = 0; iPool < iNumData; ++iPool)
        {
            // A new list for each pool row, so each load callback receives only that row's
            // enemies.
            List<Character> listCharacter = new List<Character>();

            ExcelData_EnemyMemoryPoolDataInfo poolDataInfo = memoryPoolData.GetEnemyMemoryPoolCount_byIndex(iPool);

            ExcelData_EnemyData      characterData        = ExcelDataManager.Instance.GetExcelData<ExcelData_EnemyData>();
            ExcelData_EnemyDataInfo  enemyDataInfo        = characterData.FindItem(poolDataInfo._EnemyTableID);

            ExcelData_ResourceData   resourceData         = ExcelDataManager.Instance.GetExcelData<ExcelData_ResourceData>();
            ExcelData_ResourceDataInfo resourceDataInfo   = resourceData.FindResourceDataInfo(enemyDataInfo._ResourceID);

            // _EnemyMemoryPoolCount decides how many copies are built; with a count of 0, an empty
            // list is passed on.
            for (int j = 0; j < poolDataInfo._EnemyMemoryPoolCount; ++j)
            {
                Character_Enemy charEnemy = CreateCharacterClass(enemyDataInfo._eEnemyClassType, enemyDataInfo);
                charEnemy.SetModelFileName(resourceDataInfo._FileName);
                charEnemy.SetResourceID(enemyDataInfo._ResourceID);
                listCharacter.Add(charEnemy.CreateCharacterProcess());
            }
            

            Character.CheckLoadCompleteProcess(listCharacter, OnDone_CharacterGameObjectLoad_Enemy);
        }

    }

    /// <summary>
    /// Enemy 생성 Load 후 CharacterMemoryPool 에 리스트 등록
    /// </summary>
    /// <param name="listCharacter"></param>
    public void OnDone_CharacterGameObjectLoad_Enemy(List<Character> listCharacter)
    {
        // An empty list registers no pool, but the in-game loading signal below is still sent.
        if (listCharacter.Count != 0)
        {
            // Every list comes from one pool row, so the first enemy's data _ID serves as the key
            // for the whole pool.
            Character_Enemy charEnemy = listCharacter[0] as Character_Enemy;
            ExcelData_EnemyDataInfo enemyDataInfo = charEnemy.GetEnemyDataInfo();

            CharacterMemoryPool characterMemoryPool = new CharacterMemoryPool();
            // Create makes one item per loaded enemy, and every item starts inactive.
            characterMemoryPool.Create(listCharacter.Count);

            for (int i = 0; i < listCharacter.Count; ++i)
            {
                characterMemoryPool.SetItemObject(i, listCharacter[i] as Character_Enemy);
                // Enemies stay hidden while they sit unused in the pool.
                listCharacter[i].SetVisible(false);
            }

            // Dictionary.Add throws if two pool rows resolve to the same enemy _ID.
            _CharacterMemoryPoolTable.Add(enemyDataInfo._ID, characterMemoryPool);
        }

        // This runs once per callback, and so once per pool row, whenever the current scene is the
        // in-game scene.
        if (AppInstance.Instance._SceneManager._eCurrSceneType == eSceneType.eSceneType_InGame)
        {
            AppInstance.Instance._SceneManager.GetScene_InGame().LoadingComplete_AssetBundle(eInGameStartAssetBundleType.eInGameStartAssetBundle_Enemys);
        }
    }


    /// <summary>
    /// Enemy 객체 생성, _eEnemyClassType 클래스 타입별 생성
    /// </summary>
    /// <param name="classType"></param>
    /// <param name="EnemyDataInfo"></param>
    /// <returns></returns>
    private Character_Enemy CreateCharacterClass(eEnemyClassType classType, ExcelData_EnemyDataInfo EnemyDataInfo)
    {
        Character_Enemy character = null;

        // Any class type not listed here leaves character null.
        switch (classType)
        {
            case eEnemyClassType.Base:
                character = new Character_Enemy_Base(EnemyDataInfo);
                break;

            case eEnemyClassType.Long:
                character = new Character_Enemy_Long(EnemyDataInfo);
                break;

            case eEnemyClassType.Ninja:
                character = new Character_Enemy_Ninja(EnemyDataInfo);
                break;

            case eEnemyClassType.Defence:
                character = new Character_Enemy_Defence(EnemyDataInfo);
                break;

            case eEnemyClassType.Goalkeeper:
                character = new Character_Enemy_Goalkeeper(EnemyDataInfo);
                break;
        }

        return character;
    }

    /// <summary>
    /// 요청된 적몹의 메모리 풀중 사용중이 아니라 적몹 요청할 때
    /// </summary>
    /// <param name="EnemyTableID"></param>
    /// <returns></returns>
    public Character_Enemy GetInActiveGameObject_Enemy(uint EnemyTableID)
    {
        // When every item in the pool is active, the base pool's fallback returns a newly
        // constructed Character_Enemy that the pool does not track. An unknown ID returns null.
        if(_CharacterMemoryPoolTable.ContainsKey(EnemyTableID))
            return _CharacterMemoryPoolTable[EnemyTableID].GetInActiveItem();

        return null;
    }

    /// <summary>
    /// 요청된 적몹의 메모리 풀 중 적몹이 없어졌을 때 풀에 저장할 때
    /// </summary>
    /// <param name="EnemyTableID"></param>
    /// <param name="character"></param>
    public void SetInActiveGameObject_Enemy(uint EnemyTableID, Character_Enemy character)
    {
        // The pool matches the object by reference. An object that did not come from this pool, or
        // an unknown ID, leaves everything unchanged.
        if(_CharacterMemoryPoolTable.ContainsKey(EnemyTableID))
            _CharacterMemoryPoolTable[EnemyTableID].SetInActiveItem(character);
    }

    /// <summary>
    /// MemoryPool 해지
    /// </summary>
    public void Clear()
    {
        // Each pool destroys its objects and nulls its items, but the pool entries stay in the
        // table.
        foreach (KeyValuePair<uint, CharacterMemoryPool> pair in _CharacterMemoryPoolTable)
        {
            pair.Value.Clear();
        }
    }
}
