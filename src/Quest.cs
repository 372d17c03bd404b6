/*
 * Models a quest as a graph of objectives keyed by id, plus its row in the quest list UI. Callers
 * add objectives, link them with addEdge and then activate the quest. Each UpdateQuest on an
 * active quest calls setState(true) on active objectives, resets every objective's per-update
 * flags, then updates each objective not yet updated whose inputsUpdate is zero. Last, it shows
 * the row unless the quest is inactive.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Quest
{
	public enum QuestState{Inactive, Active, Failed, Finished};
	
	int id;
	int activeTasks;
	
	public string name;
	public QuestState state;
	
	public GameObject questUI;
	
	public SortedDictionary<int, Objective> objectives;
		
	public Quest(GameObject q, string questName)
	{
		name = questName;
		questUI = q;
		q.GetComponent<RectTransform>().SetParent(questHandler.questUIParent.transform);
		q.transform.Find("quest").GetComponent<Text>().text = name;
		objectives = new SortedDictionary<int, Objective>();
	}
	
	public void AddObjective(Objective q, int id)
	{
		objectives[id] = q;
	}
	
	/// <summary>
	/// Makes objective to depend on objective from by raising both of to's input counts. Both ids
	/// must already be added, or the dictionary indexer throws.
	/// </summary>
	public void addEdge(int from, int to)
	{
		objectives[from].results.Add(objectives[to]);
		objectives[to].inputsLeft++;
		objectives[to].inputsMax++;
	}
	
	public void UpdateQuest()
	{
		if(state == QuestState.Active)
		{
			foreach(KeyValuePair<int, Objective> o in objectives)
			{
				if(o.Value.state == Objective.ObjectiveState.Active)
					o.Value.setState(true);
				
			}
			
			foreach(KeyValuePair<int, Objective> o in objectives)
			{
				o.Value.ResetForUpdate();
			}
			
			foreach(KeyValuePair<int, Objective> o in objectives)
			{
				if(!o.Value.wasUpdated && o.Value.inputsUpdate==0)
					o.Value.UpdateObjective();
			}
		}
		
		if(state == QuestState.Inactive)
		{
			questUI.SetActive(false);
		}
		else
		{
			questUI.SetActive(true);
			if(questUI == questHandler.selectedQuest)
				questHandler.questName.GetComponent<Text>().text = name;
		}
		
		
	}
	
	public void OnActivate()
	{
		state = QuestState.Active;
	}
}
