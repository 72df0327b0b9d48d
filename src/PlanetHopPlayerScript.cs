/*
 * Runs the player in the planet-hopping mini-game through 2D physics callbacks. Landing on a new
 * planet freezes the body, parents it to that planet, gives the planet to the shared game script
 * and turns the player by the contact angle. Touching a wall, or touching the current planet again
 * more than half a second after launch, ends the round. Passing a Limit trigger starts the
 * RotatePlayer coroutine, and the next landing stops it by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using System.Linq;

public class PlanetHopPlayerScript : MonoBehaviour {
    PlanetHopGameScript gameScript;
    /// <summary>
    /// Counts landings. The first landing (count 0) skips the landing rotation and smoke.
    /// </summary>
    int landingCount = 0;
    [HideInInspector] public Transform nextPlanet;
    float rotationAngle;
    /// <summary>
    /// Set when RotatePlayer is started, so a landing knows to stop that coroutine.
    /// </summary>
    bool rotating;
    bool firstLanding = true;
    ParticleSystem smoke1;
    ParticleSystem smoke2;
    Transform planetDistance;

    /// <summary>
    /// Holds the landed planet's centre, not the contact point. CheckDistance measures from it.
    /// </summary>
    Vector2 planetContact;
    float maxDist;


    void Start() {
        smoke1 = transform.Find("PlayerInner/SmokeLanding").GetComponent<ParticleSystem>();
        smoke2 = transform.Find("PlayerInner/SmokeLanding/Smoke2").GetComponent<ParticleSystem>();
        gameScript = GameObject.Find("Main Camera").GetComponent<PlanetHopGameScript>();
        planetDistance = transform.Find("PlanetDistance");
    }

    void OnCollisionEnter2D(Collision2D other) {
        if (other.gameObject.name.Contains ("Planet") && other.gameObject != gameScript.currentPlanet) {
            if (rotating == true) {
                // Stopping by string only works because the coroutine is started by the same
                // string name in OnTriggerEnter2D.
                StopCoroutine("RotatePlayer");
            }
            // Kinematic stops physics from moving the body. Parenting with worldPositionStays
            // keeps the current world pose, so the player then moves with the planet.
            gameObject.GetComponent<Rigidbody2D>().isKinematic = true;
            transform.SetParent (other.transform, worldPositionStays: true);

            gameScript.currentPlanet = other.gameObject;
            gameScript.canPlay = true;
            gameScript.currentCameraPosition = Camera.main.transform.position;
            gameScript.CreatePlanet ();

            // The contact offset from the planet centre gives the landing angle in degrees, so a
            // slope of 1 gives 45.
            float slope = (other.contacts [0].point.x - other.transform.position.x) / (other.contacts [0].point.y - other.transform.position.y);
            float angle = Mathf.Rad2Deg * Mathf.Atan (slope);
            // Stored for CheckDistance, which runs 0.1 seconds later after the new parenting and
            // rotation have taken effect.
            planetContact = other.transform.position;
            Invoke ("CheckDistance", 0.1f);
            if (landingCount > 0) {
                // For example, a landing angle of 45 gives a z rotation of 135 degrees.
                transform.rotation = Quaternion.Euler (0, 0, 180-angle);
                smoke1.Play ();
                smoke2.Play ();
            }
            if (firstLanding == true) {
                firstLanding = false;
            }
            else {
                SoundManagerMiniGames.Instance.Play_LandPlanet();
            }





            // A collider named exactly "Planet" lands without moving the camera or scoring 100.
            // Any other planet name does both.
            if (other.gameObject.name != "Planet") {
                StartCoroutine (gameScript.MoveCamera ());
                gameScript.AddScore (100);
            }
            landingCount += 1;
        } else if (other.gameObject == gameScript.currentPlanet) {
            gameScript.landingTime = Time.time;

            // Touching the current planet within 0.5 seconds of launchTime is ignored, so only a
            // return after a real jump ends the round.
            if (gameScript.landingTime-gameScript.launchTime > 0.5f) {
                MiniGameManager.Instance.doubleCoinsVideoCheck = 1;
                ZenvirixCMS.Instance.IsVideoRewardAvailable(6);

                gameObject.GetComponent<Rigidbody2D>().isKinematic = true;

                MiniGameManager.Instance.IncreaseMoney();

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
            }
        }
    }

    /// <summary>
    /// If the PlanetDistance child ends up more than 1.45 units from the planet centre, the player
    /// is flipped 180 degrees to face the other way. maxDist keeps the largest distance seen.
    /// </summary>
    void CheckDistance() {
        if (maxDist < Vector2.Distance (planetDistance.position, planetContact)) {
            maxDist = Vector2.Distance (planetDistance.position, planetContact);
        }
        if (Vector2.Distance (planetDistance.position, planetContact) > 1.45f) {
            transform.rotation = Quaternion.Euler (0, 0, transform.rotation.eulerAngles.z-180f);
        }
    }

    /// <summary>
    /// The Wall branch repeats the game-over sequence used when the player falls back onto the
    /// current planet.
    /// </summary>
    void OnTriggerEnter2D(Collider2D other) {
        if (other.name.Contains("Wall")) {
            MiniGameManager.Instance.doubleCoinsVideoCheck = 1;
            ZenvirixCMS.Instance.IsVideoRewardAvailable(6);
            gameObject.GetComponent<Rigidbody2D>().isKinematic = true;

            MiniGameManager.Instance.IncreaseMoney();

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

        } else if (other.name.Contains("Star")) {
            SoundManagerMiniGames.Instance.Play_StarCollect();
            gameScript.AddScore(20);
            Destroy(other.gameObject);
        } else if (other.name.Contains("Coin")) {
            SoundManagerMiniGames.Instance.Play_CoinCollect();
            // With double coins bought, each coin adds 2; otherwise it adds 1.
            gameScript.AddCoins(GlobalVariables.doubleCoinsBought ? 2 : 1);
            Destroy(other.gameObject);
        } else if (other.gameObject.name.Contains("Limit")) {
            // The angle of the line from the player to nextPlanet sets the target for
            // RotatePlayer.
            float slope = (transform.position.x - nextPlanet.transform.position.x) / (transform.position.y - nextPlanet.transform.position.y);
            rotationAngle = Mathf.Rad2Deg * Mathf.Atan (slope);
            // Deactivating the trigger makes each Limit fire only once.
            other.gameObject.SetActive(false);
            rotating = true;
            StartCoroutine("RotatePlayer");
        }
    }

    IEnumerator RotatePlayer() {
        float restoreToZero = 180f-rotationAngle;
        var targetRotation = Quaternion.Euler(0, 0, restoreToZero);
        // Each frame turns at most 24 degrees. With a target of 150 and a start of 90, the turn
        // takes 24, 24, then 12 degrees.
        while(Quaternion.Angle(transform.rotation, targetRotation) > 0) {
            transform.rotation = Quaternion.RotateTowards(transform.rotation, targetRotation, 24);
            // Yielding a plain value waits one frame.
            yield return Time.deltaTime;
        }
        // Snaps to the exact target after the loop ends.
        transform.rotation = Quaternion.Euler (0, 0, 180-rotationAngle);
    }
}
