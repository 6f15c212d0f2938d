/*
 * Keeps one gameInfo alive across scene loads, exposes it through Instance with a touch flag that
 * stays false, and quits the application when Escape is pressed.
 */
using UnityEngine;

class gameInfo : MonoBehaviour {
    static gameInfo instance = null;
    public static gameInfo Instance {
        get {
            return instance;
        }
    }

    private bool useTouch = false;

    public bool UseTouch {
        get {
            return useTouch;
        }
    }

	// Use this for initialization
	void Start () {
        // A second copy found at Start destroys itself, so the first instance is the one kept.
        if (GameObject.FindObjectsOfType(typeof(gameInfo)).Length > 1)
        {
            GameObject.Destroy(gameObject);
            return;
        }
        instance = this;
        useTouch = false;
        DontDestroyOnLoad(gameObject);
	}
	
	// Update is called once per frame
	void Update () {
	    if(Input.GetKeyDown(KeyCode.Escape))
        {
            Application.Quit();
        }
	}
}
