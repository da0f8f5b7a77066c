/*
 * When run, sets a Drag's Blocked flag to targetValue, using the Drag on this object if none is
 * assigned.
 */
using UnityEngine;

public class ActionBlockDrag : IAction {

    public Drag dragToBlock;
    public bool targetValue = true;

    public override void Do()
    {
        if (dragToBlock == null)
        {
            dragToBlock = GetComponent<Drag>();
        }
        dragToBlock.Blocked = targetValue;
    }
}
