/*
 * Data only: a horse's spurt limit and speed variation, set from the spawner's.
 */
using UnityEngine;

class scr_horse : MonoBehaviour {
    public Transform spurtLimit;
    public float speedVariation;
}
