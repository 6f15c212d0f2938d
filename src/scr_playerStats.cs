using UnityEngine;

/// <summary>
/// A player's health, on the player's camera. It is not clamped: scr_bossManager reads it at zero
/// and below.
/// </summary>
class scr_playerStats : MonoBehaviour {
    public float currentHealth = 100f;

    public void TakeDamage(float damage)
    {
        currentHealth -= damage;
    }
}
