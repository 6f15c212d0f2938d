/*
 * Ends a reload when the player swipes sideways inside their own camera's screen area. Tracking
 * runs only while the reloader is active and the game isn't over. The first touch landing in the
 * camera rect is tracked by its finger id. Vertical drift beyond swipeVariance re-anchors the
 * start point, and a horizontal move past swipeLength in swipeDirection deactivates the reloader.
 */
using UnityEngine;

class scr_swipeHandler : MonoBehaviour {

    public Camera playersCamera;
    public scr_gunReloader reloader;
    public float swipeLength = 25f;
    public enum Direction {left = 0, right = 1};
    public float swipeVariance = 5f;
    public Direction swipeDirection = Direction.left;
    private bool swipeActive = false;
    private Vector2 touchPosition;

    /// <summary>
    /// -1 means no finger is being tracked.
    /// </summary>
    private int fingerID = -1;

    // Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
        if (!reloader.IsActive() || scr_deathScene.Instance.IsGameOver())
            return;

        if (Input.touchCount > 0)
        {
            if (fingerID >= 0)
            {
                bool found = false;
                foreach (Touch touch in Input.touches)
                {
                    if (touch.fingerId == fingerID)
                    {
                        // Moving more than swipeVariance up or down resets the anchor, so a swipe
                        // must stay mostly horizontal. With the defaults, drifting 6 pixels upward
                        // restarts the 25-pixel count from that point.
                        if (touch.position.y > touchPosition.y + swipeVariance)
                        {
                            touchPosition = touch.position;
                        }
                        if (touch.position.y < touchPosition.y - swipeVariance)
                        {
                            touchPosition = touch.position;
                        }

                        if (swipeDirection == Direction.left)
                        {
                            // A left swipe needs x to drop more than swipeLength below the anchor.
                            // For example, an anchor at x 100 needs a touch below 75.
                            if (touch.position.x < touchPosition.x - swipeLength)
                            {
                                reloader.Deactivate();
                                fingerID = -1;
                            }
                        }
                        else
                        {
                            if (touch.position.x > touchPosition.x + swipeLength)
                            {
                                reloader.Deactivate();
                                fingerID = -1;
                            }
                        }
                        found = true;
                    }
                }
                // If the tracked finger is missing from this frame's touches, tracking resets so a
                // new touch can start one.
                if (!found) fingerID = -1;
            }
            else
            {
                foreach (Touch touch in Input.touches)
                {
                    if (TouchInCamera(touch.position))
                    {
                        fingerID = touch.fingerId;
                        touchPosition = touch.position;
                        break;
                    }
                }
            }
        }
	}

    private bool TouchInCamera(Vector2 pos)
    {
        return playersCamera.pixelRect.Contains(pos);
    }

    private bool GetTouch(int id, ref Touch t)
    {
        if (Input.touchCount == 0) return false;

        foreach (Touch touch in Input.touches)
        {
            if (touch.fingerId == id)
            {
                t = touch;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Reports only the flag set through SetActive. Update does not read it.
    /// </summary>
    public bool IsSwipeActive()
    {
        return swipeActive;
    }

    public void SetActive(bool a)
    {
        this.swipeActive = a;
    }

}
