/*
 * Persistent controller for the whole game. It keeps a scaled clock that other components read,
 * swaps between the opening and game scene prefabs, and drives the menu panels. Menu toggles run
 * tweens counted in Tweening, menuState records the open panel, and lastGuiCall names the panel to
 * restore when a submenu closes. Escape, pause, retry, the game-over display and ad calls all
 * route through here.
 */
using UnityEngine;
using System;

public class Global : MonoBehaviour {

	public static Global instance;
	/// <summary>
	/// Counts menu tweens still running; toggles refuse to start while it is above 1, and
	/// TweeningFinished lowers it by one for each finished tween.
	/// </summary>
	public static int Tweening;
	
	public static string Version = "v1.5.0";
	
	public MenuState CurrentMenuState {
		get { return menuState; }
	}
	
	public GameObject Opening;
	public GameObject Game;
	
	/// <summary>
	/// Update sets deltaTime to Time.deltaTime times timeScale, so every component that moves by
	/// Global.deltaTime stops when timeScale is 0.
	/// </summary>
	public static float timeScale;
	public static float deltaTime;
	public static float time;
	
	public delegate void ShowLastGUI();
	
	/// <summary>
	/// This is the panel reshown by TogglePreviousGUI; it starts as the opening menu and SwitchMode
	/// replaces it.
	/// </summary>
	private ShowLastGUI lastGuiCall;
	
	enum GameState {
		eOpening,
		eGame
	};
	
	private GameState state;
	public MenuState menuState = MenuState.eOpening;
	
	private GameObject currentScene;
		
	public enum MenuState {
		eOpening,
		eOptions,
		eHighscores,
		eInfo,
		ePause,
		eGameOver
	};
	
	void Awake () {
		DontDestroyOnLoad(gameObject);
		lastGuiCall = new ShowLastGUI(ToggleOpeningGUI);
		timeScale = 1;
		deltaTime = 0;
		instance = this;
		currentScene = GameObject.Find("OpeningMenu");
	}
	
	void Update () {
		deltaTime = Time.deltaTime * timeScale;
		time += deltaTime;
		
		// In a running game, Escape pauses unless the game is already paused or over; in every
		// other case it acts on the current menu.
		if(Input.GetKeyDown(KeyCode.Escape)) {
			if(state == GameState.eGame)
			{
				if(Manager.instance != null)
				{
					if(Manager.instance.paused || menuState == MenuState.eGameOver)
					{
						HandleEscapeInMenus();
					}
					else
					{
						Pause();
					}
				}
			}
			else {
				HandleEscapeInMenus();
			}
		}
		
	}
	
	
	
	/// <summary>
	/// Escape on the opening menu quits, on a submenu closes it and reshows the previous GUI, and
	/// on pause or game over returns to the opening menu.
	/// </summary>
	private void HandleEscapeInMenus() {
		switch(menuState)
		{
			case MenuState.eOpening:
				Application.Quit();
				break;
			
			case MenuState.eOptions:
				ToggleOptionsGUI();
				// The toggle only hides the options panel, so the previous GUI is brought back
				// through lastGuiCall.
				TogglePreviousGUI();
				break;
			
			case MenuState.eHighscores:
				ToggleHighscoreGUI();
				TogglePreviousGUI();
				break;
			
			case MenuState.eInfo:
				ToggleCreditsGUI();
				TogglePreviousGUI();
				break;
			
			case MenuState.ePause:
				TogglePauseGUI();
				ReturnToOpening();
				break; 
			
			case MenuState.eGameOver:
				ReturnToOpening();			
				break;
		}	
		
	}
	
	/// <summary>
	/// Destroys the current scene object and instantiates the other mode's prefab at the origin,
	/// clearing any camera shake first, and sets which GUI comes back when a submenu closes.
	/// </summary>
	public void SwitchMode() {
		GameObject.Find("Main Camera").SendMessage("ResetQuakeValues");
		switch(state) {
			case GameState.eOpening:
				GameObject.Destroy(currentScene);
				currentScene = GameObject.Instantiate(Game, Vector3.zero, Quaternion.identity) as GameObject;
				state = GameState.eGame;
				lastGuiCall = new ShowLastGUI(TogglePauseGUI);
			break;
			
			case GameState.eGame:
				GameObject.Destroy(currentScene);
				currentScene = GameObject.Instantiate(Opening, Vector3.zero, Quaternion.identity) as GameObject;
				state = GameState.eOpening;
				lastGuiCall = new ShowLastGUI(ToggleOpeningGUI);
				// Caches an interstitial so that one is ready when ReturnToOpening shows it.
				PreloadChartboost();
			break;
		}
	}
	
	/// <summary>
	/// Rebuilds the current mode's prefab without changing state; Retry uses this to restart a
	/// game.
	/// </summary>
	public void ResetMode() {
		GameObject.Find("Main Camera").SendMessage("ResetQuakeValues");
		switch(state) {
			case GameState.eOpening:
				GameObject.Destroy(currentScene);
				currentScene = GameObject.Instantiate(Opening, Vector3.zero, Quaternion.identity) as GameObject;
			break;
			
			case GameState.eGame:
				GameObject.Destroy(currentScene);
				currentScene = GameObject.Instantiate(Game, Vector3.zero, Quaternion.identity) as GameObject;
			break;
		}
	}
	   	
	/// <summary>
	/// The ad session follows app focus: it starts when focus returns and stops when focus is lost.
	/// </summary>
	void OnApplicationFocus(bool focusStatus)
	{
		if( focusStatus)
		{
			InitChartboost();
		}else{
			StopChartboost();
		}
	}
		   
   public static void PreloadChartboost()
	{
		ChartBoostAndroid.cacheInterstitial(null);
	}
	
	public static void InitChartboost()
	{
		ChartBoostAndroid.init("YOUR_CHARTBOOST_APP_ID", "YOUR_CHARTBOOST_APP_SIGNATURE");  // Enter in your AppID and AppSignature
		ChartBoostAndroid.onStart();
	}
	
	public static void StopChartboost()
	{
		ChartBoostAndroid.onStop();  // Call this function in every activity's onStop call
	}
	
	public static void ShowChartboost()
	{
		ChartBoostAndroid.showInterstitial(null);
	}
	
	/// <summary>
	/// The score statics and timeScale are reset before SwitchMode, which leads to the opening only
	/// when state is eGame.
	/// </summary>
	public void ReturnToOpening() {
		
		Global.ShowChartboost();
		
		HideGameGUI();
		HideGameOverscreen();
		
		timeScale = 1;
		
		Highscores.bestScore = 0;
		Highscores.progressScore = 0.0f;
		Highscores.progressScoreI = 0;
		Highscores.bananaScore = 0;
		
		instance.SwitchMode();
		
		ToggleOpeningGUI();
		
		

		
		menuState = MenuState.eOpening;
			
		
	}
	
	
	private void Pause() {
		Manager.instance.Pause();
		TogglePauseGUI();
		HideGameGUI();
	}
	
	private void Resume() {
		Manager.instance.Resume();
		TogglePauseGUI();
		ShowGameGUI();
	}
	
	/// <summary>
	/// Keeps the best score as bestSession and clears the run's scores before the game scene is
	/// rebuilt.
	/// </summary>
	private void Retry() {
		HideGameOverscreen();
		
		

		
		Highscores.progressScore = 0.0f;
		Highscores.progressScoreI = 0;
		Highscores.bananaScore = 0;
		Highscores.bestSession = Highscores.bestScore;
		instance.ResetMode();
	}
	
	/// <summary>
	/// Only the children are deactivated, so the anchor stays active and GameObject.Find can still
	/// reach it in ShowGameOverScreen.
	/// </summary>
	private void HideGameOverscreen() {
		GameObject anchor = GameObject.Find("GameOverAnchor");
		foreach(Transform child in anchor.transform) {
			child.gameObject.SetActive(false);
		}
	}
	
	
	
	public void ShowGameOverScreen() {
	
		menuState = MenuState.eGameOver;
		
		GameObject anchor = GameObject.Find("GameOverAnchor");
		anchor.SetActiveRecursively(true);
		// Calls InitCounting on components of the anchor, such as GamOverScreen, to start the
		// score count-up.
		anchor.SendMessage("InitCounting");
		

	}
	
	
	public void ToggleOpeningGUI() {
		if(Tweening > 1)
			return;
		// Two tweens are toggled, and each calls TweeningFinished once, so the count rises by 2.
		Tweening += 2;
		UITweener tap = GameObject.Find("TapScreenTweener").GetComponent<UITweener>();
		tap.onFinished = TweeningFinished;
		tap.Toggle();
		
		UITweener buttons = GameObject.Find("MainButtons").GetComponent<UITweener>();
		buttons.onFinished = TweeningFinished;
		buttons.Toggle();
	}
	
	public void ShowGameGUI() 
	{
		GameObject anchor = GameObject.Find("GameGuiAnchor");
		anchor.SetActiveRecursively(true);
		
		GameObject anchorPause = GameObject.Find("PauseBtnAnchor");
		anchorPause.SetActiveRecursively(true);
		
		GameObject anchorDoubleJump = GameObject.Find("DoubleJumpAnchor");
		anchorDoubleJump.SetActiveRecursively(true);
	}
	
	public void HideGameGUI()
	{
		GameObject anchor = GameObject.Find("GameGuiAnchor");
		foreach(Transform child in anchor.transform) {
			child.gameObject.SetActive(false);
		}
		
		GameObject anchorPause = GameObject.Find("PauseBtnAnchor");
		foreach(Transform child in anchorPause.transform) {
			child.gameObject.SetActive(false);
		}
		
		GameObject anchorDoubleJump = GameObject.Find("DoubleJumpAnchor");
		foreach(Transform child in anchorDoubleJump.transform) {
			child.gameObject.SetActive(false);
		}
	}
	
	public void ToggleOptionsGUI() {
		if(Tweening > 1)
			return;
		Tweening++;
		if(menuState != MenuState.eOptions) {
			menuState = MenuState.eOptions;
		} else {
			// Closing the panel returns to the pause menu during a game and to the opening menu
			// otherwise.
			menuState = state == GameState.eGame ? MenuState.ePause : MenuState.eOpening;
		}
		
		GameObject anchor = GameObject.Find("Options anchor");
		anchor.SetActiveRecursively(true);
		UITweener tween = GameObject.Find("Options anchor/Options Window").GetComponent<UITweener>();
		tween.onFinished = TweeningFinished;
		tween.Toggle();
	}
	
	public void TogglePauseGUI() {
		
		if(Tweening > 1)
			return;
		
		Tweening++;
		
		if(menuState != MenuState.ePause) {
			menuState = MenuState.ePause;
		}
		
		GameObject anchor = GameObject.Find("PauseMenuAnchor");
		UITweener[] tweens = anchor.GetComponentsInChildren<UITweener>();
		
		// Only the first tween reports completion, which matches the single increment above.
		tweens[0].onFinished = TweeningFinished;
		
		foreach(UITweener tween in tweens) {
			tween.Toggle();
		}
		
		// GameObject.Find sees only active objects, so the small resume button is hidden while it
		// is active; otherwise the whole anchor is activated.
		GameObject toggle = GameObject.Find("PauseMenuAnchor/ResumeBtnSmall");
		if(toggle != null) {
			toggle.SetActive(false);
		} else {
			anchor.SetActiveRecursively(true);
		}
	}
	
	public void SetLastGUICallback(ShowLastGUI cb) {
		lastGuiCall = cb;
	}
	
	public void TogglePreviousGUI() {
		if(lastGuiCall != null) {
			lastGuiCall();
		}
	}
	
	/// <summary>
	/// The callback is cleared before decrementing, so each toggle is counted down once.
	/// </summary>
	public void TweeningFinished(UITweener tweener) {
		tweener.onFinished = null;
		Tweening--;
	}
	
	public void ToggleHighscoreGUI() 
	{
		// When the user is signed in, opening highscores shows the platform leaderboard instead
		// and leaves menuState unchanged.
		if(menuState != MenuState.eHighscores && Social.localUser.authenticated )
		{
			Social.ShowLeaderboardUI();
			return;
		}
		
		
		
		
		
		
		if(Tweening > 1)
			return;
		
		// From the opening menu, its GUI is hidden first, which adds 2; with this panel's own
		// increment, the count goes from 0 to 3.
		if(menuState == MenuState.eOpening)
			ToggleOpeningGUI();
		
		Tweening++;
		if(menuState != MenuState.eHighscores) {
			menuState = MenuState.eHighscores;
			
			
		} else {
			menuState = state == GameState.eGame ? MenuState.ePause : MenuState.eOpening;
			
			
		}
		
		GameObject anchor = GameObject.Find("Highscore Anchor");
		anchor.SetActiveRecursively(true);
		UITweener tween = GameObject.Find("Highscore Anchor/Highscore Window").GetComponent<UITweener>();
		tween.onFinished = TweeningFinished;
		tween.Toggle();
	}
	
	public void ToggleCreditsGUI() {
		if(Tweening > 1)
			return;
		Tweening++;
		if(menuState != MenuState.eInfo) {
			menuState = MenuState.eInfo;
		} else {
			menuState = state == GameState.eGame ? MenuState.ePause : MenuState.eOpening;
		}
		
		GameObject anchor = GameObject.Find("InformationAnchor");
		anchor.SetActiveRecursively(true);
		UITweener tween = GameObject.Find("InformationAnchor/Information").GetComponent<UITweener>();
		tween.onFinished = TweeningFinished;
		tween.Toggle();
	}
}
