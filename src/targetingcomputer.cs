/*
 * Holds both player cameras and exposes the most recently started instance as Instance.
 */
using UnityEngine;

public class targetingcomputer : MonoBehaviour {

	public Camera playerOne;
	public Camera playerTwo;
	
	private static targetingcomputer instance = null;
	public static targetingcomputer Instance {
		get {
			return instance;
		}
	}
	 void Start () {
		instance = this;
	}
	
}
