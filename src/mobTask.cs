/*
 * A base for mob tasks; Try returns 0 unless a subclass overrides it.
 */
using UnityEngine;

public class mobTask
{
	public mobLogic mob;
	
	public virtual int Try()
	{
		return 0;
	}
}
