/*
 * An objective whose truth comes from the condition in IsTrue, rechecked while it is active.
 */
using UnityEngine;

public class State : Objective {

    public State(GameObject click, Quest q, int id1, string objectiveName, string objectiveLore) : base(click, q, id1, objectiveName, objectiveLore) {
    }

    public virtual bool IsTrue() {
        return false;
    }

    public override void setState(bool specialUpdate) {
        int c = 0;
        foreach (Objective o in results) {
            if (o.state == ObjectiveState.Finished || o.state == ObjectiveState.Failed) c++;
        }
        // Once every result has finished or failed, the state locks as Finished; with no results
        // zero equals zero, so this holds at once.
        if (c == results.Count) state = ObjectiveState.Finished;
        if (state == ObjectiveState.Finished || state == ObjectiveState.Failed) return;
        if (!isActive) {
            state = ObjectiveState.Inactive;
        }
        else if (IsTrue()) {
            state = ObjectiveState.True;
        }
        else {
            state = ObjectiveState.Active;
        }
    }

}
