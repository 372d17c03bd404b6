using UnityEngine;

/// <summary>
/// Base for effects; subclasses override starting and ending.
/// </summary>
public class effect : MonoBehaviour {//abstrakcja klasy odpowiedzialnej za efekt
	public virtual void EndEffect(){
	}
	public virtual void AddEffect(float level){
	}
}
