/*
 * Base node of a quest's objective graph: each objective registers itself in its quest by id, and
 * results lists the objectives that wait on it. After ResetForUpdate, UpdateObjective recomputes
 * activity and state, reports to each result, and updates a result once all its inputs have
 * reported. Nodes of the selected quest get colored UI text.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Objective {

    public enum ObjectiveState {
        Inactive, Active,Finished, Failed, True
    }

    public string name, lore;
    public bool isHidden;
    public ObjectiveState state;
    /// <summary>
    /// inputsLeft counts inputs not yet finished or true; inputsUpdate counts inputs yet to report
    /// this pass; both restart from inputsMax.
    /// </summary>
    public int inputsLeft, inputsMax, inputsUpdate;
    public List<Objective> results;
    public int id;
    public bool wasUpdated, isActive, shallBeActive;
    Quest quest;
    GameObject clickObj;

    public Objective(GameObject click, Quest q, int id1, string objectiveName, string objectiveLore) {
        results = new List<Objective>();
        name = objectiveName;
        quest = q;
        id = id1;
        lore = objectiveLore;
        clickObj = click;
        // Moves the clickable entry under the task list and hides it until an update shows it.
        clickObj.GetComponent<RectTransform>().SetParent(questHandler.taskListParent.transform);
        clickObj.SetActive(false);
        q.objectives.Add(id1, this);
    }

    public void ResetForUpdate() {
        inputsUpdate = inputsMax;
        inputsLeft = inputsMax;
        wasUpdated = false;
        isActive = false;
        shallBeActive = true;
    }

    public virtual bool CheckActive() {
        if (state == ObjectiveState.Failed || state == ObjectiveState.Finished) {
            return true;
        } else if (inputsLeft == 0) {
            return true;
        }
        return false;
    }

    public virtual void OnStart() { }

    public virtual void setState(bool updateSpecial) { }

    public virtual void UpdateObjective() {
        wasUpdated = true;
        isActive = CheckActive();
        setState(false);
        foreach (Objective o in results) {
            o.inputsUpdate--;
            // A failed or still active input reports but leaves the result's inputsLeft unchanged.
            if (state == ObjectiveState.Finished || state == ObjectiveState.True) o.inputsLeft--;
            // Example: with inputsMax 2, the result runs after its second input reports;
            // wasUpdated blocks a second run in that pass.
            if (!o.wasUpdated && o.inputsUpdate == 0) o.UpdateObjective();
        }
        if (quest.questUI == questHandler.selectedQuest && !isHidden && state != ObjectiveState.Inactive) {
            questHandler.currentQuestActiveObjectiveCount++;
            clickObj.SetActive(true);
            if (state == ObjectiveState.Failed) clickObj.GetComponent<Text>().text = "<color=red>" + name + " </color>";
            else if (state == ObjectiveState.Finished || state == ObjectiveState.True) clickObj.GetComponent<Text>().text = "<color=lime>" + name + " </color>";
            else clickObj.GetComponent<Text>().text = name;
            if (clickObj == questHandler.selectedObjective) {
                questHandler.questLore.GetComponent<Text>().text = lore;
            }
        }
        else {
            clickObj.SetActive(false);
        }

    }
}
