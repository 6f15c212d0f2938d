using UnityEngine;

/// <summary>
/// Once KeepToX is called, the train moves toward that x at keepSpeed units a second and stays.
/// </summary>
class scr_trainengine : MonoBehaviour {
    public float keepSpeed = 200f;
    private bool keep = false;
    private float keepX = 0f;

    public void KeepToX(float x)
    {
        keep = true;
        keepX = x;
    }

	void Update () {
        if (!keep) return;
        Vector3 position = transform.position;
        position.x = Mathf.MoveTowards(position.x, keepX, keepSpeed * Time.deltaTime);
        transform.position = position;
	}
}
