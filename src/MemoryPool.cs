using System;

/// <summary>
/// MemoryPool 기본형
/// </summary>
public abstract class MemoryPool<T> where T : new()
{
    /// <summary>
    /// 미리 생성된 오브젝트 리스트
    /// </summary>
    protected Item[] _Items;

    /// <summary>
    /// 비활성화된 오브젝트가 몇 개인지
    /// </summary>
    protected int _InActiveCount;

    protected MemoryPool()
    { }

    /// <summary>
    /// 할당하려는 개수만큼 Item객체를 생성.
    /// </summary>
    /// <param name="Count"></param>
    public virtual void Create(int Count)
    {
        // All slots start inactive and _InActiveCount equals Count; that count is not updated by
        // later get or release calls.
        _Items = new Item[Count];
        _InActiveCount = Count;

        for (int i = 0; i < Count; i++)
        {
            Item item = new Item();
            item._IsActive = false;

            _Items[i] = item;
        }
    }

    /// <summary>
    /// 생성된 Item객체에 object할당
    /// </summary>
    /// <param name="Index">item객체 인덱스</param>
    /// <param name="ob">할당할 object</param>
    public virtual void SetItemObject(int Index, T ob)
    {
        _Items[Index]._Object = ob;
    }

    /// <summary>
    /// 비활성화 항목을 반환.
    /// </summary>
    public virtual T GetInActiveItem()
    {
        for (int i = 0; i < _Items.Length; i++)
        {
            if (_Items[i]._IsActive == false)
            {
                _Items[i]._IsActive = true;
                return _Items[i]._Object;
            }
        }

        // When every slot is active, default(T) is null for reference types, so a new T is built;
        // it lives outside _Items and will not be tracked by SetInActiveItem.
        return default(T) != null ? default(T) : new T();
    }

    /// <summary>
    /// 할당된 Item객체중 ob와 같은 항목을 비활성화 처리
    /// </summary>
    /// <param name="ob">비활성화 설정할 object</param>
    public virtual void SetInActiveItem(T ob)
    {
        for (int i = 0; i < _Items.Length; i++)
        {
            // Matching is by reference, so only the exact instance handed out is released; an
            // unknown object changes nothing.
            if (object.ReferenceEquals(_Items[i]._Object, ob))
            {
                _Items[i]._IsActive = false;
                break;
            }
        }
    }

    /// <summary>
    /// 할당된 Item객체 모두 비활성화 처리
    /// </summary>
    public virtual void SetInActiveItemAll()
    {
        for (int i = 0; i < _Items.Length; i++)
        {
            _Items[i]._IsActive = false;
        }
    }

    /// <summary>
    /// 풀링한 Item객체를 모두 없앤다(onDestroy())
    /// </summary>
    public virtual void Clear()
    {
        // 오브젝트도 Destroy하려면 오버라이딩해서 사용.
        for (int i = 0; i < _Items.Length; i++)
        {
            // After Clear the slots are null, and any other call that reads _Object from them
            // throws until Create runs again.
            _Items[i] = null;
        }
    }

    protected class Item
    {
        public bool _IsActive; // Mempory Pool 로드하여 이 값이 false / 객체 요청시 result 객체 반환하면서 true 활성화 되고 Release Request 요청시 이 값이 false 가 되며 재활용된다
        public T _Object;
    }
}
