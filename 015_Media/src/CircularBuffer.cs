using System;

/// <summary>
/// Fixed-capacity ring of items, the store behind CircularStream, which takes the locks.
/// </summary>
public class CircularBuffer<T>
{
    private readonly T[] items;
    private int head;
    private int size;

    public CircularBuffer(int capacity)
    {
        this.items = new T[capacity];
    }

    public int Capacity
    {
        get { return this.items.Length; }
    }

    /// <summary>
    /// Number of items held.
    /// </summary>
    public int Size
    {
        get { return this.size; }
    }

    /// <summary>
    /// Appends count items of src from offset; they must fit.
    /// </summary>
    public void Put(T[] src, int offset, int count)
    {
        if (count > this.Capacity - this.size)
        {
            throw new InvalidOperationException("The buffer has no room for the items.");
        }
        int tail = (this.head + this.size) % this.Capacity;
        int first = Math.Min(count, this.Capacity - tail);
        Array.Copy(src, offset, this.items, tail, first);
        Array.Copy(src, offset + first, this.items, 0, count - first);
        this.size += count;
    }

    /// <summary>
    /// Takes up to count of the oldest items into dst from offset; returns how many it took.
    /// </summary>
    public int Get(T[] dst, int offset, int count)
    {
        count = Math.Min(count, this.size);
        int first = Math.Min(count, this.Capacity - this.head);
        Array.Copy(this.items, this.head, dst, offset, first);
        Array.Copy(this.items, 0, dst, offset + first, count - first);
        this.head = (this.head + count) % this.Capacity;
        this.size -= count;
        return count;
    }
}
