/*
 * Bobs the object up and down at szped inside a band delta tall, centred on its y at Start, and
 * reverses direction at each edge. Start jitters szped by up to 0.03 and, when moving, drops the
 * object at a random height.
 */
using UnityEngine;

/// <summary>
/// moves the object up and down by delta.
/// </summary>
public class waves : MonoBehaviour {
	float minH;
	float maxH;
	bool moves;

	public float szped;
	public float delta;
	float defaultH;

	public bool ShallMove{
		get{
			return moves;
		}
		set{
			moves = value;
			// Re-running Start recentres the band on the current y and re-randomises szped.
			Start();
			enabled = moves;
		}
	}

	void Start () {
		defaultH = transform.position.y;
		szped = UnityEngine.Random.Range(szped - 0.03f, szped + 0.03f);
		minH = transform.position.y - delta/2;
		maxH = minH + delta;
		if (moves) {
			transform.position = new Vector3(transform.position.x, UnityEngine.Random.Range(minH, maxH), transform.position.z);
		}
	}
	
	void FixedUpdate () {
		if (moves) {
			if (transform.position.y <= minH && szped < 0) {
				szped *= -1;
			}
			if (transform.position.y >= maxH && szped > 0) {
				szped *= -1;
			}
			transform.position = new Vector3(transform.position.x, transform.position.y + szped, transform.position.z);
		}
	}
}
