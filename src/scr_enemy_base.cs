/*
 * Data only: the player camera given to a spawned horse's enemy.
 */
using UnityEngine;

class scr_enemy_base : MonoBehaviour {
    public Camera playerCamera;
}
