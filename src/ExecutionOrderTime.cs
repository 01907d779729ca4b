/*
 * Class attribute holding a single integer order value; subclasses inherit it and a class may
 * carry it only once.
 */
using System;

[System.AttributeUsage(System.AttributeTargets.Class, Inherited = true,
AllowMultiple = false)]
public class ExecutionOrderTime : Attribute
{
    public int executionOrderTime;

    public ExecutionOrderTime(int time)
    {
        executionOrderTime = time;
    }
}
