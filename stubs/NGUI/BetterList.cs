// Replacement for NGUI's BetterList<T>, written for this project from its callers (UISpriteNumber fills
// vertex, uv and colour lists through Add, buffer and size).
public class BetterList<T>
{
	// Backing array; only the first `size` entries are in use.
	public T[] buffer;
	public int size;

	public void Add(T item)
	{
		if (buffer == null || size == buffer.Length)
		{
			T[] grown = new T[buffer == null ? 32 : buffer.Length * 2];
			if (buffer != null) System.Array.Copy(buffer, grown, size);
			buffer = grown;
		}
		buffer[size++] = item;
	}

	// Keeps the array for reuse, as the geometry is refilled often.
	public void Clear() { size = 0; }
}
