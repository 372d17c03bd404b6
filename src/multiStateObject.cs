/*
 * Each frame picks a state by rule and shows only that child. For isFull the state is 1 while the
 * tile info.x, info.y in info.c holds an entity, and 0 otherwise. Objects are toggled only when
 * the state changes.
 */
using UnityEngine;

public class multiStateObject : MonoBehaviour
{
	public enum logicType {isFull};
	
	objectInfo info;
	int currentState;
	public GameObject[] states;
	public logicType type;
	
	void Start()
	{
		info = GetComponent<objectInfo>();
	}
	
	void Update()
	{
		int s = currentState;
		
		switch(type)
		{
			case logicType.isFull:
				if(info.c.entity[info.x, info.y] == null || info.c.entity[info.x, info.y] == terrainMaker.nullEntity)
				s = 0;
				
				else
				s = 1;
				
				break;
		}
		
		if(s != currentState)
		{
			states[currentState].SetActive(false);
			states[s].SetActive(true);
			currentState = s;
		}
	}
	
}
