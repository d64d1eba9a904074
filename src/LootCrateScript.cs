/*
 * Runs a loot crate that a player opens by holding the open action while standing in its trigger.
 * Trigger events count overlapping Player-tagged colliders and show or hide the "pressFire"
 * sprite. Update polls each controller's isOpeningCrate flag to start or stop opening. Starting
 * sets animator state 1 and runs a coroutine that waits crateOpenTime seconds; stopping cancels
 * it, so letting go or leaving first keeps the crate shut. A finished wait reports to the
 * GameManager and deactivates the crate.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class LootCrateScript : MonoBehaviour {

	/// <summary>
	/// Seconds the action must stay held; with 2, the crate opens only if nothing calls
	/// StopCrateOpen for 2 s after StartCrateOpen.
	/// </summary>
	public float crateOpenTime = 2f;
    public bool isBeingOpened;
    private bool playerTouching;
    /// <summary>
    /// Counts overlapping Player colliders so two players leaving one at a time clear
    /// playerTouching only on the last exit.
    /// </summary>
    private int playersTouching;

    private PlayerController playerController;
    private PlayerController playerController2;
    private GameManager gameManager;

    private bool debugAllLocal;
    private bool debugLootcrateLocal;

    private Animator animator;

    /// <summary>
    /// Needs scene objects named "P1_Player" and "GameManager"; "P2_Player" is looked up only in
    /// two-player mode, otherwise playerController2 stays null.
    /// </summary>
    void Start() {
        playerController = GameObject.Find("P1_Player").GetComponent<PlayerController>();
        gameManager = GameObject.Find("GameManager").GetComponent<GameManager>();
        animator = gameObject.GetComponentInChildren<Animator>();

        debugAllLocal = gameManager.debugAll;
        debugLootcrateLocal = gameManager.debugLootcrate;

        if (gameManager.twoPlayer) {
            playerController2 = GameObject.Find("P2_Player").GetComponent<PlayerController>();
        }
    }

    void Update() {
        if (playerTouching) {
            if (gameManager.twoPlayer) {
                if (playerController.isOpeningCrate || playerController2.isOpeningCrate) {                
                    // The isBeingOpened guard starts the timer once per hold instead of launching
                    // a fresh coroutine every frame.
                    if (!isBeingOpened) {
                        isBeingOpened = true;
                        StartCrateOpen();
                    }
                }
                else {
                    // In two-player mode this stop runs every frame while neither player holds the
                    // action, resetting animator state to 0 each time.
                    isBeingOpened = false;
                    StopCrateOpen();
                }
            }
            else {
                if (playerController.isOpeningCrate) {
                    if (!isBeingOpened) {
                        if (debugAllLocal && debugLootcrateLocal) {
                            Debug.Log("StartCrateTimer - onUpdate");
                        }
                        isBeingOpened = true;
                        StartCrateOpen();
                    }
                }
                else {
                    if (isBeingOpened) {
                        if (debugAllLocal && debugLootcrateLocal) {
                            Debug.Log("StopCrateTimer - onUpdate");
                        }
                        isBeingOpened = false;
                        StopCrateOpen();
                    }
                }
            }
            
        }
    }
    
    void OnTriggerEnter2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player")) {
            playerTouching = true;
            playersTouching++;
            // Full alpha makes the prompt visible.
            transform.Find("pressFire").gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255); // white
        }
    }
    /// <summary>
    /// Only the last Player-tagged collider leaving clears playerTouching.
    /// </summary>
    void OnTriggerExit2D(Collider2D other) {
        if (other.gameObject.CompareTag("Player") && --playersTouching == 0) {
            transform.Find("pressFire").gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);
            playerTouching = false;
            isBeingOpened = false;
            if (debugAllLocal && debugLootcrateLocal) {
                Debug.Log("Crate NOT opened - player left crate");
            }
            StopCrateOpen();
        }
    }

    

    public void StartCrateOpen() {
        animator.SetInteger("state", 1);
        StartCoroutine(StartCrateTimer());
    }

    public void StopCrateOpen() {
        if (debugAllLocal && debugLootcrateLocal) {
            Debug.Log("Stopping Crate Timer");
        }
        // Cancels the pending StartCrateTimer, the only coroutine this script starts.
        StopAllCoroutines();
        animator.SetInteger("state", 0);
    }

    IEnumerator StartCrateTimer() {
        yield return new WaitForSeconds(crateOpenTime);
        if (debugAllLocal && debugLootcrateLocal) {
            Debug.Log("Crate Opened");
        }
        OpenedCrate();
    }

    public void OpenedCrate() {
        // Clearing these keeps Update idle until the crate is touched again.
        isBeingOpened = false;
        playerTouching = false;

        transform.Find("pressFire").gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 0);

        animator.SetInteger("state", 0);
        gameManager.PlayerOpenedLootCrate();
        // Only single-player mode resets the player's isTouchingCrate flag.
        if (!gameManager.twoPlayer) {
            playerController.isTouchingCrate = false;
        }
        DisableObject();
    }

    public void DisableObject() {
        // An inactive object gets no Update or trigger callbacks.
        this.gameObject.SetActive(false);
    }

    /// <summary>
    /// Restores collider and sprite colour but leaves the active state unchanged.
    /// </summary>
    public void EnableObject() {
        this.gameObject.GetComponent<BoxCollider2D>().enabled = true;
        this.gameObject.GetComponent<SpriteRenderer>().color = new Color32(255, 255, 255, 255);
    }
}
