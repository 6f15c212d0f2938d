using UnityEngine;

/// <summary>
/// Waits for the reload swipe of the gun it was activated for; scr_swipeHandler calls Deactivate
/// when the swipe is done.
/// </summary>
class scr_gunReloader : MonoBehaviour {
    private gunControls gun = null;

    public bool IsActive()
    {
        return gun != null;
    }

    public void Activate(gunControls g)
    {
        gun = g;
    }

    /// <summary>
    /// The swipe is done: the gun is refilled.
    /// </summary>
    public void Deactivate()
    {
        gun.Refill();
        gun = null;
    }

    public void ForceRemove()
    {
        gun = null;
    }
}
