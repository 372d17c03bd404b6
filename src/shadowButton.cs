/*
 * change cycles the quality level through 0, 1 and 2 and applies it; Start applies the stored
 * level.
 */
using UnityEngine;
using UnityEngine.UI;

public class shadowButton : MonoBehaviour {
	
	public void change()
	{
		globalVariables.qualityLevel = (globalVariables.qualityLevel+1)%3;
		QualitySettings.SetQualityLevel(globalVariables.qualityLevel);
	}
	
	void Start()
	{
		QualitySettings.SetQualityLevel(globalVariables.qualityLevel);
	}
}
