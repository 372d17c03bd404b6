/*
 * Chooses one step for a mob on each move call, by its type. Aggressive mobs path toward the
 * player and attack when adjacent, passive mobs wander to random nearby targets, and spooked mobs
 * flee the player when close and wander otherwise. Mobs over 320 units from the player are
 * destroyed unless important, and nothing moves while dieTicks is not -1. Each path query runs
 * with the mob's own tile cleared in the entity map, which is restored afterwards.
 */
using UnityEngine;

public class mobLogic : MonoBehaviour {
	
	public enum mobType{Passive, Aggresive, Spooked}
	
	characterWalking walk;
	int targetX, targetZ;
	public mobType type;
	public bool isImportant;
	
	public void Start()
	{
		walk =  GetComponent<characterWalking>();
		targetX = targetZ = -10000000;
	}
	
	public void move()
	{
		if((transform.position-globalVariables.player.transform.position).magnitude>320)
		{
			if(!isImportant)
				Destroy(gameObject);
			return;
		}
		
		if(walk.dieTicks != -1)
			return;
		
		if(type == mobType.Aggresive)
		{
			terrainMaker.setEntity(walk.characterX, walk.characterZ, terrainMaker.nullEntity);
			pair p = pathfinder.findNext(walk.characterX, walk.characterZ, globalVariables.player.characterX, globalVariables.player.characterZ);
			terrainMaker.setEntity(walk.characterX, walk.characterZ, gameObject);
			if(p.e1 != -1)
			{
				// e2 is the path length. Above 1 the mob steps closer; at 1 it attacks with a
				// chance of 1 in 5, since Random.Range(0, 5) gives 0 to 4.
				if(p.e2>1)
					walk.go(p.e1);
				
				else if(Random.Range(0, 5)==0)
					walk.setAttack(globalVariables.player.gameObject);
			}
			else
				walk.go(Random.Range(0, 3));
		}
		
		// Aggressive mobs have already acted by this point, so only passive and spooked mobs pause
		// during dialog.
		if(walk.mode==characterWalking.Mode.dialog)
		{
			return;
		}
		
		if(type == mobType.Passive)
		{
			terrainMaker.setEntity(walk.characterX, walk.characterZ, terrainMaker.nullEntity);
			if(targetX==walk.characterX && targetZ == walk.characterZ)
			{
				// Offsets run from -7 to 7, because Random.Range(0, 15) gives 0 to 14, so targets
				// lie in a 15 by 15 square around the mob.
				targetX = walk.characterX-7+Random.Range(0, 15);
				targetZ = walk.characterZ-7+Random.Range(0, 15);
				// Retries until a reachable target is found, at most once for each of the 225 tiles
				// in range; with none reachable it steps at random below.
				for(int tries = 0; tries < 225 && pathfinder.findNext(walk.characterX, walk.characterZ, targetX, targetZ).e1==-1; tries++)
				{
					targetX = walk.characterX-7+Random.Range(0, 15);
					targetZ = walk.characterZ-7+Random.Range(0, 15);
				}
			}
			pair p = pathfinder.findNext(walk.characterX, walk.characterZ, targetX, targetZ);
			terrainMaker.setEntity(walk.characterX, walk.characterZ, gameObject);
			if(p.e1 != -1)
				walk.go(p.e1);
			else
				walk.go(Random.Range(0, 3));
			
		}
		
		if(type == mobType.Spooked)
		{
			terrainMaker.setEntity(walk.characterX, walk.characterZ, terrainMaker.nullEntity);
			pair p = pathfinder.findFlee(walk.characterX, walk.characterZ, globalVariables.player.characterX, globalVariables.player.characterZ);
			
			if(targetX==walk.characterX && targetZ == walk.characterZ)
			{
				targetX = walk.characterX-7+Random.Range(0, 15);
				targetZ = walk.characterZ-7+Random.Range(0, 15);
				for(int tries = 0; tries < 225 && pathfinder.findNext(walk.characterX, walk.characterZ, targetX, targetZ).e1==-1; tries++)
				{
					targetX = walk.characterX-7+Random.Range(0, 15);
					targetZ = walk.characterZ-7+Random.Range(0, 15);
				}
			}
			pair p2 = pathfinder.findNext(walk.characterX, walk.characterZ, targetX, targetZ);
			terrainMaker.setEntity(walk.characterX, walk.characterZ, gameObject);
			if(p.e1 != -1)
			{
				// The mob flees while within 9 steps of the player. Farther away it walks toward
				// its target, and if that fails it steps at random.
				if(p.e2<10)
					walk.go(p.e1);
				else if(p2.e1 != -1)
					walk.go(p2.e1);
				else
					walk.go(Random.Range(0, 3));
			}
			else if(p2.e1 != -1)
				walk.go(p2.e1);
			
			else
				walk.go(Random.Range(0, 3));
		}
	}
}
