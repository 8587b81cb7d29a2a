// Stand-in for NGUI's BetterList (the UI library ships as source in a Unity project and is not here): a list whose backing buffer and used size are public.
public class BetterList<T>
{
	public T[] buffer;
	public int size = 0;

	public void Add (T item)
	{
		if (buffer == null || size == buffer.Length) System.Array.Resize(ref buffer, size == 0 ? 32 : size * 2);
		buffer[size++] = item;
	}

	public void Clear () { size = 0; }
}
