/*
 * Reads a rune pattern that the player traces over a circular cast UI. If the pattern names a
 * known spell the caster can afford, it waits for a target tap and then spawns the spell.
 * startCasting opens the UI with a 40-step press window, and FixedUpdate records runes while that
 * window lasts. endCasting then either returns the caster to fight mode or starts a 120-step
 * targeting phase, which FixedUpdate resolves on the next tap.
 */
using System.Collections.Generic;
using UnityEngine;

public class spellCasting : MonoBehaviour {
    int timeForPress = -1;
    int timeForCast= -1;
    const int runeCount = 8;

    bool ready;
    public GameObject castUI;
    List<Vector2> areas = new List<Vector2>();
    int pressed = 0;
    public static int lastRune;
    
    characterWalking caster;
    /// <summary>
    /// Rune centres lie on a circle of radius 0.75, in the same units as the scaled touch position;
    /// rune j sits at j/8 of a full turn.
    /// </summary>
    Vector3[] positions;
    GameObject[] runes;
    public GameObject[] spellObjs;

	void Start () {
        caster = GetComponent<characterWalking>();
        positions = new Vector3[runeCount];
        runes = new GameObject[runeCount];
        for (int j = 0; j < runeCount; j++) { 
            runes[j] = castUI.transform.Find("rune_" + j).gameObject; 
        }
        for (float j = 0; j < runeCount; j++) {
            positions[(int)j] = new Vector3(Mathf.Cos(j / runeCount * 2 * Mathf.PI), Mathf.Sin(j / runeCount * 2 * Mathf.PI), 0) * 0.75f;
        }
    }
    public void startCasting() {
        if (!globalVariables.paused) {
            timeForPress = 40;
            pressed = 0;
            lastRune = -1;
            castUI.SetActive(true);
            caster.mode = characterWalking.Mode.spellCasting;
        }
    }
    /// <summary>
    /// Spell codes are base-8 rune sequences: 38 is runes 4, 6 and needs 1 MP; 423 is runes 6, 4, 7
    /// and needs 2 MP.
    /// </summary>
    bool hasSpell(int n) {
        if (n == 38 && caster.statistics.MP >= 1) { return true; }
        if (n == 423 && caster.statistics.MP >= 2) { return true; }
        return false;
    }
    /// <summary>
    /// A valid code gives 120 physics steps to pick a target; otherwise the cast is dropped.
    /// </summary>
    void endCasting() {
        castUI.SetActive(false);
        if (!hasSpell(pressed)) { caster.mode = characterWalking.Mode.fight; }
        else { timeForCast = 120; }
        timeForPress = -1;
    }
	void FixedUpdate () {
        if (timeForCast == -1) {
            // Runes are read on every step from 40 down to 10. After that, holding the touch keeps
            // refilling the timer to 10, so the window lasts while the finger is down. After
            // release, it runs 10 more steps without reading runes and then ends.
            if (touchInput.pressed && timeForPress < 10 && timeForPress != -1) { timeForPress = 10; }
            if (timeForPress != -1) {
                if (caster.mode == characterWalking.Mode.spellCasting) {
                    if (timeForPress >= 10) {
                        RectTransform rect = castUI.GetComponent<RectTransform>();
                        // Maps the touch into the UI's local space and scales it so that half the
                        // UI width equals 1, matching positions.
                        Vector3 v = rect.InverseTransformPoint(touchInput.position) / rect.rect.width * 2;
                        v.z = 0;
                        for (int j = 0; j < runeCount; j++) {
                            // A rune counts when the touch is within 0.3 of its centre. Skipping
                            // lastRune stops a held finger from adding the same rune every step,
                            // though that rune can count again after a different one.
                            if (j != lastRune && (v - positions[j]).magnitude<0.3f) {
                                // Appends j as a base-8 digit, keeping the last eight digits.
                                // Starting from 0, runes 6, 4, 7 give 6, 52, 423; a leading rune 0
                                // adds nothing.
                                pressed = (pressed * runeCount + j) % 100000000;
                                lastRune = j;
                                runes[j].GetComponent<colorToLeft>().now = 20;
                            }
                        }
                    }
                    timeForPress--;
                    // Leaving spellCasting mode by any other route also ends the cast.
                    if (timeForPress == -1) { endCasting(); }
                } else { endCasting(); }
            }
        } else {
            // The first new tap in the targeting phase resolves the spell, hit or miss, and ends
            // the phase.
            if (touchInput.pressedNow) {
                Debug.Log(pressed);
                if (pressed == 423) {
                    caster.statistics.MP -= 2;
                    RaycastHit hit;
                    Physics.Raycast(Camera.main.ScreenPointToRay(touchInput.position), out hit);
                    if (!(hit.collider == null)) { Debug.Log(hit.collider.gameObject.layer); }
                    blockInfo info = hit.collider == null ? null : hit.collider.GetComponent<blockInfo>();
                    if (info != null) {
                        // Spawned above the tapped block, at 8 world units per block and 100 above
                        // its terrain height.
                        GameObject o = Instantiate(spellObjs[0], new Vector3(info.x * 8, terrainMaker.getH(info.x, info.z) + 100, info.z * 8), spellObjs[0].transform.rotation);
                        o.GetComponent<demancia>().setVars(caster.gameObject, info.x, info.z);
                    }
                }
                if (pressed == 38) {
                    Debug.Log("cast");
                    RaycastHit hit;
                    Physics.Raycast(Camera.main.ScreenPointToRay(touchInput.position), out hit);
                    if (!(hit.collider == null)) {
                        GameObject t = clickHelper.checkPos(hit.point);
                        if (!(t == null)) {
                            // MP is taken only when clickHelper returns a target for the hit
                            // point.
                            caster.statistics.MP--;
                            GameObject o = Instantiate(spellObjs[1], transform.position, transform.rotation);
                            o.GetComponent<fixedTargetProjectile>().target = t.transform;
                            o.GetComponent<fixedTargetProjectile>().cw = caster;
                        }
                    }
                }
                caster.mode = characterWalking.Mode.fight;
                timeForCast = -1;
            } else { timeForCast--; }
            // If the 120 steps run out without a tap, the caster returns to fight mode with
            // nothing cast.
            if (timeForCast == -1) { caster.mode = characterWalking.Mode.fight; }
        }
	}
}
