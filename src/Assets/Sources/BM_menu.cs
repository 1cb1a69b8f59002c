/*
 * Runs an in-game text menu: it builds lists of entries from a prefab, slides them in and out,
 * dims the scene behind them, and turns taps into game actions. A tap goes through touchButton to
 * doWhat with state true, which starts menu_Hide; when that animation ends it calls doWhat with
 * state false to run the real action, which often builds another list through makeMenu and
 * menu_Show. Each coroutine stores Time.time in a shared field (menuActiveTime, displayMaskTime or
 * messageTime) and keeps going only while that value is unchanged, so a newer call silently stops
 * an older animation. lastMake holds recent lists so back entries can return to them.
 */
using UnityEngine;
using UnityScript.Lang;
[System.Serializable]
public  class BM_menu : MonoBehaviour 
{
	//variable  ================================================================
	public  BM_system system;
	/// <summary>
	/// As indexed below: 0 is the normal color, 1 the highlight for the tapped entry and for
	/// pauseMenu[3], 2 the lock color for disabled entries, and 3 for the back and cancel entries.
	/// </summary>
	public  Color[] menuColor;
	//					               Normal Color  Highlight Color   Lock Color    Single Color
	public  menu[] mainMenu;
	public  menu[] gameMenu;
	public  menu[] pauseMenu;
	public  menu[] moreMenu;
	public  menu[] mailMenu;
	public  menu[] makeSure;
	
	public  Vector2 menuPos = new Vector2(-0.02f, 0.0f);
	public  AudioSource gameAS;
	public  AudioSource menuAS;
	public  AudioClip[] menuAC;
	public  GameObject menuRoot;
	public  TextMesh info;

	public  GameObject listObj;		//for Menu.List Prefab Search
	public  GameObject pause;		//for Pause Menu
	
	
	//variable private
	private  Array lastMake = new Array();
	/// <summary>
	/// True while menu_Show or menu_Hide is running; touchButton ignores taps until it is cleared.
	/// </summary>
	private  bool touchButtonOn;
	/// <summary>
	/// Entries currently on screen, in display order; both menu animations walk this array.
	/// </summary>
	private  Transform[] nowList;
	/// <summary>
	/// X position that entries slide out to and slide in from.
	/// </summary>
	private  float leftPos = -0.25f;		//BM_menu[0].menuPos.x + (LONGEST NONALPHA character - second LONGTEST NONALPHA) * 0.008
	
	//for menu_Show			
	private  float menuActiveTime; 

	//for Background of Mainmenu
	//variable
	public  Transform logo;
	private  Vector3 logoShow = new Vector3(-0.038f, 0.046f, 0.0f);
	/// <summary>
	/// The hidden positions are the shown vectors doubled, so the logo and report move outward
	/// along the same line when hidden.
	/// </summary>
	private  Vector3 logoHide = new Vector3(-0.038f, 0.046f, 0.0f) * 2;
	public  Transform report;
	private  Vector3 reportShow = new Vector3(0.076f, -0.020f, 0.0f);
	private  Vector3 reportHide = new Vector3(0.076f, -0.020f, 0.0f) * 2;

	//for display_Mask
	public  GameObject mask;
	public  Transform blackEdge;	
	private  float displayMaskTime;
	/// <summary>
	/// Y is stretched by 1.28 when the background is hidden; display_Mask lerps blackEdge between
	/// this and Vector3.one.
	/// </summary>
	private  Vector3 hideScale = new Vector3(1.0f, 1.28f, 1.0f);

	//for message
	public  GameObject messageRoot;
	public  TextMesh message;
	/// <summary>
	/// Shared by roundMessage and messagePaidShow, so starting either one cuts the other short.
	/// </summary>
	private  float messageTime;

	//for messagePaid
	public  GameObject messagePaidRoot;
	public  TextMesh messagePaid;
	
	//function  ================================================================
	public  virtual void  Start ()
	
	
	
	
	{
		//每次BM_system.awake都會叫BM_menu呼叫INI，但不會呼叫Start
		//從Pause Menu換到另一個Game時，Menu會被清掉，但Pause按鈕不會隨之消失
		pause.transform.position = camera.ScreenToWorldPoint(new Vector3(Screen.width, Screen.height, camera.nearClipPlane + 0.06f));
	}
	
	/// <summary>
	/// Turns the mask on and hides the message overlays and info text, then builds the main menu
	/// and starts the game music.
	/// </summary>
	public  virtual void  INI ()
	{
		mask.SetActiveRecursively(true);
		messageRoot.SetActiveRecursively(false);
		messagePaidRoot.SetActiveRecursively(false);
		info.gameObject.active = false;
		makeMenu();
		gameAS.Play();
	}
	
	public  virtual void  makeMenu ()
	{
		makeMenu(mainMenu);
	}
	
	public  virtual void  makeMenu ( menu[] makeList ) 
	{
		// A list is pushed only when it differs from the top, so showing the same menu again does
		// not grow the history. When an 11th entry arrives, Shift drops the oldest.
		if(lastMake.length == 0 || lastMake[lastMake.length-1] != (object)makeList)
		{
			lastMake.Push(makeList);
			if(lastMake.length > 10)
				lastMake.Shift();
		}
		Array nlist = new Array();
		for (int i=0; i<makeList.Length; i++)
		{
			// Entries are made from listObj the first time they are shown, and the transform is
			// kept on the entry so later calls reuse it. One assignment sets both the object name
			// and the text of its first child.
			if(!makeList[i].transform)
			{
				GameObject go = (GameObject)Instantiate(listObj);
				go.transform.parent = menuRoot.transform;
				go.transform.localEulerAngles = Vector3.zero;
				go.name = ((TextMesh)go.transform.GetChild(0).GetComponent(typeof(TextMesh))).text = makeList[i].name;
				makeList[i].transform =  go.transform;
			}
			nlist.Push(makeList[i].transform);
			bool click = false;
			Color color = menuColor[0];
			Transform SL=makeList[i].transform;
			// Back and cancel entries get color 3 and pauseMenu[3] gets the highlight. mainMenu[0]
			// is disabled whenever data.Game.over equals data.Game.pause.
			if(SL == makeSure[1].transform || SL == moreMenu[3].transform ||  SL == mailMenu[2].transform || SL == gameMenu[4].transform)
				color = menuColor[3];
			else if(SL == pauseMenu[3].transform)
				color = menuColor[1];
			else if(SL == mainMenu[0].transform)
				if(data.Game.over == data.Game.pause)
					click = true;
			// Enabled entries are tagged "Menu" and tinted; disabled ones are untagged and given
			// the lock color.
			if(!click)
			{
				makeList[i].transform.tag = "Menu";
				makeList[i].transform.renderer.material.color = color;
			}
			else
			{
				makeList[i].transform.tag = "Untagged";
				makeList[i].transform.renderer.material.color = menuColor[2];
			}
		}
		Transform removeObj = null;
		if(makeList == mainMenu)
		{
			// The main menu's second-to-last entry is first parked at x = -5. When it is then
			// dropped from nlist, menu_Show never moves it, so it stays off screen. Example: with
			// playTime 599, it is dropped on Android, and on other platforms only when
			// data.Game.review is empty.
			removeObj = (Transform)nlist[nlist.length-2];
			removeObj.localPosition = new Vector3(-5, 0, 0);
			if(data.player.playTime < 600)
				if(string.IsNullOrEmpty(data.Game.review) || Application.platform == RuntimePlatform.Android)
					nlist.RemoveAt(nlist.length-2);
		}
		else if(makeList == moreMenu)
		{
			// Same method for moreMenu[1], dropped once data.IAP.removeAd is set.
			removeObj = (Transform)nlist[1];
			removeObj.localPosition = new Vector3(-5, 0, 0);
			if(data.IAP.removeAd)
				nlist.RemoveAt(1);
		}
		
		
		
		menuRoot.SetActiveRecursively(true);
		nowList = (Transform[])nlist.ToBuiltin(typeof(Transform));
		StartCoroutine(menu_Show());
	}
	
	/// <summary>
	/// Plays the click sound and starts the action, unless a purchase is in progress; then it shows
	/// a notice instead.
	/// </summary>
	public  virtual void  touchButton ( Transform B )
	{
		if(!touchButtonOn)
		{
			menuAS.clip = menuAC[0];
			menuAS.Play();
			if(!data.IAP.onPurchase)
			doWhat(B, true);				
			else
				messagePaidShow("In Purchasing! Please wait.");
		}
		
	}
	
	/// <summary>
	/// With state true it picks the exit animation: starting or resuming a game (mainMenu[0],
	/// gameMenu[0] to [3], pauseMenu[0]) also fades the background. The pause button skips the
	/// animation. With state false it runs the chosen action.
	/// </summary>
	public  virtual void  doWhat ( Transform SL ,   bool state  ) 
	{
		if(state)
		{
			if(SL == pause.transform)
			{
				system.StartCoroutine(system._game_Pause(true));
				makeMenu(pauseMenu);
			}
			else if(SL == mainMenu[0].transform || SL == gameMenu[0].transform || SL == gameMenu[1].transform || SL == gameMenu[2].transform || SL == gameMenu[3].transform || SL == pauseMenu[0].transform)
				StartCoroutine(menu_Hide(SL, true));
			else
				StartCoroutine(menu_Hide(SL, false));
		}
		else
		{
			if(SL == mailMenu[0].transform)
			{
				// On iPhone the links become anchors, elsewhere plain text; the app link's
				// "itms-apps" scheme is rewritten to http.
				ToolBinding.mailCompose(string.Empty, "I have a funny iPhone game for you!", "Hi.<br>I want share with you a funny iPhone game:<br><br>"+"3D Badminton.<br><br>"+"Download link is below:<br><br>"+"1. App Store:<br>"+(Application.platform != RuntimePlatform.IPhonePlayer ? "url<br><br>" : "<a href=\"url\">url</a><br>").Replace("url", data.Game.appURL.Replace("itms-apps", "http"))+"2. Android Market:<br>"+(Application.platform != RuntimePlatform.IPhonePlayer ? "url" : "<a href=\"url\">url</a>").Replace("url", data.Game.apkURL));
				// nowList is unchanged, so this slides the same entries back in.
				StartCoroutine(menu_Show());
			}
			else if(SL == mailMenu[1].transform)
			{
				ToolBinding.mailCompose("feedback@devteam.example", "3D Badminton Feedback", "Dev Team:<br><br><br>");
				StartCoroutine(menu_Show());
			}
			else if(SL == pauseMenu[2].transform || SL == mainMenu[4].transform)
				makeMenu(mailMenu);
			else if(SL == mainMenu[1].transform)
				makeMenu(gameMenu);
			else if(SL == mainMenu[3].transform)
			{
				ToolBinding.openURL("Review me!", "Do you like this Game!\nPlease give me 5 star!\n!(^_^)!", (Application.platform != RuntimePlatform.IPhonePlayer) ? data.Game.apkURL : data.Game.review);
				makeMenu(mainMenu);						
			}
			else if(SL == gameMenu[0].transform)
				system._game_Reset(1);
			else if(SL == gameMenu[1].transform)
				system._game_Reset(2);
			else if(SL == gameMenu[2].transform)
				system._game_Reset(5);
			else if(SL == gameMenu[3].transform)
				system._game_Reset(10);
			else if(SL == moreMenu[0].transform)
				makeMenu(mailMenu);
			else if(SL == mainMenu[2].transform || SL == pauseMenu[1].transform || SL == moreMenu[1].transform)
			{
				ToolBinding.openWeb(data.Game.webURL);
				StartCoroutine(menu_Show());
			}
			else if(SL == mainMenu[0].transform || SL == pauseMenu[0].transform)
			{
				system.StartCoroutine(system._game_Pause(false));
			}
			else if(SL == pauseMenu[3].transform)
				makeMenu(makeSure);
			else if(SL == makeSure[0].transform)
			{
				// Confirming the quit sets both over and pause, returns to the main menu and
				// resets the ball.
				data.Game.over = data.Game.pause = true;
				makeMenu(mainMenu);
				system.ball.StartCoroutine(system.ball._reset(true));
			}
			else if(SL == makeSure[1].transform || SL == gameMenu[4].transform || SL == mailMenu[2].transform || SL == moreMenu[3].transform)
			{
				// Pops the current list, keeping at least one, then rebuilds the new top. Example:
				// [main, game] becomes [main], and makeMenu(mainMenu) does not push it again
				// because it matches the top.
				if(lastMake.length>1)
					lastMake.Pop();
				makeMenu((menu[])lastMake[lastMake.length-1]);
			}
			else
				StartCoroutine(menu_Show());
		}
	}
	
	/// <summary>
	/// Phase one raises time from 0 to 1 at 8 per second (about 0.125 s): the tapped entry tints
	/// toward the highlight while the rest slide to leftPos. Phase two lowers time back to 0 at 5
	/// per second, easing the tapped entry toward leftPos and, if asked, moving the logo and report
	/// out.
	/// </summary>
	public  virtual System.Collections.IEnumerator menu_Hide ( Transform SL ,   bool hideBackground  ) 
	{
		touchButtonOn = true;
		menuActiveTime = Time.time;
		float keepTime = menuActiveTime;
		if(hideBackground)
		    StartCoroutine(display_Mask(false));		//for lerp backgound
		float time = 0.0f;
		while(keepTime == menuActiveTime && time < 1)		//if user touch another button, then stop this Menu move (stop text lerp)
		{
			yield return typeof(WaitForFixedUpdate);
			time += 8.0f*Time.deltaTime;
			
			foreach(Transform now in nowList)
			{
				if(now == SL)
					SL.renderer.material.color = Color.Lerp(menuColor[0], menuColor[1], time);			//Lerp Color
				else
				{
					Vector3 nowPos = now.localPosition;
					nowPos.x = Mathf.Lerp(menuPos.x, leftPos, time);
					now.localPosition = nowPos;
				}
			}
		}
		while(keepTime == menuActiveTime && time > 0)		//if user touch another button, then stop this Menu move
		{
			yield return typeof(WaitForFixedUpdate);
			time -= 5.0f*Time.deltaTime;
			if(hideBackground)
			{
				logo.localPosition = Vector3.Lerp(logoHide, logoShow, time);
				report.localPosition = Vector3.Lerp(reportHide, reportShow, time);
			}
			Vector3 slPos = SL.localPosition;
			slPos.x = Mathf.Lerp(leftPos, SL.localPosition.x, time); 	//do not change y, z value
			SL.localPosition = slPos;
		}
		SL.renderer.material.color = menuColor[0];
		
		// The menu root is turned off only if no newer menu animation has started.
		if(keepTime == menuActiveTime)		
		{
			if(hideBackground)
				menuRoot.SetActiveRecursively(false);
		}
		// The action runs even when a newer animation cut this one short.
		doWhat(SL, false);
		touchButtonOn = false;
	}
	
	public  virtual System.Collections.IEnumerator menu_Show ()
	{
		touchButtonOn = true;
		menuActiveTime = Time.time;
		float keepTime = menuActiveTime;
		// A game volume below 1 means the background was hidden by display_Mask, so it is faded
		// back in together with the logo and report.
		if(gameAS.volume < 1)
			StartCoroutine(display_Mask(true));
		menuAS.clip = menuAC[1];
		menuAS.Play();
		pause.active = false;
		// Each entry starts 0.06 left of and 0.016 below the one before it. With the default
		// menuPos, entry 0 starts at (-0.27, 0) and entry 1 at (-0.33, -0.016).
		Vector2 startPos = new Vector2(-0.25f, 0.0f);
		for(int i=0; i<nowList.Length; i++)
		{
			nowList[i].localPosition = startPos + menuPos;
			startPos -= new Vector2(0.06f, 0.016f);
		}
		int count = nowList.Length;
		float[] showTime = new float[count];
		// Staggered start values: with 4 entries they are 0, -0.25, -0.5 and -0.75. Lerp clamps
		// values below 0, so later entries wait at leftPos. At 3 per second the loop ends when the
		// last reaches 1, after about 0.58 s.
		for(int i=0; i<count; i++)
			showTime[i] = -1.0f*i/count;
		while(keepTime == menuActiveTime && showTime[count-1] < 1)
		{
			yield return typeof(WaitForFixedUpdate);
			for(int i=0; i<count; i++)
			{
				showTime[i] += 3.0f*Time.deltaTime;
				Vector3 itemPos = nowList[i].localPosition;
				// Each row settles 0.008 further left than the row above it.
				itemPos.x = Mathf.Lerp(leftPos, menuPos.x - i*0.008f, showTime[i]);
				nowList[i].localPosition = itemPos;
			}
			if(gameAS.volume < 1)
			{
				logo.localPosition = Vector3.Lerp(logoHide, logoShow, showTime[0]);
				report.localPosition = Vector3.Lerp(reportHide, reportShow, showTime[0]);
			}
		}
		touchButtonOn = false;
	}
	
	/// <summary>
	/// show true fades the background in over about one second (blackEdge scale to one, music
	/// volume 0 to 1). show false does the reverse and, if not overtaken, then stops the music,
	/// turns the mask off and shows the pause button. The Android banner is hidden while the
	/// background is hidden.
	/// </summary>
	public  virtual System.Collections.IEnumerator display_Mask ( bool show  ) 
	{
		mask.SetActiveRecursively(true);
		if(show)
		{
			gameAS.Play();
			pause.active = false;
		}
		else
			mask.active = false;
		AdMobAndroid.hideBanner(!show);
		displayMaskTime = Time.time;
		float keepTime = displayMaskTime;
		float time = 0.0f;
		while(keepTime == displayMaskTime && time < 1)
		{
			yield return typeof(WaitForFixedUpdate);
			time += 1.0f*Time.deltaTime;
			if(!show)
			{
				blackEdge.localScale = Vector3.Lerp(Vector3.one, hideScale, time);
				gameAS.volume = Mathf.Lerp(1.0f, 0.0f, time);
			}
			else
			{
				blackEdge.localScale = Vector3.Lerp(hideScale, Vector3.one, time);
				gameAS.volume = Mathf.Lerp(0.0f, 1.0f, time);
			}
		}
		if(keepTime == displayMaskTime && !show)
		{
			gameAS.Stop();
			mask.SetActiveRecursively(false);
			pause.active = true;
		}
	}
	
	/// <summary>
	/// Shows the text and the background, then after one second blinks the text while the game
	/// stays paused: it is visible while sin(2·time) is positive, roughly 1.57 s on and 1.57 s off.
	/// It hides both once play resumes.
	/// </summary>
	public  virtual System.Collections.IEnumerator display_Info ( string text  ) 
	{
		info.text = text;
		StartCoroutine(display_Mask(true));
		yield return new WaitForSeconds(1);
		while(data.Game.pause)
		{
			yield return typeof(WaitForFixedUpdate);
			bool show = Mathf.Sin(2*Time.time) > 0;
			if(show != info.gameObject.active)
				info.gameObject.active = show;
		}
		info.gameObject.active = false;
		StartCoroutine(display_Mask(false));
	}
	
	/// <summary>
	/// Grows the text from zero to full size at 5 per second, holds for one second, then squeezes
	/// it toward scale (3, 0, 0) at 3.8 per second. The backdrop alpha is half the text's y scale.
	/// Example: at time 0.5 on the way out, the scale is (2, 0.5, 0.5) and alpha is 0.25.
	/// </summary>
	public  virtual System.Collections.IEnumerator roundMessage ( string text  ) 
	{
		message.text = text;
		messageRoot.SetActiveRecursively(true);
		if(messagePaidRoot.active)
			messagePaidRoot.SetActiveRecursively(false);
		messageTime = Time.time;
		float keepTime = messageTime;
		float time = 0;
		while(messageTime == keepTime && time < 1)
		{
			time += 5.0f*Time.deltaTime;
			message.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, time);
			float a = message.transform.localScale.y * 0.5f;
			Color c = messageRoot.renderer.material.color;
			c.a = a;
			messageRoot.renderer.material.color = c;
			yield return typeof(WaitForFixedUpdate);
		}
		// The hold is skipped when a newer message has taken over.
		if(messageTime == keepTime)
			yield return new WaitForSeconds(1);
		while(messageTime == keepTime && time > 0)
		{
			time -= 3.8f*Time.deltaTime;
			message.transform.localScale = Vector3.Lerp(new Vector3(3, 0, 0), Vector3.one, time);
			float a = message.transform.localScale.y * 0.5f;
			Color c = messageRoot.renderer.material.color;
			c.a = a;
			messageRoot.renderer.material.color = c;
			yield return typeof(WaitForFixedUpdate);
		}
		if(messageTime == keepTime)
			messageRoot.SetActiveRecursively(false);
	}

	public  virtual void messagePaidShow ( string text  ) 
	{
		// Uses a one-second hold.
		StartCoroutine(messagePaidShow(text, 1.0f));
	}
	/// <summary>
	/// Same animation as roundMessage, but it hides the round message, uses an alpha of 0.6 times
	/// the y scale, and holds for delayTime.
	/// </summary>
	public  virtual System.Collections.IEnumerator messagePaidShow ( string text , float delayTime ) 
	{
		messagePaid.text = text;
		messagePaidRoot.SetActiveRecursively(true);
		if(messageRoot.active)
			messageRoot.SetActiveRecursively(false);
		messageTime = Time.time;
		float keepTime = messageTime;
		float time = 0;
		while(messageTime == keepTime && time < 1)
		{
			time += 5.0f*Time.deltaTime;
			messagePaid.transform.localScale = Vector3.Lerp(Vector3.zero, Vector3.one, time);
			float a = messagePaid.transform.localScale.y;
			Color c = messagePaidRoot.renderer.material.color;
			c.a = a * 0.6f;
			messagePaidRoot.renderer.material.color = c;
			yield return typeof(WaitForFixedUpdate);
		}
		if(messageTime == keepTime)
			yield return new WaitForSeconds(delayTime);
		while(messageTime == keepTime && time > 0)
		{
			time -= 3.8f*Time.deltaTime;
			messagePaid.transform.localScale = Vector3.Lerp(new Vector3(3, 0, 0), Vector3.one, time);
			float a = messagePaid.transform.localScale.y;
			Color c = messagePaidRoot.renderer.material.color;
			c.a = a * 0.6f;
			messagePaidRoot.renderer.material.color = c;
			yield return typeof(WaitForFixedUpdate);
		}
		if(messageTime == keepTime)
			messagePaidRoot.SetActiveRecursively(false);
	}
}
