using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Copies inspector values into statics in Start so other scripts can read them without an
/// instance.
/// </summary>
public class globalVariables : MonoBehaviour {
	public static bool paused = true;//gra została zatrzymana
	public GameObject floatUpText1; //building sucks
	public static GameObject floatUpText;//tekst latający w777
	public Sprite[] slotBackgrounds1;//ramki przedmiotów w ekwipunku
	public GameObject[] mapObjects1;//przedmioty które mogą spawnować się na mapie
	public GameObject[] questTextDisplayer1;//teksty pod domami
	public Material mat1;//marker
	public static Sprite[] slotBackgrounds;//jak wyżej
	public static GameObject[] questTextDisplayer;//jak wyżej
	public static GameObject[] mapObjects;//jak wyzej
	public static bool rekt;//spamer
	public static int qualityLevel;//jak dużo fps nam dasz
	public static Material mat;//unity nie pyta a ja kłamę
	public static characterWalking player;
	public static GameObject playerObj;
	public bool mobSpawning1;
	public static bool mobSpawning;
	public static GameObject handSlot;
	public static GameObject rektTexture;
	/// <summary>
	/// Once rekt is set, SetPaused no longer changes pause; the B key still toggles it.
	/// </summary>
	public void SetPaused(bool isPaused){
		if (!rekt) {
			paused = isPaused;
		}
	}
	public static void GetRekt(){
		rekt = true;
	}
	void Update(){
		if (Input.GetKeyDown (KeyCode.B))
			paused = !paused;
	}
	void Start(){
		floatUpText = floatUpText1;
		mobSpawning = mobSpawning1;
		// Caps the frame rate at 60.
		Application.targetFrameRate = 60;
		slotBackgrounds = slotBackgrounds1;
		questTextDisplayer = questTextDisplayer1;
		mat = mat1;
		mapObjects = mapObjects1;
		playerObj = GameObject.Find ("me");
		player = playerObj.GetComponent<characterWalking> ();
		handSlot = GameObject.Find ("handSlot");
		// handSlot is found while still active, then hidden; a later Find would not return an
		// inactive object.
		handSlot.SetActive (false);
	}
}
