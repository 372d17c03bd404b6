/*
 * An objective that ends for good: once Failed or Finished, setState leaves it there. Subclasses
 * supply the checks in IsFailed and IsFinished and may override OnFail and OnFinish.
 */
using UnityEngine;

public class Task : Objective {

    public Task(GameObject click, Quest q, int id1, string objectiveName, string objectiveLore) : base(click, q, id1, objectiveName, objectiveLore) {
    }

    public virtual void OnFail(){
        state = ObjectiveState.Failed;
    }
    
    public virtual void OnFinish() {
        state = ObjectiveState.Finished;
    }
    
    public virtual bool IsFinished() {
        return false;
    }
    
    public virtual bool IsFailed() {
        return false;
    }
    
    public override void setState(bool updateSpecial) {
        if (state == ObjectiveState.Finished || state == ObjectiveState.Failed) {
            return;
        }
        if (!isActive) {
            state = ObjectiveState.Inactive;
        }
        else if (IsFailed()) {
            OnFail();
        }
        else if (IsFinished()) {
            OnFinish();
        }
        else {
            state = ObjectiveState.Active;
        }
    }
}
