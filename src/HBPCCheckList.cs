/*
 * The "how to build a PC" tutorial checklist: the steps the player has done so far.
 */
using System.Collections.Generic;

public static class HBPCCheckList
{
    public enum ItemType
    {
        STAND_OFF,
        SCREW
    }

    public static readonly HashSet<ItemType> s_done = new HashSet<ItemType>();

    public static void MarkDone(ItemType item)
    {
        s_done.Add(item);
    }
}
