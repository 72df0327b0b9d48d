/*
 * Runs a planet-hopping minigame. A click launches the player off the current planet with an
 * impulse from its offset to the planet's center. Each new planet spawns higher up, either with
 * zero gravity and a rotating ring of stars, or directly above with a black hole at one side whose
 * sideways gravity bends the jump along an arc of stars and coins. Physics2D.gravity is global and
 * rewritten by CreatePlanet and then CreateCoinPath, so the later call sets the gravity in use.
 * Pause and resume pick popups by screen orientation, and a self-restarting coroutine glides the
 * camera to each planet.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class PlanetHopGameScript : MonoBehaviour
{
	enum orientation
	{
		Portrait,
		Landscape
	};

	private EventSystem eventSystem;


	public GameObject[] planetPrefabs;
	public GameObject blackHolePrefab;
	public GameObject starPrefab;
	public GameObject coinPrefab;
	public GameObject circularStarHolderPrefab;

    [HideInInspector]
	public GameObject currentPlanet;
	private GameObject currentBlackHole;
	public GameObject player;
	private Vector2 playerForce;

	private int currentOrientation;

    [HideInInspector]
	public int score;
	private int highscore;
	private int coins;
	private float cameraMoveCounter;
    [HideInInspector]
	public Vector3 currentCameraPosition;
	private bool shouldCreateBlackHole;
    [HideInInspector]
	public bool canPlay = true;
	
	public PlanetHopPlayerScript playerScript;

    [HideInInspector]
	public float launchTime;
    [HideInInspector]
	public float landingTime;


	// Use this for initialization
	void Start()
	{
		CanvasInPenguins.Instance.CheckHighscore("PlanetHop_Highscore");

		// Aspect below 1 counts as portrait (0), otherwise landscape (1); the value indexes
		// popups.
		currentOrientation = Camera.main.aspect < 1 ? (int)orientation.Portrait : (int)orientation.Landscape;

		eventSystem = GameObject.Find("EventSystem").GetComponent<EventSystem>();


		Physics2D.gravity = new Vector2(0, -10);
		
		score = -100;

        SetOrientation();
        MiniGameManager.Instance.StartMeasureTime();
	}

	// Update is called once per frame
	void Update()
	{
		if (Input.GetMouseButtonDown(0) && this.canPlay && eventSystem.currentSelectedGameObject == null)
		{
            if (MiniGameManager.Instance.canPlay)
            {
                MovePlayer();
            }
		}
	}

	private void SetOrientation()
	{
		if (currentOrientation == (int)orientation.Landscape)
		{
			GameObject leftWall = GameObject.Find("LeftWall");
			// In landscape, moves the side walls 3 units beyond the view's edges, which sit at
			// plus or minus orthographicSize * aspect.
			leftWall.transform.position = new Vector3((-Camera.main.orthographicSize * Camera.main.aspect) - 3, leftWall.transform.position.y, leftWall.transform.position.z);

			GameObject rightWall = GameObject.Find("RightWall");
			rightWall.transform.position = new Vector3((Camera.main.orthographicSize * Camera.main.aspect) + 3, rightWall.transform.position.y, rightWall.transform.position.z);
		}
	}

	private void SetGravity()
	{
		// Sets gravity of magnitude 10 pointing from the player toward the black hole.
		float deltaX = currentBlackHole.transform.position.x - player.transform.position.x;
		float deltaY = currentBlackHole.transform.position.y - player.transform.position.y;
		int directionX = deltaX > 0 ? 1 : -1;

		float tempGravityX;
		float tempGravityY;

		// Example: dx 3, dy 4 gives sqrt(100 / (1 + 16/9)) = 6 for x and 4/3 * 6 = 8 for y, so the
		// length is 10.
		tempGravityX = Mathf.Sqrt(100 / (1 + Mathf.Pow((deltaY / deltaX), 2))) * directionX;
		tempGravityY = deltaY / deltaX * tempGravityX;

		Physics2D.gravity = new Vector2(tempGravityX, tempGravityY);
	}
	
	
	// MENU FUNCTIONS (PAUSE / RESUME / REPLAY)
	public void PauseGame(int popUpMenuIndex)
	{		
		SoundManager.Instance.Play_ButtonClick4();
		this.canPlay = false;
		
		// The popup list is split into halves, with orientation choosing the half; for example,
		// length 8, landscape and index 1 selects element 5.
		int popUpListLength = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length / 2;
		
		GameObject.Find("Canvas").GetComponent<MenuManager>().ShowPopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[popUpListLength * currentOrientation + popUpMenuIndex]);
		
		MiniGameManager.Instance.StopMeasureTime();
	}

	public void ResumeGame(int popUpMenuIndex)
	{
		SoundManager.Instance.Play_ButtonClick4();
		this.canPlay = true;
		
		int popUpListLength = GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects.Length / 2;
		
		GameObject.Find("Canvas").GetComponent<MenuManager>().ClosePopUpMenu(GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[popUpListLength * currentOrientation + popUpMenuIndex]);

        MiniGameManager.Instance.StartMeasureTime();
	}
	
	public void LoadLevel(string sceneName)
	{
        if (GlobalVariables.chosenMiniGameMusic == 1)
            SoundManager.Instance.Stop_GameplayMusicMiniGames1();
        else
            SoundManager.Instance.Stop_GameplayMusicMiniGames2();

        if (!GlobalVariables.removeAdsBought) {
            ZenvirixCMS.Instance.ShowInterstitial(3);
        }
        Application.LoadLevel(sceneName);
	}

	private void ShowTutorial()
	{
        GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[6].SetActive(true);
	}

	private void HideTutorial()
	{
        GameObject.Find("Canvas").GetComponent<MenuManager>().disabledObjects[6].SetActive(false);
	}

	public void AddScore(int amount)
	{
		score += amount;
        CanvasInPenguins.Instance.SetScore(score);
	}

	public void AddCoins(int amount)
	{
		coins += amount;
        CanvasInPenguins.Instance.SetCoins(coins);
	}

	public void CreatePlanet()
	{
		// Half of all new planets come with a black hole.
		shouldCreateBlackHole = Random.Range(0f, 1f) <= 0.5f;
		
		int reverse = Random.Range(0f, 1f) <= 0.5f ? 1 : -1;
		float nextPlanetX;

		if (!shouldCreateBlackHole)
		{
			// Without a black hole, the next planet may sit up to half a view width to either
			// side.
			nextPlanetX = Random.Range(currentPlanet.transform.position.x - (Camera.main.orthographicSize * Camera.main.aspect), currentPlanet.transform.position.x + (Camera.main.orthographicSize * Camera.main.aspect));
		}

		else
		{
			// With a black hole, the next planet sits straight above and the curved gravity
			// carries the player across.
			nextPlanetX = currentPlanet.transform.position.x;
		}

		// Example: with orthographicSize 6 the new planet lands 6.36 to 8.16 units above the
		// current one.
		float nextPlanetY = Random.Range(currentPlanet.transform.position.y + 3.36f + Camera.main.orthographicSize / 2, currentPlanet.transform.position.y + 3.36f + Camera.main.orthographicSize - 1.2f);

		int planetIndex = Random.Range(0, planetPrefabs.Length);

		Vector3 nextPlanetPosition = new Vector3(nextPlanetX, nextPlanetY, 0);

		GameObject nextPlanet = (GameObject)Instantiate(planetPrefabs[planetIndex], nextPlanetPosition, Quaternion.identity);

		// The player script needs the target planet for the jump that follows.
		playerScript.nextPlanet = nextPlanet.transform;

		if (shouldCreateBlackHole)
		{
			// The black hole sits half a view width to the left or right, as reverse decides.
			currentBlackHole = (GameObject)Instantiate(blackHolePrefab, new Vector3(currentPlanet.transform.position.x + reverse * (Camera.main.orthographicSize * Camera.main.aspect), currentPlanet.transform.position.y + 3.36f, 0), Quaternion.identity);
			// CreateCoinPath replaces this gravity with the value it solves for.
			Physics2D.gravity = reverse * new Vector2(30, 0);
			CreateCoinPath(nextPlanet, true);
		}
		
		else
		{
			Physics2D.gravity = Vector2.zero;
			CreateCoinPath(nextPlanet, false);
		}
	}
	
	public void CreateCoinPath(GameObject nextPlanet, bool lineOrCircle)
	{
		if (lineOrCircle)
		{
			// Launch speed from the player's offset to the planet center, scaled by 11.
			Vector2 playerDistance = new Vector2(player.transform.position.x - currentPlanet.transform.position.x, player.transform.position.y - currentPlanet.transform.position.y) * 11;
			
			float velocity = Mathf.Sqrt(Mathf.Pow(playerDistance.x, 2) + Mathf.Pow(playerDistance.y, 2));
			
			float distance = nextPlanet.transform.position.y - currentPlanet.transform.position.y;
			// endX is the arc's widest sideways reach, half to a full half-width, on the side
			// opposite the current gravity.
			float endX = Random.Range(Camera.main.orthographicSize * Camera.main.aspect * Mathf.Sign(Physics2D.gravity.x) * -0.5f, Camera.main.orthographicSize * Camera.main.aspect * Mathf.Sign(Physics2D.gravity.x) * -1);
			// For a parabola, tan(angle) = 4 * peak / range, so with distance 8 and endX 2 the
			// angle is 45 degrees.
			float angle = Mathf.Atan(4 * endX / distance);
			
			// The range formula solved for gravity: range = v^2 * sin(2 * angle) / g, with
			// vertical distance as the range.
			float tempGravity = Mathf.Pow(velocity, 2) * Mathf.Sin(2 * angle) / distance; 
			
			// Flight time to return to the launch line, used to sample positions along the arc.
			float t = 2 * velocity * Mathf.Sin(angle) / tempGravity;
			
			Physics2D.gravity = new Vector2(tempGravity * -1, 0);
			
			for (int i = 0; i < 12; i++)
			{
				// Only samples 3 to 9 of 12 get items, leaving both ends of the arc near the
				// planets empty.
				if (i > 2 && i < 10)
				{
					float tempTime = t / 12 * i;
					float coinY = tempTime * velocity * Mathf.Cos(angle) + currentPlanet.transform.position.y;
					float coinX = tempTime * velocity * Mathf.Sin(angle) - tempGravity * Mathf.Pow(tempTime, 2) / 2 + currentPlanet.transform.position.x;
					
					Vector3 coinPosition = new Vector3(coinX, coinY, 0);
				
					float randomNumber = Random.Range(0f, 1f);

					// About 80% stars and 20% coins.
					if (randomNumber <= .8f)
						Instantiate(starPrefab, coinPosition, Quaternion.identity);
					else
						Instantiate(coinPrefab, coinPosition, Quaternion.identity);
				}
			}
		}
		
		else
		{
			// The ring sits 0.3 units outside the planet's edge.
			float radius = nextPlanet.GetComponent<Renderer>().bounds.size.x / 2 + .30f;

			GameObject starHolder = (GameObject)Instantiate(circularStarHolderPrefab, nextPlanet.transform.position, Quaternion.identity);
			// The holder spins opposite the planet at the same speed.
			starHolder.GetComponent<PlanetHopPlanetScript>().SetValues(nextPlanet.GetComponent<PlanetHopPlanetScript>().rotationDirection * -1, nextPlanet.GetComponent<PlanetHopPlanetScript>().secondsToRotate);

			int iterator = 0;
			
			// Steps of pi/4 give 8 positions; stopping 0.1 short of 2pi keeps rounding from adding
			// a ninth, and the holder prefab needs at least 8 children.
			for (float i = 0; i < (Mathf.PI * 2 - .1f); i += Mathf.PI / 4)
			{
				float starX = Mathf.Cos(i) * radius + nextPlanet.transform.position.x;
				float starY = Mathf.Sin(i) * radius + nextPlanet.transform.position.y;
				
				starHolder.transform.GetChild(iterator).transform.position = new Vector3(starX, starY, 0);

				float randomNumber = Random.Range(0f, 1f);
				if (randomNumber > .8f)
				{
					// Turns about one in five ring stars into a coin by copying the coin's sprite,
					// name and scale.
					starHolder.transform.GetChild(iterator).GetComponent<SpriteRenderer>().sprite = coinPrefab.GetComponent<SpriteRenderer>().sprite;
					starHolder.transform.GetChild(iterator).name = "Coin";
					starHolder.transform.GetChild(iterator).localScale = coinPrefab.transform.localScale;
				}
					
				
				iterator++;
			}
		}
	}
	
	public void MovePlayer()
	{
		launchTime = Time.time;
		SoundManagerMiniGames.Instance.Play_JumpPlanet();

		Vector2 distance = new Vector2(player.transform.position.x - currentPlanet.transform.position.x, player.transform.position.y - currentPlanet.transform.position.y);
		// Example: an offset of (0, 0.5) gives an impulse of (0, 5), so the player's spot on the
		// spinning planet sets the launch direction.
		playerForce = distance * 10;

		// Blocks further clicks until canPlay is set again.
		this.canPlay = false;
		player.GetComponent<Rigidbody2D>().isKinematic = false;
		player.GetComponent<Rigidbody2D>().velocity = new Vector2(0, 0);
		// Detaching while keeping the world position stops the player riding the planet's rotation
		// before the impulse applies.
		player.transform.SetParent(null, true);
		player.GetComponent<Rigidbody2D>().AddForce(playerForce, ForceMode2D.Impulse);
	}

	public IEnumerator MoveCamera()
	{
		// Aims at the planet center raised 3.36 units while keeping the camera's z;
		// currentCameraPosition stays the fixed start of the lerp.
		Vector3 planetPos = new Vector3(currentPlanet.transform.position.x, currentPlanet.transform.position.y, Camera.main.transform.position.z);
		// About a quarter second at fixed rate; the coroutine restarts itself each step until the
		// counter reaches 1, and Lerp clamps the last step onto the target.
		cameraMoveCounter += 4 * Time.fixedDeltaTime;
		Vector3 tempCameraPosition = Vector3.Lerp(currentCameraPosition, planetPos + 3.36f * Vector3.up, cameraMoveCounter);

		Camera.main.transform.position = tempCameraPosition;
		
		yield return new WaitForSeconds(Time.fixedDeltaTime);
		
		if (cameraMoveCounter < 1)
		{
			StartCoroutine(MoveCamera());
		}

		else
		{
			// Reset so the next camera move starts from zero.
			cameraMoveCounter = 0;
		}
	}

	private void StartGame()
	{
		// shouldRotate is static, so this starts every planet and star holder at once.
		PlanetHopPlanetScript.shouldRotate = true;
	}
}
