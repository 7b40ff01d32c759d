/*
 * Comparable heap element that stores its own current heap position.
 */
using System;

public interface IHeapItem<T> : IComparable<T> 
{
    int heapIndex { get; set; }
}
