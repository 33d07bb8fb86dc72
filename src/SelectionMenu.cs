/*
 * Holds the player's coins, read from the PlayerPrefs key Coins on wake, or 0 when unset.
 */
using UnityEngine;

public class SelectionMenu : MonoBehaviour
{
    public int totalCoins;

    private void Awake()
    {
        totalCoins = PlayerPrefs.GetInt("Coins");
    }
}
