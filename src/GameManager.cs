using UnityEngine;

/// <summary>
/// Holds the game mode and debug flags, and counts the loot crates the players open.
/// </summary>
public class GameManager : MonoBehaviour {

    public bool twoPlayer;
    public bool debugAll;
    public bool debugLootcrate;
    public int lootCratesOpened;

    public void PlayerOpenedLootCrate() {
        lootCratesOpened++;
    }
}
