using UnityEngine;

/// <summary>
/// A player's gun. The boss intro takes its bullets; its reloader refills it when the reload swipe
/// is done.
/// </summary>
class gunControls : MonoBehaviour {
    public scr_gunReloader reloader = null;
    public int maxBullets = 6;
    public int bullets = 6;

    public scr_gunReloader GetReloader()
    {
        return reloader;
    }

    public void TakeAllBullets()
    {
        bullets = 0;
    }

    public void Refill()
    {
        bullets = maxBullets;
    }
}
