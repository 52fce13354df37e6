using UnityEngine;

/// <summary>
/// 몬스터 오브젝트 메모리 풀링을 위한 클래스
/// </summary>
public sealed class CharacterMemoryPool : MemoryPool<Character_Enemy>
{
    public CharacterMemoryPool()
        : base()
    { }

    /// <summary>
    /// 해지 요청시 오브젝트도 Destroy
    /// </summary>
    public override void Clear()
    {
        // Every pooled enemy's OnDestroy runs before the base class drops the slot references,
        // because once slots are nulled the objects can no longer be reached.
        for (int i = 0; i < _Items.Length; ++i)
            _Items[i]._Object.OnDestroy();

        base.Clear();
    }
}
