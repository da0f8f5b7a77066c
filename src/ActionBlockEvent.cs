/*
 * When run, sets the assigned event's blocked flag to targetValue.
 */
using UnityEngine;

public class ActionBlockEvent : IAction {

    public IEvent eventToBlock;
    public bool targetValue = true;

    public override void Do()
    {
        eventToBlock.blocked = targetValue;
    }
}
