/*
 * Handles the elevator mini-game player's collisions and triggers for the ElevatorsGameScript
 * found on the main camera. Hitting the blockade of the next elevator sets a flag on the game
 * script. A correct landing freezes the player. Walls end the round, and collectables add coins
 * through a short coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerScript : MonoBehaviour {
    ElevatorsGameScript gameScript;
    ParticleSystem coinCollect;

    void Start() {
        gameScript = GameObject.Find("Main Camera").GetComponent<ElevatorsGameScript>();
        coinCollect = transform.Find ("ParticleCollected").GetComponent<ParticleSystem> ();
    }

    void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.transform.parent != null) {
            // Only the blockade of the elevator after the current score counts. For example, a
            // score of 3 matches "Elevator4".
            if (other.gameObject.transform.parent.name == "Elevator" + (gameScript.score + 1).ToString( ) &&
                other.gameObject.name == "Blockade") {
                gameScript.didHitBlockade = true;
            }
        }

        if (other.gameObject.name == "LandingPart" && gameScript.inCorrectLanding ) {
            gameScript.player.GetComponent<Rigidbody2D>().isKinematic = true;
        }
    }

    void OnTriggerEnter2D(Collider2D other) {
        if (other.name == "TopWall" || other.name == "BottomWall") {
            gameScript.player.GetComponent<Rigidbody2D>().isKinematic = true;

            MiniGameManager.Instance.IncreaseMoney();

            // The fallen flag makes the game-over sequence run once. IncreaseMoney above still
            // runs on every wall hit.
            if (gameScript.fallen == false) {
                if (GlobalVariables.chosenMiniGameMusic == 1) {
                    SoundManager.Instance.Stop_GameplayMusicMiniGames1();
                } else {
                    SoundManager.Instance.Stop_GameplayMusicMiniGames2();
                }

                SoundManagerMiniGames.Instance.Play_GameOver();

                MiniGameManager.Instance.FinalScore();

                if (GlobalVariables.removeAdsBought == false) {
                    MiniGameManager.Instance.ShowAd();
                }

                gameScript.PauseGame(2);
                gameScript.fallen = true;
            }

        } else if (other.tag == "Collectable") {
            StartCoroutine (CollectDiamond (other.gameObject));
        } 
    }

    public IEnumerator CollectDiamond(GameObject diamondObject) {
        SoundManagerMiniGames.Instance.Play_CoinCollect();
        gameScript.AddCoins(GlobalVariables.doubleCoinsBought ? 2 : 1);
        // The collider is disabled at once so the diamond cannot trigger again. The particle then
        // plays and the diamond is destroyed one frame later.
        diamondObject.GetComponent<CircleCollider2D>().enabled = false;
        yield return null;
        coinCollect.Play ();
        Destroy ( diamondObject);
    }

}
