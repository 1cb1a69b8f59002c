/*
 * Runs one badminton match: it turns mouse or touch swipes into shuttle launches, steers the
 * camera, keeps score on two scoreboards, and moves the match through its start, pause, round-over
 * and game-over states. Update sends input to _key_Down, _key_Move and _key_Up, which decide
 * whether a swipe hits the ball and call shoot_ball. scoreboard_upScore then checks compare_score
 * and scoreboard_upRound to pick _round_Over or _game_Over. Match state lives in the shared data
 * object. Coroutines that may overlap (show_Player, _game_Pause) stamp a time field so that an
 * older run stops when a newer one starts.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class BM_system : MonoBehaviour {
	//--- Object ---//
	public BM_menu			menu;
	public BM_AI			player;
	public BM_ball			ball;
	public BM_report		report;

	public Camera			cam;
	public MeshRenderer		ground;
	public Texture2D[]		baseTex;
	public AudioClip[]		AC;

	//--- Camera ---//
	private float			fixCameraTime;
	private float			fixCameraSpeed;
	/// <summary>
	/// Orbit radius used both by the free-rotating game-over camera and while easing back toward
	/// the fixed angle.
	/// </summary>
	private float			fixCameraFar = 12;

	//--- Touch ---//
	private Vector2			menuFirstTouch;
	private float			firstTime;
	private Vector2			firstTouch;
	private Vector2			lastTouch;
	private Vector3			lookPos;
	/// <summary>
	/// Press-to-release distance in pixels above which a release counts as a swipe rather than a
	/// tap; on a 1080-pixel-tall screen it is 54.
	/// </summary>
	private float			minTouch = Screen.height*0.05f;
	private RaycastHit		hit;
	public Transform		finger;
	public float			angleFix = 1.5f;
	private float			netHeight = 1.55f;
	/// <summary>
	/// Turns pixel-per-second swipe speed into world speed; it doubles on screens wider than 1000
	/// pixels and shrinks as the screen gets taller.
	/// </summary>
	private float			powerFix = 1.2f*(Screen.width<=1000?1:2)/Screen.height;
	private float			moveSpeedMin = 8;
	private float			moveSpeedMax = 22;
	private bool			canShootBall;
	private bool			haveTouchBall;
	private bool			activeGame;
	private float			pauseTime;

	//--- Score board ---//
	public BM_scoreboard[]	scoreboard;
	private float			lastUpDataTime;

	//--- Player ---//
	public Transform		playerUser;
	private float			showPlayerTime;
	public GameObject		ribbonObj;
	/// <summary>
	/// Screen-space radius for catching the ball and for a swipe line passing near it; at 1080
	/// pixels tall it is 237.6.
	/// </summary>
	private float			ballHitFix = 0.22f*Screen.height;
	/// <summary>
	/// Time before which a freshly caught ball cannot be launched by _key_Move; _get_touchBall sets
	/// it.
	/// </summary>
	private float			releaseTime;

//======================================
// Game
//======================================

	//--- Quit the game ---//
	public virtual void OnApplicationQuit() {StartCoroutine_Auto (Quit ());}
	public virtual IEnumerator Quit    ()	{
		// The first and third conditions both reduce to "not both over and pause", so progress is
		// saved only mid-match and only after some score or round exists. Application.Quit runs in
		// every case.
		if (!data.Game.over || !data.Game.pause) if (data.badminton.scoreP != 0 || data.badminton.scoreN != 0 || 
													 data.badminton.roundP != 0 || data.badminton.roundN != 0)
		if (!data.Game.pause || (data.Game.pause && !data.Game.over)) {
			// A grounded or frozen ball has no flight to resume, so its stored launch velocity is
			// cleared before saving.
			if (data.badminton.touchGround || ball.rigidbody.isKinematic) {
				data.badminton.power = Vector3.zero;
				if (!ball.rigidbody.isKinematic) ball.rigidbody.velocity = Vector3.zero;
			}
			yield return GameData.broken(player,ball.transform);
		}
		Application.Quit ();
	}
	
	//--- Initialization ---//
	public virtual void Start () {
		// Load Game Data
		if (!GameData.load()) GameData.save ();
		report.setAll ();

		// Game Robbed
		if (GameData.checkBroken(player,ball)) _game_Return ();

		// Get Ground Size
		Vector3 sF = ((BoxCollider)GameObject.Find ("_Area1/Front").GetComponent (typeof(BoxCollider))).size;
		Vector3	sB = ((BoxCollider)GameObject.Find ("_Area1/Back_R").GetComponent (typeof(BoxCollider))).size;
		// x takes the back box's width and y the summed depth of the front and back boxes;
		// show_Player uses y to place the player.
		data.badminton.areaSize = new Vector3 (sB.x,sB.z+sF.z);

		// Generate ad Banner
		float scale = AdMobAndroid.getScreenDensity();
		AdMobAndroid.init ("YOUR_ADMOB_PUBLISHER_ID");
		// An x offset of 160 density units centres a 320-unit-wide banner, and it sits 50 units
		// above the bottom edge.
		AdMobAndroid.createBanner (AdMobAndroidAd.BANNER, Screen.width*0.5f-160*scale, Screen.height-50*scale);
		
		// DATA post
		_post ();

		// Player Appear
		StartCoroutine_Auto (show_Player(true));
		// Puts the camera on the same orbit FixedUpdate uses (radius 12, height 4.56), so the menu
		// view starts without a jump.
		cam.transform.position = new Vector3 (Mathf.Sin(data.badminton.roteTime),0.38f,Mathf.Cos(data.badminton.roteTime))*12;
		menu.INI ();
	}
	
	//--- Camera update ---//
	public virtual void FixedUpdate () {
		Vector3 camPos = new Vector3 (0,2.2f,-7);
		float speed = 3.0f;
		if (data.Game.over || data.Game.pause) {	// End Game
			// Until camFix's deadline passes, the camera eases toward angle PI. At PI, sin is 0
			// and cos is -1, so it settles at (0, 2.2, -12) behind the player's end.
			if (fixCameraTime < Time.time) {		// Camera continue rotating
				data.badminton.roteTime += Time.deltaTime*.38f;
				camPos = new Vector3 (Mathf.Sin(data.badminton.roteTime),0.38f,Mathf.Cos(data.badminton.roteTime))*fixCameraFar;
			} else {								// Camera Fix
				float delta = Time.deltaTime * 8;
				// Each step covers deltaTime*8 of the remaining gap; with a 0.02 s step that is
				// 16% of the gap per step.
				data.badminton.roteTime += (Mathf.PI - data.badminton.roteTime) * delta;
				camPos = new Vector3 (Mathf.Sin(data.badminton.roteTime) * fixCameraFar, camPos.y, Mathf.Cos(data.badminton.roteTime)*fixCameraFar);
			}
			lookPos = new Vector3 (0,2,0);
		}
		else {									// Gaming
			scoreboard_upTime();
			// Camera track ball
			if (!data.badminton.touchGround && data.badminton.myTurns) camPos = new Vector3 (ball.transform.position.x, camPos.y,(ball.transform.position.z>-0.5f?-0.5f:ball.transform.position.z)-6);
			lookPos = Vector3.Lerp (lookPos,ball.transform.position,speed*Time.deltaTime);
		}
		cam.transform.position = Vector3.Lerp (cam.transform.position, camPos, speed*Time.deltaTime);
		cam.transform.LookAt (lookPos);
	}// FixedUpdate

	//--- Camera Fix ---//
	public virtual int camFix() {
		int time = 1;				// Camera will change to default
		// Save Fix Rotate Time & Speed
		data.badminton.roteTime = data.badminton.roteTime-Mathf.Floor(0.5f*data.badminton.roteTime/Mathf.PI)*2*Mathf.PI;
		// The returned 1 is used by callers as the number of seconds to wait.
		fixCameraTime = Time.time+time;
		fixCameraSpeed = Mathf.PI*0.6f/Mathf.Abs(data.badminton.roteTime-Mathf.PI);
		return time;
	}// camFix
	
//======================================
// Player Event => Ball's Event
//======================================

	//--- GetKey event ---//
	public virtual void Update () {
		if (Input.touchCount == 0) { //PC
			if (Input.GetKeyDown (KeyCode.Escape)) StartCoroutine_Auto (Quit());
			else
			if (Input.GetKeyDown (KeyCode.Mouse0)) _key_Down (Input.mousePosition);
			else
			if (Input.GetKey (KeyCode.Mouse0)) {
				// A held but unmoved mouse calls _key_Down again, which restarts the swipe timer
				// and start point, like TouchPhase.Stationary below.
				if (lastTouch != (Vector2)Input.mousePosition) _key_Move (Input.mousePosition);
				else _key_Down(Input.mousePosition);
			}
			else
			if (Input.GetKeyUp (KeyCode.Mouse0)) _key_Up (Input.mousePosition);
		}
		else {
			Touch touch = Input.touches[0];
			switch (touch.phase) {
				case TouchPhase.Began: 
				// A finger at rest restarts the swipe, so shoot_ball measures speed only from the
				// last point where the finger stopped.
				case TouchPhase.Stationary: _key_Down (touch.position);break;
				case TouchPhase.Moved: _key_Move (touch.position);break;
				case TouchPhase.Ended: case TouchPhase.Canceled: _key_Up (touch.position);break;
			}
		}
	}// Update
	
	//--- Key event transfer I --- Key Down ---//
	public virtual void _key_Down (Vector2 pos) {
		firstTime = Time.time;
		// Three copies are needed: firstTouch anchors shot direction and speed, lastTouch detects
		// mouse movement, and menuFirstTouch separates taps from drags in _key_Up.
		firstTouch = lastTouch = menuFirstTouch = pos;// The First touch point
		canShootBall = true;
		haveTouchBall = _get_touchBall ();
	}// _key_Down
	
	//--- Key event transfer II --- Key Move ---//
	public virtual void _key_Move (Vector2 pos) {
		if (!data.Game.over && !data.Game.pause && canShootBall) {
			if (!haveTouchBall)  {
				// Start touch ball
				haveTouchBall = _get_touchBall ();
			}
			else
			if (releaseTime < Time.time && !data.badminton.touchGround)
			if  (ball.transform.position.z < 0 && data.badminton.myTurns && firstTouch != pos) shoot_ball ();
			lastTouch = pos;
		}
	}// _key_Move

	//--- Key event transfer III --- Key Up ---//
	public virtual void _key_Up (Vector2 pos) {
		// Menu button ?
		bool menuBtn = false;
		// Only a short press counts as a tap, so only a short press can reach menu buttons through
		// the raycast.
		bool drag = (Vector2.Distance (menuFirstTouch,pos) > minTouch);
		if (!drag)
		if (Physics.Raycast (Camera.main.ScreenPointToRay (pos), out hit, 100f) && hit.transform.tag == "Menu") {
			menu.touchButton (hit.transform);
			menuBtn = true;
		}
		
		// End Game (Reset Game)
		if (!data.Game.over) {
			// Game Resume
			if (data.Game.pause) {
				// Resuming after a round waits for continueTime and ignores a tap that just
				// pressed a menu button or happened during a purchase.
				if (!data.IAP.onPurchase && !menuBtn && data.Game.continueTime < Time.time) StartCoroutine_Auto (_game_Start());
			}
			else
			// Throw the ball
			if (drag && canShootBall) {
				if (!data.badminton.touchGround)
				if  (ball.transform.position.z < 0 && data.badminton.myTurns && _get_nearby (cam.WorldToScreenPoint(ball.transform.position), firstTouch, pos)) {
					shoot_ball();
					return;
				}
				//AC touchAir
				AudioSource.PlayClipAtPoint (AC[(firstTouch.x<=pos.x?5:4)],Vector3.zero);
			}
		}
	}// _key_Up
	
	//--- Throw the ball ---//
	public virtual void shoot_ball () {
	
		// Cleared before the speed check, so even a rejected slow swipe uses up this press's one
		// shot.
		canShootBall = false;
		ball._showHelp (false);
		
		// compute throw way ... Ball's velocity
		float times = (Time.time-firstTime);
		// A swipe slower than half a second launches nothing and leaves the ball as it was.
		if (times > 0.5f) return;
		
		Vector3 swipe = cam.transform.TransformDirection (Input.mousePosition-(Vector3)firstTouch)/times;
		// Forward speed gets an extra 1.6 times the swipe length. For example, a straight 3000
		// px/s swipe with powerFix 0.00222 gives about (0, 6.67, 10.67), magnitude 12.6.
		Vector3 velocity = new Vector3(swipe.x,swipe.y,swipe.z+swipe.magnitude*2*0.8f)*powerFix;
		float mag = velocity.magnitude;
		// Magnitude is clamped to [8, 22] by rescaling, which keeps the direction.
		if (mag < moveSpeedMin) velocity = moveSpeedMin*velocity / mag;
		else if (mag > moveSpeedMax) velocity = moveSpeedMax*velocity / mag;

		// Ball Event moving
		if (ball.rigidbody.isKinematic) ball.rigidbody.isKinematic = false;
		ball.rigidbody.velocity = velocity;
		ball.playHitSound ();

		// Score --> Shoot
		data.badminton.shootTimes += 1;
		data.badminton.shootTime = data.badminton.roundTime;

		// Player Event moving
		data.badminton.myTurns = false;
		// Handing over the turn passes the ball transform and launch velocity to the BM_AI
		// coroutine.
		player.StartCoroutine_Auto (player.moving(ball.transform,velocity));

	}// shoot_ball
	
	//--- Set Game Config ---//
	public virtual void _game_setMode (int mode) {
	
		// When data.coding is false, a round can end at 1 point and a match at 3 rounds.
		if (!data.coding) {
			data.badminton.quitScore1 = 1;
			data.badminton.quitScore2 = 3;
			data.badminton.quitRound = 3;
		}
		else {
			data.badminton.quitScore1 = 11; // play to
			data.badminton.quitScore2 = 20; // play to
			data.badminton.quitRound = 3; // best of
		}
		data.badminton.mode = mode;
		// Only modes 1, 2, 5 and 10 call player.INI, with levels 0 to 3; any other mode leaves the
		// BM_AI setup unchanged.
		switch (data.badminton.mode) {
			case 1:
				player.INI (0);
				break;
			case 2:
				player.INI (1);
				break;
			case 5:
				player.INI (2);
				break;
			case 10:
				player.INI (3);
				break;
		}
	}// _game_setMode

//======================================
// Game Mode
//======================================

	//--- Rematch for player ---//
	public virtual void _game_Reset (int mode) {
		lastUpDataTime = data.badminton.roundTime = data.badminton.roundP = data.badminton.roundN = data.badminton.GD = 0;
		data.Game.over = false;
		data.badminton.touchGround = true;
		ground.material.mainTexture = baseTex[Random.Range(0,baseTex.Length)];
		// Called with reset true, so it zeroes both scores and redraws the round counts without
		// awarding a round.
		scoreboard_upRound (true);
		_game_setMode (mode);
		StartCoroutine_Auto (_game_Start ());
	}// _game_Reset
	
	//--- Start game ---//
	public virtual IEnumerator _game_Start () {
		// Guards against a second start while the one-second camera wait is still running.
		if (!activeGame) {
			activeGame = true;
			AdMobAndroid.request();
			StartCoroutine_Auto (show_Player(false));
			// The round number shown is rounds already played plus one, e.g. "r 2" after one
			// round.
			menu.StartCoroutine_Auto (menu.roundMessage("r "+(data.badminton.roundP+data.badminton.roundN+1)));
			yield return new WaitForSeconds (camFix());
			data.badminton.scoreP = data.badminton.scoreN = 0;
			data.Game.pause = false;
			ball._round_reset();
			AudioSource.PlayClipAtPoint (AC[0],Vector3.zero);
			activeGame = false;
		}
	}// _game_Start
	
	//--- Round over ---//
	public virtual void _round_Over () {
		// A player who removed ads can continue after 2 seconds instead of 3.8.
		data.Game.continueTime = Time.time + (!data.IAP.removeAd?3.8f:2);
		data.player.playTime += data.badminton.roundTime;
		data.Game.pause = true;
		menu.StartCoroutine_Auto (menu.display_Info("Touch screen to continue..."));
		menu.StartCoroutine_Auto (menu.roundMessage("ro"));
		StartCoroutine_Auto (show_Player(true));
		AudioSource.PlayClipAtPoint (AC[2],Vector3.zero);
	}// _round_Over
	
	//--- Game over ---//
	public virtual IEnumerator _game_Over () {
		data.player.playTime += data.badminton.roundTime;
		data.Game.over = data.Game.pause = true;
		if (data.badminton.roundP > data.badminton.roundN) {
			// The coin reward is mode times 10, so mode 5 earns 50; a lost match earns nothing.
			int getGP = data.badminton.mode*10;
			data.player.money += getGP;
			menu.StartCoroutine_Auto (menu.roundMessage("g"+getGP+"p"));
		}
		else menu.StartCoroutine_Auto (menu.roundMessage("ro"));
		StartCoroutine_Auto (show_Player(true));
		show_Ribbon ();
		player.moving ();
		
		report.upReport ();
		AudioSource.PlayClipAtPoint (AC[1],Vector3.zero);
		// Waits for the full game-over clip before building the menu.
		yield return new WaitForSeconds (AC[1].length);
		menu.makeMenu ();
	}// _game_Over
	
	
	//--- Retrun game ---//
	public virtual void _game_Return () {
		// A grounded ball is reset for a new serve; a ball in flight keeps its state and only the
		// scoreboard is redrawn.
		if (data.badminton.touchGround) ball.StartCoroutine_Auto (ball._reset(true));
		else scoreboard_refresh ();
		_game_setMode (data.badminton.mode);
		ground.material.mainTexture = baseTex[Random.Range(0,baseTex.Length)];
	}// _game_Return
	
	//--- Game pause or continue ---//
	public virtual IEnumerator _game_Pause (bool pause) {
		pauseTime = Time.time;
		// If another call or show_Player re-stamps pauseTime during the camera wait, keepTime no
		// longer matches and this older call skips the ball handling.
		float keepTime = pauseTime;
		StartCoroutine_Auto (show_Player(pause));
		if (!pause) {
			// Camera fix rotation ... 1sec
			yield return new WaitForSeconds (camFix());
			AudioSource.PlayClipAtPoint (AC[3],Vector3.zero);
		}
		// Prevent bugs for too fast
		if (keepTime == pauseTime) {
			data.badminton.roteTime = Mathf.PI;
			// Game.over mirrors the pause flag here, so a paused match also reads as over to
			// Update's camera code.
			data.Game.over = pause;
			
			// Ball Control
			if (!data.badminton.touchGround)
			if (!pause) {
				// Resume game
				if (data.Game.finish) {
					data.Game.finish = false;
					data.badminton.scoreP = data.badminton.scoreN = 0;
				}
				// A ball frozen mid-flight gets its saved velocity back; with none saved it is
				// reset instead.
				if (data.badminton.power.magnitude > 0) {
					// The pasue speed return the ball's speed
					ball.rigidbody.isKinematic = false;
					ball.rigidbody.velocity = data.badminton.power;
				}
				else ball.StartCoroutine_Auto (ball._reset(true));
			}
			else {
				// pause game
				if (!ball.rigidbody.isKinematic) {
					// The live velocity is saved in power before the ball goes kinematic, so
					// resuming can continue the flight.
					data.badminton.power = ball.rigidbody.velocity;
					ball.rigidbody.isKinematic = true; // Stop the ball
				}
				else {
					data.badminton.power = Vector3.zero;
				}
			}
			else if (!pause) {
				data.badminton.power = Vector3.zero;
				ball.StartCoroutine_Auto (ball._reset(true));
			}
		}
	}// _game_Pause
	
//======================================
// Score Board
//======================================
	
	//--- Score board refresh ---//
	public virtual void scoreboard_upTime () {
		data.badminton.roundTime += Time.deltaTime;
		// Change score board and camera angle
		if (data.badminton.roundTime >= lastUpDataTime) {
			
			// Redraws at most once per second of round time, not every step.
			lastUpDataTime = data.badminton.roundTime+1;
			
			int m = (int)(data.badminton.roundTime/60);
			int s = (int)(data.badminton.roundTime-m*60);
			// For example, 75.4 seconds gives m 1 and s 15 and shows "/1:15".
			string time = (m<10?"/"+m:m.ToString())+":"+(s<10?"0"+s:s.ToString());
			scoreboard[0].upTime (time);
			scoreboard[1].upTime (time);
		}
	}// scoreboard_upTime
	
	//--- Score board score ---//
	public virtual void scoreboard_upScore () {
		
		string scoreP = (data.badminton.scoreP<10?"/"+data.badminton.scoreP:data.badminton.scoreP.ToString ());
		string scoreN = (data.badminton.scoreN<10?"/"+data.badminton.scoreN:data.badminton.scoreN.ToString ());
		
		scoreboard[0].upScore (scoreP,scoreN);
		scoreboard[1].upScore (scoreP,scoreN);
		
		// Change score board and camera angle
		if (compare_score()) {
			
			// Change Camera
			data.badminton.roteTime = Mathf.PI;
			
			// Goal diffrence
			data.badminton.GD += data.badminton.scoreP-data.badminton.scoreN;
			
			// Match over?
			if (scoreboard_upRound (false)) StartCoroutine_Auto (_game_Over());
			else _round_Over ();
		}
	}// scoreboard_upScore

	//--- Score board round ---//
	public virtual bool scoreboard_upRound (bool reset) {
	
		// Each else binds to the nearest if. When not resetting, the higher scorer gets the round
		// and a tie goes to roundN; when resetting, only the scores are zeroed.
		if (!reset) if (data.badminton.scoreP > data.badminton.scoreN) data.badminton.roundP += 1;
		else data.badminton.roundN += 1;
		else data.badminton.scoreP = data.badminton.scoreN = 0;
		
		string roundP = data.badminton.roundP.ToString();
		string roundN = data.badminton.roundN.ToString();
		
		scoreboard[0].upRound (roundP,roundN);
		scoreboard[1].upRound (roundP,roundN);
		return compare_round ();
	}// scoreboard_upRound
	
	//--- Refresh scoreboard ---//
	public virtual void scoreboard_refresh () {
		// Time
		int m = (int)(data.badminton.roundTime/60);
		int s = (int)(data.badminton.roundTime-m*60);
		string time = (m<10?"/"+m:m.ToString())+":"+(s<10?"0"+s:s.ToString());
		scoreboard[0].upTime (time);
		scoreboard[1].upTime (time);
		
		// Score
		string scoreP = (data.badminton.scoreP<10?"/"+data.badminton.scoreP:data.badminton.scoreP.ToString ());
		string scoreN = (data.badminton.scoreN<10?"/"+data.badminton.scoreN:data.badminton.scoreN.ToString ());
		scoreboard[0].upScore (scoreP,scoreN);
		scoreboard[1].upScore (scoreP,scoreN);
		
		// Round
		string roundP = data.badminton.roundP.ToString();
		string roundN = data.badminton.roundN.ToString();
		scoreboard[0].upRound (roundP,roundN);
		scoreboard[1].upRound (roundP,roundN);
	}// scoreboard_refresh
	
	//--- Compare scoreboard score ---//
	public virtual bool compare_score () {
		bool rel = false;
		// A round ends once someone reaches quitScore1 with a lead of at least 2, or anyone
		// reaches quitScore2. With 11/20, 11-9 ends, 11-10 continues and 20-19 ends.
		if (data.badminton.scoreP >= data.badminton.quitScore1 || data.badminton.scoreN >= data.badminton.quitScore1) {
			// Score diffrence is at least two points.
			if (Mathf.Abs (data.badminton.scoreP-data.badminton.scoreN) > 1) rel = true;
			// If the score becomes 2 points
			else
			if (data.badminton.scoreP >= data.badminton.quitScore2 || data.badminton.scoreN >= data.badminton.quitScore2) rel = true;
		}
		return rel;
	}// compare_score
	
	//--- Compare scoreboard round ---//
	public virtual bool compare_round () {
		// With quitRound 3, a lead greater than 1.5 (2-0) ends the match, as does any 3 rounds
		// played. A score of 1-1 continues.
		return (Mathf.Abs (data.badminton.roundP-data.badminton.roundN) > data.badminton.quitRound*0.5f || data.badminton.roundP+data.badminton.roundN >= data.badminton.quitRound);
	}// compare_round

//======================================
// Other Control
//======================================

	//--- Player position fix ---//
	public virtual IEnumerator show_Player (bool show) {
		showPlayerTime = Time.time;
		float keepTime = showPlayerTime;
		float time = 0;
		float backPos = -12;
		// The player lines up with the ball's x when the player is about to hit it, otherwise with
		// the centre line.
		if (!data.badminton.touchGround && data.badminton.myTurns) {
			Vector3 nowPos = playerUser.position;
			nowPos.x = ball.transform.position.x;
			playerUser.position = nowPos;
		}
		else {
			Vector3 nowPos = playerUser.position;
			nowPos.x = 0;
			playerUser.position = nowPos;
		}
		if (show) playerUser.gameObject.SetActiveRecursively (show);
		float frontPos = -data.badminton.areaSize.y*0.38f;
		// A ball deep on the player's side pulls the front stop to its z, less its height, less 1.
		if (ball.transform.position.z < -1) frontPos= ball.transform.position.z-ball.transform.position.y-1;
		// The slide lasts about one second between z -12 and the front stop. A newer show_Player
		// call re-stamps showPlayerTime, which ends this loop early.
		while (keepTime == showPlayerTime && time < 1) {
			time += Time.deltaTime;
			float z = (!show)?Mathf.Lerp(frontPos,backPos,time):Mathf.Lerp(backPos,frontPos,time);
			Vector3 nowPos = playerUser.position;
			nowPos.z = z;
			playerUser.position = nowPos;
			yield return typeof(WaitForFixedUpdate);
		}
		// Hiding happens only after the slide-out, so the player is seen leaving.
		if (!show) playerUser.gameObject.SetActiveRecursively (show);
	}// show_Player

	//--- Release A Ribbon ---//
	public virtual void show_Ribbon () {
		// The ribbon appears only when the player won more rounds.
		if (data.badminton.roundP > data.badminton.roundN) Instantiate (ribbonObj,new Vector3(0,6,0),Quaternion.identity);
	}// show_Ribbon

	//--- Start Catch Ball ---//
	public virtual bool _get_touchBall () {
		float distance = Vector2.Distance (cam.WorldToScreenPoint(ball.transform.position),Input.mousePosition);
		if (distance < ballHitFix) {
			// Starts the short 0.06-second grab delay checked by _key_Move.
			releaseTime = Time.time+0.06f;
			return true;
		}
		return false;
	}// GetTouchBall

	//--- Camera ---> Ball ---> Touch Begain ---> Touch End? ---//
	public virtual bool _get_nearby (Vector2 B, Vector2 S, Vector2 E) {
		// Measuring from the release point E, |B|·sin of the angle between B and S is the ball's
		// distance from the swipe line. For example, E (0,0), S (0,100) and B (50,50) give
		// 70.7·sin45° = 50.
		B -= E;
		S -= E;
		
		float x = Mathf.Atan2(S.y,S.x)-Mathf.Atan2(B.y,B.x);
		return (Mathf.Abs(B.magnitude*Mathf.Sin(x))<ballHitFix);
	}// _get_nearby

//======================================
// Initial
//======================================

	public virtual void OnGUI () {
	}// OnGUI

	//--- Post web start data ---//
	public virtual void _post() {
		
		WWWForm postData = new WWWForm ();
		postData.AddField ("SysID",data.Game.SysId);
		postData.AddField ("Crack",data.Game.crack.ToString());
		postData.AddField ("Name",data.Game.SysName);
		postData.AddField ("Device","Android");
		postData.AddField ("Money",data.player.money);
		postData.AddField ("Platform","Android");
		
		// Sends the posted fields without waiting; the response is not read here.
		new WWW (data.Game.webURL+"/Projects/Badminton/index.php",postData);
	}// _post
}
