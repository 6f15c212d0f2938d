using UnityEngine;

public class screenmanager : MonoBehaviour {

	public GameObject joe;
	public GameObject billy;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void StartTrans (){
		joe.animation.Play();
		billy.animation.Play();
		
		
	}
	
	void StartGame (){
		// Loaded by name, so the scene must be listed in the build settings.
		Application.LoadLevel("01-Game");
	}
}
