// Stand-in for NGUI's BetterList (the UI library ships as source in a Unity project and is not here): a list whose backing buffer and used size are public.
using System.Collections.Generic;

public class BetterList<T>
{
	public T[] buffer;
	public int size = 0;

	public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

	public void Add (T item)
	{
		if (buffer == null || size == buffer.Length) System.Array.Resize(ref buffer, size == 0 ? 32 : size * 2);
		buffer[size++] = item;
	}

	public bool Remove (T item)
	{
		for (int i = 0; i < size; i++)
		{
			if (!EqualityComparer<T>.Default.Equals(buffer[i], item)) continue;
			--size;
			System.Array.Copy(buffer, i + 1, buffer, i, size - i);
			buffer[size] = default(T);
			return true;
		}
		return false;
	}

	public void Clear () { size = 0; }
}
