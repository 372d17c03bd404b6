/*
 * Declares two private floats, mhp and mmp, and no methods.
 */
using UnityEngine;

public class stats : MonoBehaviour {
    float mhp;
    float mmp;
}
