/*
 * Tracks a task that finishes or fails once named logged events reach set counts. When setState is
 * called with updateSpecial true, it adds the counts found in Log.events to running totals, then
 * lets Task.setState pick the state through IsFailed and IsFinished. UpdateObjective rebuilds the
 * shown name with colored progress counters before the shared update runs.
 */
using UnityEngine;

public class EventTask : Task {
    public string FailEvent, FinishEvent;
    public int FinishCount, FailCount, FinishCountMax, FailCountMax;
    /// <summary>
    /// Holds the plain objective name so UpdateObjective can rebuild name each time without
    /// stacking old counters.
    /// </summary>
    string baseName;
    public EventTask(GameObject click, Quest q, int id1, string objectiveName, string objectiveLore, string failEvent, string finishEvent, int failCount = 1, int finishCount = 1) : base(click, q, id1, objectiveName, objectiveLore) {
        FinishCountMax = finishCount;
        FailCountMax = failCount;
        FinishCount = 0;
        FailCount = 0;

        FailEvent = failEvent;
        FinishEvent = finishEvent;
        baseName = objectiveName;
    }

    public override void setState(bool updateSpecial) {
        if (updateSpecial) {
            // An empty event name turns that side off, so such a task never fails.
            if (FailEvent != string.Empty && Log.events.ContainsKey(FailEvent)) {
                // Each call with updateSpecial true adds the current logged value onto the running
                // total.
                FailCount += Log.events[FailEvent];
            }
            if (FinishEvent != string.Empty && Log.events.ContainsKey(FinishEvent)) {
                FinishCount += Log.events[FinishEvent];
            }
        }
        base.setState(updateSpecial);
    }
    public override bool IsFailed() {
        if (FailEvent != string.Empty) { 
            return FailCount >= FailCountMax;
        }
        return false;
    }
    public override bool IsFinished() {
        if (FinishEvent != string.Empty) { 
            return FinishCount >= FinishCountMax;
        }
        return false;
    }

    public override void UpdateObjective() {
        name = baseName;
        // Example: finish event set, FinishCount 2, FinishCountMax 3 appends a green "(2/3)".
        if (FinishEvent != string.Empty) name += " <color=green>(" + FinishCount.ToString() + "/" + FinishCountMax.ToString() + ")</color>";
        if (FailEvent != string.Empty) name += " <color=red>(" + FailCount.ToString() + "/" + FailCountMax.ToString() + ")</color>";
        base.UpdateObjective();
    }

}
