/*
 * Each task registers itself in the static tasks table when built and keeps the returned key as
 * its id.
 */
using UnityEngine;
using System.Collections.Generic;

public class task
{

    public string activeScript;
    public int id;
    int inQuest;
    public task(int q)
    {

        id =   taskHandler.addTask(this);
        inQuest = q;

    }
    public int check()
    {
        return 0;

    }
}
public static class taskHandler
{

    public static Dictionary<int, task> tasks;

    public static int addTask(task t)
    {

        int k = 0;
        // Tries key 0 first, then random keys, until a key is absent or holds null. tasks is never
        // created here, so it must be assigned beforehand.
        while (tasks.ContainsKey(k) && tasks[k] != null)
        {
            k = Random.Range(0, 2000000000);
        }
        tasks[k] = t;
        return k;
    }

}
