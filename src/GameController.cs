/*
 * Runs one timed round. The timer counts down from durationGame while the game is not paused and
 * ball2.firstPlay is false, and the round ends when the timer truncates to zero. Each OnNet event
 * from the ball adds points and plays a sound. OnGUI draws a points popup, a pause button and an
 * end screen, and every pass copies the menu settings into ball2 and Physics.gravity.
 */
using UnityEngine;

public class GameController : MonoBehaviour {
	
	public ball2 ball;
	public Texture2D win;
	public Font collegeFont;	
	
	public static int score = 0;
	public static int inSeq = 0;
	public static int maxInSeq = 0;
	public static double timer;
	public static bool pause = false;
	public static bool endGame = false;
	
	public Texture2D red;
	public Texture2D orange;
	public Texture2D green;
	public Texture2D blue;
	public Texture2D pause2D;
	public Texture2D score2D;
	public Texture2D time2D;
	public AudioClip clipStart;
	public AudioClip clipEnd;
	public AudioClip clipWow;
	public AudioClip scoreClip;
	public AudioClip goalClip;
	
	private Vector3 sSpeed;
	private bool sUseGrav;
	
	private bool drawPoints = false;
	private float timeScore = 0;
	private int x;
	private int y;
	
	public GUIStyle styleRed;
	public GUIStyle styleBlue;
	public GUIStyle styleOrange;
	public GUIStyle styleGreen;
	public GUIStyle stylePause;
	public GUIStyle styleScore;
	public GUIStyle styleTime;
	public GUIStyle styleOk;
	
	private string s1;
	private string s2;
	private string s3;
	
	public static bool cleanShot;
	public static float volume;
		
	public Rect windowRect = new Rect(100,100,200,200);
	
	public static float durationGame = 120;

	/// <summary>
	/// Statics keep their values across scene loads, so every round start resets them here.
	/// </summary>
	void Start(){
		if(MainMenu.soundOff) volume = 0;
		else volume = 1;		
		cleanShot = true;	
		timeScore = 0;
		if(MainMenu.soundOff) audio.volume = 0;
		else audio.volume = 0.3f;			
		maxInSeq = inSeq = 0;
		score = 0;
		ball.OnNet += handle_onNet;
		timer = durationGame;
		pause = false;
		endGame = false;
		drawPoints = false;
		x = Screen.width;
		y = Screen.height;
		
		styleRed = new GUIStyle();
		styleRed.normal.background = red;
		// Sizes follow screen height: at 800 pixels high, the font is 40 and the text offset 20.
		styleRed.fontSize = (int)(0.05f*y);
		styleRed.contentOffset = new Vector2(0.025f*y,0.025f*y);
		styleRed.normal.textColor = new Color (184/255f,136/255f,11/255f);
		
		styleBlue = new GUIStyle();
		styleBlue.normal.background = blue;
		styleBlue.fontSize = (int)(0.05f*y);
		styleBlue.contentOffset = new Vector2(0.025f*y,0.025f*y);
		styleBlue.normal.textColor = new Color (184/255f,136/255f,11/255f);
		
		styleOrange = new GUIStyle();
		styleOrange.normal.background = orange;
		styleOrange.fontSize = (int)(0.05f*y);
		styleOrange.contentOffset = new Vector2(0.025f*y,0.025f*y);
		styleOrange.normal.textColor = new Color (184/255f,136/255f,11/255f);
		
		styleGreen = new GUIStyle();
		styleGreen.normal.background = green;
		styleGreen.fontSize = (int)(0.05f*y);
		styleGreen.contentOffset = new Vector2(0.025f*y,0.025f*y);
		styleGreen.normal.textColor = new Color (184/255f,136/255f,11/255f);
		
		stylePause = new GUIStyle();
		stylePause.normal.background = pause2D;
		
		styleOk = new GUIStyle();
		styleOk.normal.background = win;
		
	
	}
	
	void Update(){
		timeScore += Time.deltaTime;
		MainMenu.timeAd += Time.deltaTime;
		if(!pause && !ball2.firstPlay)timer -= Time.deltaTime;	
		// The int cast truncates toward zero, so the round ends as soon as timer drops below 1,
		// and endGame lets this block run only once. Resetting timeScore makes the end-screen
		// delays count from this point.
		if((int)timer == 0 && !endGame){
			timeScore = 0;
			pause = true;		
			endGame = true;		
			audio.Stop();
			audio.volume = volume;		
			audio.clip = clipEnd;
			audio.Play();			
		}
		if(!ball2.fire)drawPoints = false;
	}
	
	void handle_onNet() {
		timeScore=0;
		// A clean shot triples the score: with inSeq 2 the round gains 18 points instead of 6,
		// which matches the +3, x2 and x3 boxes in the popup.
		if(!cleanShot)
			score += (3*inSeq);
		else
			score += (9*inSeq);
		drawPoints = true;
		print ("Score");
		if(cleanShot){
				print ("Clean Shot");
				audio.Stop();
				audio.volume = volume;
				audio.clip = scoreClip;
				audio.Play();				
		}
		else if(!audio.isPlaying){
				audio.volume = volume/2f;
				audio.clip = goalClip;
				audio.Play();
		}	
	}		
	
	void OnGUI(){


		
		// The popup stays for one second after each goal, because handle_onNet resets timeScore.
		// The banner height, 600/800*125/384, is about 0.244 of the screen.
		if(drawPoints && timeScore < 1){
		if (GUI.Button(new Rect(Screen.width * 0, Screen.height * 0.70f, Screen.width * 0.5f, Screen.height * (600f/800*125/384)), string.Empty, styleOk) == true){
		}		
			GUI.BeginGroup(new Rect(x*0.3f,y*0.6f,x*0.3f,y*0.6f));
			GUI.Box(new Rect(0,0,0.1f*y,0.1f*y),"+3",styleOrange);
			GUI.Box(new Rect(0.11f*y,0,0.1f*y,0.1f*y),"x"+inSeq,styleBlue);
			if(cleanShot)GUI.Box(new Rect(0.22f*y,0*y,0.1f*y,0.1f*y),"x3",styleGreen);
			GUI.EndGroup();
		}
		// Clicks count only while the game is not paused. Gravity and velocity are stored in
		// sUseGrav and sSpeed before the ball is stopped and the menu loads.
		if(!endGame && GUI.Button(new Rect (Screen.width/50, Screen.width/50, Screen.width/15, Screen.width/15),string.Empty,stylePause) && !pause){
			pause = true;
			sUseGrav = ball.rigidbody.useGravity;
			ball.rigidbody.useGravity = false;
			sSpeed = ball.rigidbody.velocity;
			ball.rigidbody.velocity = Vector3.zero;
			Application.LoadLevel("MainMenu");
		}
		if(endGame){
			
			// Plays the wow clip once, in the half second after 2 seconds of end screen, if
			// nothing else is playing.
			if(timeScore>2 && timeScore < 2.5f && !audio.isPlaying){
				audio.Stop();
				audio.volume = volume;		
				audio.clip = clipWow;
				audio.Play();					
			}
			// Returns to the menu on a click, or by itself after 4 seconds.
			if(GUI.Button(new Rect(Screen.width * 0, Screen.height * 0.70f, Screen.width * 0.5f, Screen.height * (600f/800*125/384)), string.Empty, styleOk) || timeScore > 4){ 
				pause = false;
				Application.LoadLevel("MainMenu");
			
			}
		}
		
		// Any exception here is swallowed, and drawing goes on.
		try{
			ball2.initVelocity = MainMenu.speed;
			Physics.gravity = new Vector3(0,-MainMenu.gravity,0);
			ball2.part = MainMenu.sensitivity;
		}
			catch{}
	}
	
}
