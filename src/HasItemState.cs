/*
 * A state that is true while the player's inventory holds at least count of the item, rechecked on
 * each IsTrue call.
 */
using UnityEngine;

public class HasItemState : State {
    int count, currentCount;
    item it;
    public HasItemState(GameObject click, Quest q, int id1, string objectiveName, string objectiveLore, item it1, int count1) : base(click, q, id1, objectiveName,objectiveLore) {
        it = it1;
        count = count1;
        currentCount = 0;
    }

    public override bool IsTrue() {
        currentCount = globalVariables.player.GetComponent<inventory>().ItemCount(it);
        return currentCount >= count;
    }
}
