/*
 * Runs the main menu: five buttons that slide in from the left, a stats screen, a settings screen,
 * and a Save.txt file holding seven values. Start loads the file, adds the last round's score and
 * streak from GameController to the records, and writes the file back. Pressing Play, Stats or the
 * fourth button sets that button's action slot to 1 and starts the slide-out. When the slide-out
 * ends, removeBttns raises the slot to 2, and Update carries the action out.
 */
using UnityEngine;
using System.IO;


public class MainMenu : MonoBehaviour {

	public Texture2D backMenu;
	public Texture2D backStat;
	public Texture2D inSet;
	public Texture2D bbtn_play;
	public Texture2D bttn_stat;
	public Texture2D bttn_sound;
	public Texture2D bttn_help;
	public Texture2D bttn_empty;
	public Texture2D bttn_back;
	public Font fontText;
	public AudioClip soundBttn;
	
	/// <summary>
	/// soundEnable (0 or 1) is the value the file stores, and Update derives soundOff from it each
	/// frame.
	/// </summary>
	public static bool soundOff;
	public static float gravity;
	public static float sensitivity;
	public static float speed;
	public static int soundEnable;
	
	private bool inStat;
	private bool inSettings;
	private int x;
	private int y;
	private int maxScore;
	private int totalScore;
	private int maxInSeq;
	private string savePath;	

	/// <summary>
	/// Seconds of play and menu time; the ad script resets it at 450.
	/// </summary>
	public static float timeAd;
	
	/// <summary>
	/// Offset of each button as a fraction of screen width; -0.5 - 0.1n places button n, which is
	/// 0.5 wide, fully off the left edge.
	/// </summary>
	private float[] x0;
	/// <summary>
	/// Per button: 0 idle, 1 pressed and waiting for the slide-out, 2 ready to run.
	/// </summary>
	private int[] action;
	
	private bool removeBttnsFlag = false;
	private bool finishRemove = false;
	private bool finishAppear = false;
	
	private GUIStyle StyleMenu;
	private GUIStyle StyleStatMenu;
	private GUIStyle StylePlay;
	private GUIStyle StyleStat;
	private GUIStyle StyleSound;
	private GUIStyle StyleHelp;
	private GUIStyle StyleEmpty;
	private GUIStyle StyleBack;
	private GUIStyle StyleText;
	private GUIStyle StyleInSet;
	
	void Start(){		
		inStat = false;
		inSettings = false;
		
		removeBttnsFlag = false;
		finishRemove = false;
		finishAppear = false;
		
		x0 = new float[5];
		for(int n = 0; n < 5; n++){
			x0[n] = -0.5f - 0.1f*n;
		}
		
		action = new int[5];
		for(int n = 0; n < 5; n++){
			action[n] = 0;
		}
		
		StyleMenu = new GUIStyle();
		StyleMenu.normal.background = backMenu;
		StyleStatMenu = new GUIStyle();
		StyleStatMenu.normal.background = backStat;		
		StylePlay = new GUIStyle();
		StylePlay.normal.background = bbtn_play;
		StyleStat = new GUIStyle();
		StyleStat.normal.background = bttn_stat;
		StyleSound = new GUIStyle();
		StyleSound.normal.background = bttn_sound;
		StyleHelp = new GUIStyle();
		StyleHelp.normal.background = bttn_help;
		StyleEmpty = new GUIStyle();
		StyleEmpty.normal.background = bttn_empty;	
		StyleBack = new GUIStyle();
		StyleBack.normal.background = bttn_back;
		StyleText = new GUIStyle();
		StyleText.font = fontText;
		StyleText.fontSize = Screen.height/15;		
		StyleInSet = new GUIStyle();
		StyleInSet.normal.background = inSet;		
		
		string s;
		// On iPhone the save goes into Documents: the last five characters of the data path and
		// then its final path segment are cut off first.
		if(Application.platform == RuntimePlatform.IPhonePlayer){
			s = Application.dataPath.Substring(0, Application.dataPath.Length-5);
			s = s.Substring(0, s.LastIndexOf('/'));
			savePath = s +  "/Documents/Save.txt";
		}
		
		
		else if(Application.platform == RuntimePlatform.Android){
			savePath = Application.persistentDataPath + "/Save.txt";		
		}
		
		else savePath = Application.dataPath + "/Save.txt";
		
		string []data;
		
		// Any failure, such as a missing file, fewer than seven lines or a number that won't
		// parse, goes to the catch, which overwrites every value read so far with the defaults.
		try{
			data = File.ReadAllLines(savePath);
			maxScore = System.Convert.ToInt32(data[0]);
			totalScore = System.Convert.ToInt32(data[1]);
			maxInSeq = System.Convert.ToInt32( data[2]);
			gravity = (float)System.Convert.ToDouble(data[3]);
			speed = (float)System.Convert.ToDouble(data[4]);
			sensitivity = (float)System.Convert.ToDouble(data[5]);	
			soundEnable = System.Convert.ToInt32(data[6]);
		}
		
		catch{
			maxScore = 0;
			totalScore = 0;
			maxInSeq = 0;
			gravity = 20;
			sensitivity = 0.45f;
			speed = 1.4f;
			soundEnable = 1;
		}
		
		int lastScore, lastMaxInSeq;
		
		try{
			lastScore = GameController.score;
			lastMaxInSeq = GameController.maxInSeq;
		}
		catch{
			lastScore = 0;
			lastMaxInSeq = 0;		
		}
		// The GameController statics start at 0, so on first launch this adds nothing. Otherwise
		// the best score and streak are kept, and the round's score joins the total before saving.
		if(maxScore < lastScore){
			maxScore = lastScore;	
		}
		if(maxInSeq <  lastMaxInSeq) {
			maxInSeq = lastMaxInSeq;
		}
		totalScore += lastScore;
		
		saveDataToFile();
		
		x = Screen.width;
		y = Screen.height;
		
		if(soundEnable == 0){
			audio.volume = 0;
		}
		
		else if(soundEnable == 1){		
			audio.volume = 0.3f;
		}
		
		// Reports a completed mission when the last round scored at least 12.
		if(lastScore >= 12)GiftizBinding.missionComplete();
	}
	
	
	void Update(){
		timeAd += Time.deltaTime;
		if(soundEnable == 1){	
			soundOff = false;
		}
		
		if(soundEnable == 0){
			soundOff = true;
		}
		if(removeBttnsFlag){
			removeBttns();
		}
		if(!finishAppear){
			appearBttns();
		}

			// Actions run only once their slot reaches 2, after the slide-out. Play loads the
			// basketball scene, and the fourth button opens settings.
			if(action[0] == 2){
				Application.LoadLevel("basketball");
				action[0] = 0;
			}
			if(action[1] == 2){
				inStat = true;
				action[1] = 0;
			}
			
			if(action[3] == 2){
				inSettings = true;
				action[3] = 0;
			}			
			if(action[4] == 2){
				Application.Quit();
			}
	}
	
	void OnGUI(){
		if(!inStat && !inSettings){
			GUI.Box(new Rect(0,0,Screen.width,Screen.height),string.Empty,StyleMenu);
			// Play and Stats react only after the slide-in has finished.
			if(GUI.Button(new Rect(Screen.width * x0[0], Screen.height * 0.2f, Screen.width * 0.5f, Screen.height * 0.0885f), string.Empty, StylePlay) && finishAppear){
				action[0] = 1;
				removeBttnsFlag = true;				
				sound.playSound = true;
			}
		
			if(GUI.Button(new Rect(Screen.width * x0[1], Screen.height * 0.3f, Screen.width * 0.5f, Screen.height * 0.0885f), string.Empty, StyleStat) && finishAppear){
				action[1] = 1;
				removeBttnsFlag = true;
				sound.playSound = true;	
			}
			
			// Toggling sound resets every offset and finishAppear, so the buttons slide in again,
			// and the setting is saved at once.
			if(GUI.Button(new Rect(Screen.width * x0[2], Screen.height * 0.4f, Screen.width * 0.5f, Screen.height * 0.0885f), string.Empty, StyleSound)){
				for(int n = 0; n < 5; n++){
					x0[n] = -0.5f - 0.1f*n;
				}
				finishAppear = false;							
				if(!soundOff){
					soundEnable = 0;
					soundOff = true;
					audio.volume = 0;
				}
				else{
					soundEnable = 1;
					soundOff = false;
					audio.volume = 0.3f;				
				}			
				saveDataToFile();
			}	
			
			if(GUI.Button(new Rect(Screen.width * x0[3], Screen.height * 0.5f, Screen.width * 0.5f, Screen.height * 0.0885f), string.Empty, StyleHelp)){
				action[3] = 1;
				removeBttnsFlag = true;				
				sound.playSound = true;
			}
			
			// The fifth button opens the more-apps page without leaving the menu.
			if(GUI.Button(new Rect(Screen.width * x0[4], Screen.height * 0.6f, Screen.width * 0.5f, Screen.height * 0.0885f), string.Empty, StyleEmpty)){
				ChartBoostAndroid.showMoreApps();
				sound.playSound = true;
			}			
		}
		
		else if(inStat && !inSettings){
			int width = Screen.width;
			int height = Screen.height;
			GUI.Box(new Rect(0,0,width,height),string.Empty,StyleStatMenu);
			
			if(GUI.Button(new Rect(0 * width, 0.15f*height, 0.1215f*width, 0.1992f*height), string.Empty, StyleBack) == true){
				inStat = false;
				// Clearing finishAppear makes Update slide the buttons back in from where
				// removeBttns left them.
				finishAppear = false;
				sound.playSound = true;
			}
			GUI.BeginGroup(new Rect(0.15f*width, 0.3f*height, 1*width, 0.6f*height));
			GUI.Label(new Rect(0.05f*width,0.05f*height,0.6f*width,0.1f*height),"Max Score",StyleText);
			GUI.Label(new Rect(0.05f*width,0.2f*height,0.6f*width,0.1f*height),"Total Score",StyleText);
			GUI.Label(new Rect(0.05f*width,0.35f*height,0.6f*width,0.1f*height),"Max in row",StyleText);
			GUI.Label(new Rect(0.6f*width,0.05f*height,1.5f*width,0.1f*height),maxScore.ToString(),StyleText);
			GUI.Label(new Rect(0.6f*width,0.2f*height,1.5f*width,0.1f*height),totalScore.ToString(),StyleText);
			GUI.Label(new Rect(0.6f*width,0.35f*height,1.5f*width,0.1f*height),maxInSeq.ToString(),StyleText);
			GUI.EndGroup();
		}
		
		else if(!inStat && inSettings){
			int width = Screen.width;
			int height = Screen.height;
			GUI.Box(new Rect(0,0,width,height),string.Empty,StyleStatMenu);
			GUI.Box(new Rect(width*0.12f,height*0.1865f,0.31689453125f*width,0.091796875f*height),string.Empty,StyleInSet);
			if(GUI.Button(new Rect(0 * width, 0.15f*height, 0.1215f*width, 0.1992f*height), string.Empty, StyleBack) == true){
				inSettings = false;
				finishAppear = false;
				sound.playSound = true;				
				// Settings are saved when the player leaves this screen.
				saveDataToFile();
			}
			GUI.BeginGroup(new Rect(0.15f*width, 0.3f*height, 1*width, 0.6f*height));
			// Gravity ranges from 10 to 30, speed from 1 to 2 and sensitivity from 0.3 to 1.
			gravity = GUI.HorizontalSlider(new Rect(0.45f*width, 0.07f*height, 0.3f*width, 0.1f*height), gravity,10,30);
			speed = GUI.HorizontalSlider(new Rect(0.45f*width, 0.22f*height, 0.3f*width, 0.1f*height), speed, 1,2);
			sensitivity = GUI.HorizontalSlider(new Rect(0.45f*width, 0.37f*height, 0.3f*width, 0.1f*height), sensitivity, 0.30f,1);		
			GUI.Label(new Rect(0.01f*width,0.05f*height,0.6f*width,0.1f*height),"  Gravity   = "+string.Format("{0:0.0}",gravity),StyleText);
			GUI.Label(new Rect(0.01f*width,0.2f*height,0.6f*width,0.1f*height),"   Speed    = "+string.Format("{0:0.00}",speed),StyleText);
			GUI.Label(new Rect(0.01f*width,0.35f*height,0.6f*width,0.1f*height),"Sensitivity = "+string.Format("{0:0.00}",sensitivity),StyleText);	
			GUI.EndGroup();
		}
	}
	
	/// <summary>
	/// Moves each button left by 0.02 of the screen width per frame until it is back at its start
	/// offset. Button n moves only after button n-1 has passed -0.1, so the buttons leave one after
	/// another. When no button is above its target, each pending slot goes from 1 to 2.
	/// </summary>
	void removeBttns(){
		bool flag = true;
		for(int n = 0; n < 5; n++){
			if(x0[n] > -0.5f - n*0.1f) {
				flag = false; 
				if(n == 0){
					x0[n] -= 0.02f;
				}
				else if(x0[n-1] < -0.1f){
					x0[n]-=0.02f;
				}
			}
		}
		finishRemove = flag;
		if(flag){
			removeBttnsFlag = false;
			if(action[0] == 1){
				action[0] = 2;
			}
			if(action[1] == 1){
				action[1] = 2;
			}
			if(action[3] == 1){
				action[3] = 2;
			}
			if(action[4] == 1){
				action[4] = 2;
			}
		}		
	}
	
	/// <summary>
	/// Moves every button with a negative offset right by 0.02 per frame, all at the same time, so
	/// the last button needs about 45 frames from -0.9. The first button is set to 0.02 once it
	/// reaches 0, and the slide-in ends when no offset is negative.
	/// </summary>
	void appearBttns(){
		bool flag = true;
		for(int n = 0; n < 5; n++){
			if(x0[n] < 0){ 
				flag = false; 
				x0[n]+=0.02f;
			}
		}
		if(x0[0] >= 0){
			x0[0] = 0.02f;
		}
		if(flag == true){
			finishAppear = true;
		}	
	}
	
	/// <summary>
	/// Writes the seven values in the order Start reads them, replacing the file.
	/// </summary>
	void saveDataToFile(){
			StreamWriter sw = new StreamWriter(savePath);          
			sw.WriteLine(maxScore.ToString());
			sw.WriteLine(totalScore.ToString());
			sw.WriteLine(maxInSeq.ToString());
			sw.WriteLine(gravity.ToString());
			sw.WriteLine(speed.ToString());
			sw.WriteLine(sensitivity.ToString());
			sw.WriteLine(soundEnable.ToString());			
			sw.Flush();
			sw.Close();	
	}	
	
	
}
