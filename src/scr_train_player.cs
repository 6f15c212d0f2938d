using UnityEngine;

/// <summary>
/// The train boss's driver.
/// </summary>
class scr_train_player : MonoBehaviour {
    public void Fire()
    {
        transform.FindChild("sprite").GetComponent<tk2dAnimatedSprite>().Play("Fire");
    }
}
