/*
 * Raises ENewLogic after each Add; since this Add hides List<T>.Add, calls made through a List<T>
 * reference raise nothing.
 */
using System.Collections.Generic;

public class LogicList<T> : List<T>
{
    public delegate void DNewLogic();
    public event DNewLogic ENewLogic;
    public void Add(T item)
    {
        base.Add(item);
        if(ENewLogic != null)
        {
            ENewLogic();
        }
    }
}
