/*
 * Runs a stick-bridge minigame. Holding the mouse grows a vertical stick from the current ledge,
 * and releasing it rotates the stick flat so the penguin can walk to its tip. Update drives a
 * chain of boolean phase flags (expanding, rotating, falling, moving penguin, moving camera), and
 * each step sets the next flag and clears its own when it finishes. If the tip lands on the target
 * wall, the player earns score and coins, a new wall slides in with the camera, and the stick
 * resets on the new ledge. On a miss, the stick keeps turning and GameOver runs. lastWallX and
 * lastWallSize, the target wall's right edge and width, are shared by every step.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public class PenguinHeroScript : MonoBehaviour
{
	public GameObject penguin;
	public GameObject stick;
	public GameObject wallPrefab;
	public GameObject diamondPrefab;
	/// <summary>
	/// A value of 1 keeps the penguin at its start height while walking; any other value lowers it
	/// by one body height in MovePenguin.
	/// </summary>
	public int penguinRotation = 1;

	/// <summary>
	/// Stays true from the press until MoveStick clears it, so presses during the drop, walk and
	/// camera phases start nothing.
	/// </summary>
	private bool creatingStick;
	private bool expandingStick;
	private bool rotatingStick;
	private bool fallingStick;
	private bool movePenguin;
	private bool moveCamera;

	private Vector3 stickStartingPos;
	private float stickNewX;
	/// <summary>
	/// True when the flat stick's tip lies outside the target wall, whether short of it or past it.
	/// </summary>
	private bool isStickShorter;

	private float currentAnimationFrame;
	/// <summary>
	/// DropStick turns 90/20 = 4.5 degrees per call, so every drop takes 20 Update calls whatever
	/// the frame time.
	/// </summary>
	private float totalAnimationFrames = 20;

	private GameObject lastWall;
	/// <summary>
	/// Right edge of the target wall; with lastWallSize its left edge is lastWallX - lastWallSize.
	/// </summary>
	public float lastWallX;
	/// <summary>
	/// Right edge of the wall the penguin stands on, used as the start of the diamond range.
	/// </summary>
	public float previousWallX;
	public float lastWallSize;

	private Vector3 wallStartPos;

	private Vector3 penguinStartPos;
	private Vector3 penguinEndPos;
	private float penguinTime;
	
	private Vector3 cameraStartPos;
	private Vector3 cameraEndPos;
	private float cameraTime;
	
	private int wallCounter;
	/// <summary>
	/// The wallCounter value at which the next diamond appears; Random.Range(1, 4) on ints gives 1
	/// to 3.
	/// </summary>
	private int nextDiamond;

	private Transform coinParticle;
	
	private bool soundPlayed;

	// Use this for initialization
	void Start()
	{
		CanvasInPenguins.Instance.CheckHighscore("StickHero_Highscore");
		// Physics2D.gravity is a global setting, so it is set explicitly here for the falling
		// penguin.
		Physics2D.gravity = new Vector2(0, -9.81f);
		InitializeGame();

		coinParticle = GameObject.Find("CoinParticleHolder").transform;
	}

	// Update is called once per frame
	void Update()
	{
		if (ButtonsScript.Instance.canPlay && MiniGameManager.Instance.canPlay)
		{
			if (Input.GetMouseButtonDown(0))
			{
				// The press is ignored while a UI button is held, a stick is already in progress,
				// or a UI object is selected.
				if (ButtonsScript.Instance.mouseDownObject == null && creatingStick == false && EventSystem.current.currentSelectedGameObject == null)
				{
					SoundManagerMiniGames.Instance.Play_ExtendStick();
					
					creatingStick = true;
					expandingStick = true;
				}
			}
			if (Input.GetMouseButton(0))
			{
				if (expandingStick)
					CreateStick();
			}
			if (Input.GetMouseButtonUp(0))
			{
				if (expandingStick)
				{
					SoundManagerMiniGames.Instance.Stop_ExtendStick();
					
					expandingStick = false;
					rotatingStick = true;
				}
			}
			// Both flags drive DropStick; they differ only in what happens after the twentieth
			// frame.
			if (rotatingStick)
			{
				DropStick(true);
			}
			if (fallingStick)
			{
				DropStick(false);
			}
			if (movePenguin)
			{
				MovePenguin();
			}
			if (moveCamera)
			{
				MoveCamera();
			}
		}
	}

	private void InitializeGame()
	{
		// The stick's base; growth keeps it fixed and rotation pivots around it.
		stickStartingPos = stick.transform.position;
		
		lastWall = GameObject.Find("Wall");
		lastWallSize = lastWall.transform.GetComponent<Renderer>().bounds.size.x;
		// Converts the first wall's center into its right edge.
		lastWallX = lastWall.transform.position.x + lastWallSize / 2;
		
		nextDiamond = Random.Range(1, 4);
		
		// The first wall is placed directly in view rather than sliding in.
		CreateNewWall(false);
		
		StartCoroutine(ButtonsScript.Instance.InitializeGame());
	}

	private void CreateStick()
	{
		// Height cap is orthographicSize minus the base y; with size 5 and base y -2, growth stops
		// near 7 units.
		float maximumSize = Camera.main.orthographicSize - stickStartingPos.y;
		if (stick.transform.GetComponent<Renderer>().bounds.size.y < maximumSize)
		{
			// Grows 0.035 in scale per Update call while held, so growth speed follows the frame
			// rate.
			stick.transform.localScale = new Vector3(stick.transform.localScale.x, stick.transform.localScale.y + .035f, stick.transform.localScale.z);
			// Recenters the stick at half its height above the base so it extends upward only.
			stick.transform.position = new Vector3(stick.transform.position.x, stickStartingPos.y + stick.transform.GetComponent<Renderer>().bounds.size.y / 2, stick.transform.position.z);
		}
	}

	private void DropStick(bool dropHorizontally)
	{
		Vector3 rotationPoint = new Vector3(stickStartingPos.x, stickStartingPos.y, stickStartingPos.z);
		stick.transform.RotateAround(rotationPoint, Vector3.forward, -90 / totalAnimationFrames);

		currentAnimationFrame++;
		// Exact comparison works because the counter steps by whole numbers from 0.
		if (currentAnimationFrame == totalAnimationFrames)
		{
			currentAnimationFrame = 0;

			rotatingStick = false;
			fallingStick = false;

			if (dropHorizontally)
			{
				penguin.transform.Find("PetHolder").GetComponent<Animator>().CrossFade("StickHeroPetIWalk", 0, -1, 0);

				penguinStartPos = penguin.transform.position;
				penguinTime = 0;
				movePenguin = true;

				// Once flat, the stick's center x plus half its now-horizontal width gives the
				// tip's x.
				float penguinDistance = stick.transform.position.x + (stick.transform.GetComponent<Renderer>().bounds.size.x) / 2;
				// Example: lastWallX 10 and size 2 give a hit range of 8 to 10, so a tip at 9
				// succeeds and 7.5 or 10.5 misses.
				isStickShorter = penguinDistance < (lastWallX - lastWallSize) || penguinDistance > lastWallX;
				if (!isStickShorter)
				{
					GetComponent<Animator>().Play("StickHeroCamera", 0, 0);

					coinParticle.position = new Vector3(lastWallX - lastWallSize / 2, coinParticle.position.y, coinParticle.position.z);
					
					coinParticle.Find("AnimationHolder").GetComponent<Animator>().Play("StickHeroCoin", 0, 0);

					ButtonsScript.Instance.AddCoins(GlobalVariables.doubleCoinsBought ? 2 : 1);
					ButtonsScript.Instance.AddScore(1);


					SoundManagerMiniGames.Instance.Play_BlocksHit();
					SoundManager.Instance.Play_EarnMoney();
				}

				// On success the penguin stops 1 unit inside the wall's right edge; on a miss it
				// walks to the tip.
				float penguinEndX = (isStickShorter) ? penguinDistance : (lastWallX - 1);
				penguinEndPos = new Vector3(penguinEndX, penguin.transform.position.y, penguin.transform.position.z);
			}
			else
			{
				GameOver();
			}
		}
	}
	
	public void CreateNewWall(bool shouldMoveWall)
	{
		float randomWallSize = Random.Range(.5f, .9f);
		float wallSize = wallPrefab.transform.localScale.x * randomWallSize;
		
		float cameraWidth = Camera.main.orthographicSize * Camera.main.aspect * 2;
		// Spawns at least 3 units past the current right edge, and early enough that the scaled
		// new wall still ends within one full camera width of the current wall's left edge.
		float wallSpawnX = Random.Range(lastWallX + 3, (lastWallX - lastWallSize + cameraWidth) - wallPrefab.transform.GetComponent<Renderer>().bounds.size.x * randomWallSize);
		
		// A moving wall starts three camera widths ahead of the camera and is slid in by
		// MoveCamera from wallStartPos.
		float wallSpawnPositionX = shouldMoveWall ? Camera.main.transform.position.x + cameraWidth * 3 : wallSpawnX + wallPrefab.transform.GetComponent<Renderer>().bounds.size.x * randomWallSize / 2;
		wallStartPos = new Vector3(wallSpawnPositionX, wallPrefab.transform.position.y, wallPrefab.transform.position.z);

		lastWall = (GameObject)Instantiate(wallPrefab, wallStartPos, Quaternion.identity);
		
		lastWall.transform.localScale = new Vector3(wallSize, lastWall.transform.localScale.y, lastWall.transform.localScale.z);

		// These reads must come before lastWallX is overwritten: stickNewX lands just inside the
		// reached wall's right edge.
		previousWallX = lastWallX;
		stickNewX = lastWallX - 0.05f;
		// Based on wallSpawnX rather than the off-screen start, so it already gives where
		// MoveCamera will park the wall.
		lastWallX = wallSpawnX + lastWall.transform.GetComponent<Renderer>().bounds.size.x;
		lastWallSize = lastWall.transform.GetComponent<Renderer>().bounds.size.x;
		wallCounter++;

		// Every few walls a diamond lies in the gap between the previous wall and the new one.
		if (wallCounter == nextDiamond)
			CreateDiamond(previousWallX, lastWallX - lastWallSize, "Diamond");
	}

	public void CreateDiamond(float startingX, float endingX, string objectName)
	{
		// Places the diamond anywhere in the gap between the standing wall and the new wall's left
		// edge.
		float diamondX = Random.Range(startingX, endingX);
		Vector3 diamondPosition = new Vector3(diamondX, diamondPrefab.transform.position.y, diamondPrefab.transform.position.z);

		Instantiate(diamondPrefab, diamondPosition, Quaternion.identity);
		
		// Adds 1 to 3, so the target is compared against the running wall total.
		nextDiamond = nextDiamond + Random.Range(1, 4);
	}

	public void CollectDiamond(GameObject diamond)
	{
		penguin.transform.Find("ParticleCollected").GetComponent<ParticleSystem>().Play();

		Destroy(diamond);

		// Gives 1 coin, or 2 when double coins are owned.
		ButtonsScript.Instance.AddCoins(GlobalVariables.doubleCoinsBought ? 2 : 1);
	}



	public void MovePenguin()
	{
		//------ GET THE BODY DIFFERENCE BETWEEN THE MAX VERTEX AND THE MIN VERTEX IN ORDER TO MOVE THE PENGUIN ACCORDING TO THE ORIENTATION
		Transform penguinBody = penguin.transform.Find("PetHolder/AnimtionHolder/PetSideBody");
		// Body height from its renderer bounds, used to lower the penguin when penguinRotation is
		// not 1.
		float penguinBodyY = penguinBody.GetComponent<Renderer>().bounds.max.y - penguinBody.GetComponent<Renderer>().bounds.min.y;
		float penguinY = (penguinRotation == 1) ? penguinStartPos.y : (penguinStartPos.y - penguinBodyY);


		// penguinTime grows in seconds and Lerp clamps at 1, so any walk lasts at most one second.
		penguin.transform.position = Vector3.Lerp(penguinStartPos, penguinEndPos, penguinTime);
		penguin.transform.position = new Vector3(penguin.transform.position.x, penguinY, penguin.transform.position.z);
		penguinTime += Time.deltaTime;

		// Arriving within 0.1 units counts as reaching the end.
		if (Mathf.Abs(penguin.transform.position.x - penguinEndPos.x) < .1f)
		{
			movePenguin = false;

			if (!isStickShorter)
			{
				penguin.transform.Find("PetHolder").GetComponent<Animator>().CrossFade("StickHeroPetIdle", 0, -1, 0);

				float cameraWidth = Camera.main.orthographicSize * Camera.main.aspect;
				cameraStartPos = Camera.main.transform.position;
				// Uses the reached wall before CreateNewWall replaces lastWallX, so its left edge
				// ends at the view's left edge (cameraWidth here is half the width).
				cameraEndPos = new Vector3(lastWallX - lastWallSize + cameraWidth, Camera.main.transform.position.y, Camera.main.transform.position.z);

				CreateNewWall(true);

				penguinTime = 0;
				// The camera starts moving half a second later.
				StartCoroutine(WaitForCamera());
			}

			else
			{
				DropPenguin();
			}
		}
	}

	public void DropPenguin()
	{
		// Update keeps turning the stick a further 90 degrees through DropStick(false), which ends
		// in GameOver; the trigger collider lets the penguin fall through.
		fallingStick = true;
		movePenguin = false;

		penguin.GetComponent<PolygonCollider2D>().isTrigger = true;
	}

	IEnumerator WaitForCamera()
	{
		yield return new WaitForSeconds(.5f);
		moveCamera = true;
	}
	
	private void MoveCamera()
	{
		// Parks the new wall centered on its recorded span.
		Vector3 wallEndPosition = new Vector3(lastWallX - lastWallSize / 2, lastWall.transform.position.y, lastWall.transform.position.z);
		
		Camera.main.transform.position = Vector3.Lerp(cameraStartPos, cameraEndPos, cameraTime);
		lastWall.transform.position = Vector3.Lerp(wallStartPos, wallEndPosition, cameraTime);
		// Double rate makes the slide last half a second.
		cameraTime += Time.deltaTime * 2;

		if (!soundPlayed)
		{
			soundPlayed = true;
			SoundManagerMiniGames.Instance.Play_NextPlatform();
		}
		
		// Exact equality holds once Lerp clamps at t >= 1 and returns cameraEndPos.
		if (Camera.main.transform.position == cameraEndPos)
		{
			moveCamera = false;
			cameraTime = 0;
			
			// Resetting the stick clears creatingStick, so the next press is accepted.
			MoveStick();

			soundPlayed = false;
		}
	}
	
	private void MoveStick()
	{
		creatingStick = false;
		
		stick.transform.rotation = new Quaternion(0, 0, 0, 1);
		// Near-zero height so the next press grows it from nothing.
		stick.transform.localScale = new Vector3(stick.transform.localScale.x, 0.002f, stick.transform.localScale.z);
		// Base sits at stickNewX on the top of lastWall's bounds.
		stick.transform.position = new Vector3(stickNewX, lastWall.GetComponent<Renderer>().bounds.max.y, stick.transform.position.z);
		
		stickStartingPos = stick.transform.position;
	}

	public void GameOver()
	{
		MiniGameManager.Instance.doubleCoinsVideoCheck = 1;
		ZenvirixCMS.Instance.IsVideoRewardAvailable(6);

		MiniGameManager.Instance.IncreaseMoney();

		if (GlobalVariables.chosenMiniGameMusic == 1)
			SoundManager.Instance.Stop_GameplayMusicMiniGames1();
		else
			SoundManager.Instance.Stop_GameplayMusicMiniGames2();

		SoundManagerMiniGames.Instance.Play_GameOver();
		MiniGameManager.Instance.FinalScore();

		if (!GlobalVariables.removeAdsBought)
			MiniGameManager.Instance.ShowAd();

		MenuManager menuManager = GameObject.Find("Canvas").GetComponent<MenuManager>();
		menuManager.ShowPopUpMenu(menuManager.disabledObjects[2]);
		MiniGameManager.Instance.StopMeasureTime();
		// Clearing canPlay stops Update from running any phase.
		ButtonsScript.Instance.canPlay = false;
	}

	private void StartGame()
	{
	}
}
