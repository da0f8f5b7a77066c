/*
 * When run, triggers the assigned event by calling its notify method.
 */
using UnityEngine;

public class ActionChainEvent : IAction {

    public IEvent eventToChain;

    public override void Do()
    {
        eventToChain.notify();
    }
}
