using UnityEngine;

/// <summary>
/// The horse boss. Once KeepToX is called, it moves toward that x at keepSpeed units a second and
/// stays.
/// </summary>
class scr_horse_player : MonoBehaviour {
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

    public void Fire()
    {
        transform.FindChild("horse sprite/bandit/bandit sprite").GetComponent<tk2dAnimatedSprite>().Play("Fire");
    }
}
