using UnityEngine;

/// <summary>
/// The game is over once either player's health is gone.
/// </summary>
class scr_deathScene : MonoBehaviour {
    static scr_deathScene instance = null;
    public static scr_deathScene Instance {
        get { return instance; }
    }

	void Start () {
        instance = this;
	}

    public bool IsGameOver()
    {
        return targetingcomputer.Instance.playerOne.GetComponent<scr_playerStats>().currentHealth <= 0
            || targetingcomputer.Instance.playerTwo.GetComponent<scr_playerStats>().currentHealth <= 0;
    }
}
