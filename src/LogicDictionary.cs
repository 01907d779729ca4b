/*
 * Raises ENewItem after each Add through this type succeeds; a duplicate key throws first, so no
 * event fires.
 */
using System.Collections.Generic;

public class LogicDictionary<K, V> : Dictionary<K, V>
{
    public delegate void DNewItem();
    public event DNewItem ENewItem;
    public void Add(K key, V value)
    {
        base.Add(key, value);
        if(ENewItem != null)
        {
            ENewItem();
        }
    }
}
