using UnityEngine;

/// <summary>
/// On the countdown prefab: every stepTime seconds it hands the next step, 2 down to -1, with its
/// own sprite to scr_bossManager.SwitchCountdown, then stops.
/// </summary>
class scr_countdown : MonoBehaviour {
    public float stepTime = 1f;
    private int step = 2;
    private float nextStep = 0f;

	void Start () {
        nextStep = Time.time + stepTime;
	}

	void Update () {
        if (step >= -1 && Time.time >= nextStep)
        {
            scr_bossManager.Instance.SwitchCountdown(step, GetComponent<tk2dBaseSprite>());
            step--;
            nextStep += stepTime;
        }
	}
}
