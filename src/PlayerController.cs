using UnityEngine;

/// <summary>
/// Opens a crate it touches while its fire button is held.
/// </summary>
public class PlayerController : MonoBehaviour {

    public bool isTouchingCrate;
    public bool isOpeningCrate;
    public string fireButton = "Fire1";

    void Update() {
        isOpeningCrate = isTouchingCrate && Input.GetButton(fireButton);
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.GetComponent<LootCrateScript>() != null) {
            isTouchingCrate = true;
        }
    }

    void OnTriggerExit2D(Collider2D other) {
        if (other.gameObject.GetComponent<LootCrateScript>() != null) {
            isTouchingCrate = false;
        }
    }
}
