/*
 * Shows a scrollable leaderboard of up to 30 rows with the immediate-mode GUI, plus scope toggles
 * and, on the Map scene, a back button and a key-spending start button. Data arrives in stages:
 * S_LoadRanking requests the ranking, S_QueryScoresByScope queries scores for the chosen scope,
 * S_LoadProfile stores points and requests profiles and image URLs, and ShowRanking and
 * ShowuserImg fill names and pictures. The three per-row arrays share one index, one row per rank.
 * OnGUI draws nothing until RankingOn sets guion.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class RankingManager : MonoBehaviour {
	private const int MAXRANKING = 30;
	
	public Texture2D bg_ranking;
	public Texture2D bg_title;
	public Texture2D bg_title_me;
	public Texture2D icon_key;
	public Texture2D toggle_active;
	
	public GUIStyle bt_empty;
	public GUIStyle bt_start;
	public GUIStyle bt_back;
	public GUISkin basicSkin;
	
	private float curMousePosY;
	private float startMousePosY;
	
	private Vector2 scrollPosition;
	private Vector2 prev_scrollPosition;
	
	private bool startbtOn = false;	
	
	private int language;
	private bool guion = false;
	private GameObject ui;
	
	private short scopemode;
	
	private int myPostionX = 112;
	private int myPostionY = 24;
	
	private Texture2D[] userimg = new Texture2D[MAXRANKING] ;
	private int[] userpoint= new int[MAXRANKING];
	private string[] username= new string[MAXRANKING];
	
	private int mypoint=0;
	private int mygrade=0;
	
	private bool loadfinish = true;
	
	private HSPRanking.HSPRankingPeriod period = HSPRanking.HSPRankingPeriod.ALL_TIME;
	private HSPRanking.HSPRankingScope scope;
	private int gameNo;
	
	private int key_cave=0;

	/// <summary>
	/// These callback objects are created once and reused for every request this component makes.
	/// </summary>
	private HSPRanking.HSPLoadRankingCB cb_loadranking = new CallbackManager.LoadRankingCB ();
	private HSPRanking.HSPQueryScoresByScopeCB cb_queryscore = new CallbackManager.QueryScoresByScopeCB ();

	private HSPProfile.HSPLoadProfilesCB cb_loadprofile = new CallbackManager.LoadProfilesCB ();
	private HSPProfile.HSPRequestProileImageUrlsCB cb_profileimg = new CallbackManager.RequestProileImageUrlsCB();	

	void Awake () {
		TextAsset txtgameno = Resources.Load("gameNo") as TextAsset;
		// Throws if the gameNo text resource is missing or its text is not an integer.
		gameNo = System.Convert.ToInt32(txtgameno.text);
		
		language = PlayerPrefs.GetInt("language");
		// On the Map scene the panel sits higher, the back and start buttons are shown, and the
		// tagged ui object is hidden while the panel is open.
		if(Application.loadedLevelName == "Map"){			
			startbtOn = true;
			ui = GameObject.FindWithTag("ui");
			ui.active = false;
			myPostionX = 112;
			myPostionY = 24;
		}
		else{
			myPostionX = 112;
			myPostionY = 56;
		}
	}
	void Start () {
		S_LoadRanking(0);
	}

	public void RankingOn () {
		// Reloads the saved key count each time the panel opens, so the start button reflects the
		// stored value.
		key_cave = Crypto.Load_int_key("n10");		
		if (startbtOn) ui.active = false;
		
		guion = true;
	}
	
	public void RankUp (int _point) {
		HSPRanking.ReportRankingScore (_point, 1, string.Empty, null);
	}
	
	public void S_LoadRanking (short _all) {
		loadfinish = false;	
		HSPRanking.LoadRanking (gameNo, 1, cb_loadranking);
		// The scope is read later by S_QueryScoresByScope; Start passes 0, so the first load uses
		// the global scope.
		scopemode = _all;
	}

	public void S_QueryScoresByScope (HSPRanking _ranking) {
		if(scopemode == 1) scope = HSPRanking.HSPRankingScope.NATIONALITY;
		else scope = HSPRanking.HSPRankingScope.GLOBAL;
		
		_ranking.QueryScoresByScope (scope, period, 1, MAXRANKING, cb_queryscore);
	}
	public void S_LoadProfile (HSPScore _myscore, List<HSPScore> _scores) {
		// Arrays are replaced rather than cleared, so rows from an earlier, longer result do not
		// linger. Scores past the 30th are dropped, and memberIDs keeps the same order as
		// userpoint so names and images can be placed by index.
		userpoint = new int[MAXRANKING];
		List<long> memberIDs = new List<long>(MAXRANKING);
		
		mygrade = _myscore.GetGrade();
		mypoint = (int)_myscore.GetScore();
		
		int i=0;	
		foreach (HSPScore s in _scores) {
			if(i<MAXRANKING){
				memberIDs.Add(s.GetMemberNo());
				userpoint[i] = (int)s.GetScore();
				i++;
			}else{
				break;
			}
		}
		
	    HSPProfile.LoadProfiles(memberIDs, cb_loadprofile);
		HSPProfile.RequestProfileImageUrls(memberIDs, true, cb_profileimg);
	}

	public void ShowRanking (List<HSPProfile> _profiles) {
		username = new string[MAXRANKING];
		
		int i=0;
		foreach (HSPProfile p in _profiles) {
			if(i<MAXRANKING){
				username[i]=p.GetNickname();
				i++;
			}else{
				break;
			}
		}
	}

	public void ShowuserImg (List<string> _urls) {
		userimg = new Texture2D[MAXRANKING];
		
		int i=0;
		foreach (string url in _urls) {
			if(i<MAXRANKING){
                StartCoroutine(ImageLoading(i,url));
				i++;
			}else{
                loadfinish = true;
				break;
			}
		}
        // Clears the loading state as soon as the downloads are started; each picture appears in
        // its row once its own download completes.
        loadfinish = true;
	}
	
	/// <summary>
	/// The row index is passed to each coroutine, so downloads that finish out of order still fill
	/// the right row.
	/// </summary>
	IEnumerator ImageLoading(int _imagecount, string _url){
        WWW www = new WWW(_url);
        // 다운로드가 완료될때까지 기다린다.
        yield return www;
		userimg[_imagecount] = www.texture;
	}
	
	
	void OnGUI () {
		if (!guion) return;
		
		GUI.depth = -8;
		GUI.skin = basicSkin;
		// Lays out against a 960x640 design; on a 1920x1280 screen every rect is drawn twice as
		// large.
		GUI.matrix = Matrix4x4.TRS (Vector3.zero, Quaternion.identity, new Vector3 (Screen.width / 960f, Screen.height / 640f, 1f));
		
		GUI.DrawTexture(Crypto.Rect2(myPostionX,myPostionY, 256, 256),bg_ranking);
		
		// Drag scrolling: screen Y grows upward, so dragging up raises scrollPosition. With
		// Screen.height 1280, a 100-pixel drag moves 100 * 640/1280 = 50 design units.
		if(Input.anyKeyDown){
			if(Crypto.Rect2(myPostionX, myPostionY+40, 256, 142).Contains(Event.current.mousePosition))
			{
				startMousePosY = Input.mousePosition.y;
				prev_scrollPosition = scrollPosition;
			}
		}else if(Input.anyKey){
			if(Crypto.Rect2(myPostionX, myPostionY+40, 256, 142).Contains(Event.current.mousePosition))
			{
				curMousePosY = Input.mousePosition.y;
				scrollPosition = prev_scrollPosition + Vector2.up * (curMousePosY - startMousePosY) * (640f/Screen.height);
			}
		}

        // Leaves the panel by restoring the ui object; returning early skips drawing the rest this
        // frame.
        if (startbtOn && GUI.Button(Crypto.Rect2(416, 0, 64, 64), string.Empty, bt_back)) {
            ui.active = true;
            guion = false;
            GUI.enabled = false;
            return;
        }
		if(loadfinish){
			///-------------------------------- Ranking----------------------------------
			scrollPosition = GUI.BeginScrollView (Crypto.Rect2(myPostionX, myPostionY+40, 256+16, 142), scrollPosition, Crypto.Rect2(0, 0, 256, 36*MAXRANKING));
			
			for(int i=0; i<MAXRANKING; i++){
				// mygrade is 1-based, so rank 3 highlights row index 2; a grade of 0 or above 30
				// highlights nothing.
				if(i+1==mygrade){
					GUI.DrawTexture(Crypto.Rect2(12, i*36, 232, 36), bg_title_me);
				}else{
					GUI.DrawTexture(Crypto.Rect2(12, i*36, 232, 36), bg_title);
				}
				
				if(userimg[i] != null){
					GUI.DrawTexture(Crypto.Rect2(40, i*36+2, 32, 32), userimg[i]);
				}
				// A zero score is treated as an empty row and gets no label.
				if(userpoint[i] != 0){
					GUI.Label(Crypto.Rect2(180, i*36+8, 64, 16), string.Empty + userpoint[i], "txt12_w");
				}
				if(username[i] != null){
					GUI.Label(Crypto.Rect2(78, i*36+8, 64, 16), username[i], "txt12_w");
				}
				
				GUI.Label(Crypto.Rect2(8, i*36+8, 32, 16), string.Empty + (i+1), "txt12_r");
			}
		
			GUI.EndScrollView ();
		
			///-------------------------------------Ranking END--------
		
			GUI.Label(Crypto.Rect2(myPostionX+20, myPostionY+194, 64, 16), "(" + Language.intxt[language,191] +" "+ mygrade + ")", "txt12_r");
			GUI.Label(Crypto.Rect2(myPostionX+154, myPostionY+194, 80, 16), Language.intxt[language,192]+" "+mypoint, "txt12_w");
		}else{
			GUI.Label(Crypto.Rect2(myPostionX, myPostionY, 256, 210), Language.intxt[language,303], "txt12_w");
			
			// Disables the scope buttons while a load is pending so another request cannot start;
			// GUI.enabled is restored before the start button.
			GUI.enabled = false;
		}
		
		// Marks whichever scope is active: 1 for the nationality tab, anything else for global.
		if(scopemode == 1) GUI.DrawTexture(Crypto.Rect2(myPostionX+6,myPostionY+4, 128, 32),toggle_active);
		else GUI.DrawTexture(Crypto.Rect2(myPostionX+120,myPostionY+4, 128, 32),toggle_active);
		
		if(GUI.Button(Crypto.Rect2(myPostionX+6,myPostionY+4, 128, 32),Language.intxt[language,193], bt_empty)) {
			scopemode = 1;
			S_LoadRanking(scopemode);
		}
		if(GUI.Button(Crypto.Rect2(myPostionX+120,myPostionY+4, 128, 32),Language.intxt[language,194], bt_empty)) {
			scopemode = 0;
			S_LoadRanking(scopemode);
		}
		
		GUI.enabled = true;
		
		if(startbtOn){
			if(key_cave > 0){
				// Counts the play, starts the battle, then spends one key and saves it before
				// switching scenes, so the saved count is updated before the scene changes.
				if(GUI.Button(Crypto.Rect2(myPostionX, myPostionY+224, 256, 64),Language.intxt[language,88], bt_start)) {
					int caveplay=0;
					caveplay = Crypto.Load_int_key("caveplay");
					caveplay++;
					Crypto.Save_int_key("caveplay", caveplay);
					
					ui.GetComponent<UI_map>().BattleStart();
					key_cave--;
		
					Crypto.Save_int_key("n10",key_cave);
					Application.LoadLevel("Loading2");
				}
				GUI.DrawTexture(Crypto.Rect2(myPostionX+30, myPostionY + 234, 24, 24), icon_key);
			}else{
				// With no keys left, a plain box replaces the start button.
				GUI.Box(Crypto.Rect2(myPostionX, myPostionY+224, 256, 32),Language.intxt[language,189]);
			}
		}
	}
}
