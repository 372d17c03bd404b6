/*
 * Keeps every quest in static fields so that quest and UI scripts can reach them without a
 * reference. Start copies inspector references into those statics, then builds three sample quests
 * with their objectives and dependency edges, and activates them. Each frame UpdateQuests updates
 * each quest and counts those not inactive for list sizing. It then blanks the quest name and lore
 * text when nothing is selected or the selection was hidden, and finally clears the event log.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class questHandler : MonoBehaviour {
	public static int activeQuestCount;
	public static int currentQuestActiveObjectiveCount;
	
	public static GameObject selectedQuest;
	public static GameObject selectedObjective;
	public static GameObject questUIParent;
	public static GameObject taskListParent;
	public static GameObject questLore;
	public static GameObject questName;
	
	/// <summary>
	/// These inspector slots are mirrored into the statics in Start, so those statics are null
	/// until then.
	/// </summary>
	public GameObject basicQuestUI1, basicObjectiveClickObj1, taskListParent1, questLore1, questName1;
	
	public static GameObject basicQuestUI, basicObjectiveClickObj;
	
	public static Dictionary<int, Quest> quests;
	
	GameObject createNewQuestUI()
	{
		return Instantiate(basicQuestUI);
	}
	
	GameObject nextTask()
	{
		return Instantiate(basicObjectiveClickObj);
	}
	
	void Start()
	{
		quests = new Dictionary<int, Quest>();
		
		// These must be set before any Quest is built, because its constructor parents its row
		// under questUIParent.
		questName = questName1;
		questLore = questLore1;
		questUIParent = gameObject;
		taskListParent = taskListParent1;
		basicQuestUI = basicQuestUI1;
		basicObjectiveClickObj = basicObjectiveClickObj1;
		
		Quest next = new Quest(createNewQuestUI(), "Test Quest");
		quests.Add(1, next);
		// The constructors add themselves to the quest under the given id.
		new Task(nextTask(), next, 1, "Random", "some text");
		new Task(nextTask(), next, 2, "Another one", "This text is longer because it is to show how much text can fit in space i declared for lore.");
		new Task(nextTask(), next, 3, "Fail", "You shall not see this...");
		// Objective 3 takes one input, from objective 1.
		next.addEdge(1, 3);
		next.OnActivate();
		
		next = new Quest(createNewQuestUI(), "Getting full");
		quests.Add(2, next);
		new EventTask(nextTask(), next, 1, "Eat Meat", "Just a double click away...", string.Empty, "UI_14", 1, 2);
		new HasItemState(nextTask(), next, 2, "Hungry man", "Get some meat to your inventory.", new item(14), 1);
		// The item check (2) feeds the eating event (1).
		next.addEdge(2, 1);
		next.OnActivate();
		
		next = new Quest(createNewQuestUI(), "Rampage");
		quests.Add(3, next);
		new EventTask(nextTask(), next, 1, "First Kill", "Slay one enemy.", string.Empty, "SL", 1, 1);
		new EventTask(nextTask(), next, 2, "Slayer", "Slay 5 more enemys.", string.Empty, "SL", 1, 5);
		new EventTask(nextTask(), next, 3, "Rampage", "Slay 25 more enemys.", string.Empty, "SL", 1, 25);
		new EventTask(nextTask(), next, 4, "Mad hunter", "Slay 100 more enemys.", string.Empty, "SL", 1, 100);
		// The kill objectives form a chain, each taking one input from the one before it.
		next.addEdge(1, 2);
		next.addEdge(2, 3);
		next.addEdge(3, 4);
		next.OnActivate();
	}
	
	public static void UpdateQuests()
	{
		activeQuestCount = 0;
		currentQuestActiveObjectiveCount = 0;
		foreach(KeyValuePair<int, Quest> q in quests)
		{
			q.Value.UpdateQuest();
			if(q.Value.state != Quest.QuestState.Inactive)
				activeQuestCount++;
		}		
		
		// A selected row that UpdateQuest hid because its quest is inactive is deselected here and
		// the name is cleared. With nothing selected, the name stays blank.
		if(selectedQuest)
		{
			if(!selectedQuest.activeSelf)
			{
				questName.GetComponent<Text>().text = string.Empty;
				selectedQuest = null;
			}
		}
		else
			questName.GetComponent<Text>().text = string.Empty;
		
		if(selectedObjective)
		{
			if(!selectedObjective.activeSelf)
			{
				questLore.GetComponent<Text>().text = string.Empty;
				selectedObjective = null;
			}
		}
		else
			questLore.GetComponent<Text>().text = string.Empty;
		
		Log.ClearEvents();
	}
	
	void Update()
	{
		UpdateQuests();
	}
}
