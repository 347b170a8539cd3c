/*
 * Lets the player press on the ball, drag it across a plane facing the camera, and throw it on
 * release or when the finger moves too far. It also tracks scoring through two trigger planes,
 * plays collision sounds, draws the score and timer HUD, and resets ball and camera. Update
 * handles input and steps the camera, OnGUI performs the reset, and collision and trigger
 * callbacks set the flags that both read. Start must run first, because it records the radii and
 * the start positions of ball and camera that the reset uses.
 */
using UnityEngine;

public class ball2 : MonoBehaviour {

	Transform _transform;
	Rigidbody _rigidbody;
	SphereCollider _collider;
	private Vector3 worldOffset;
	private Plane interactionPlane;
	private Camera camera;

	public AudioClip clipStart;
	public AudioClip clipCollision;
	public AudioClip clipClick;

	private Vector3 _initPos, _initCam;
	private Vector3 _prevPos;
	private bool isHoldBall = false, lostBall = false;
	public static bool fire = false;
	private bool scoreBegin = false;
	private bool scoreEnd = false;
	private Vector3 vCam;
	private float _radius, _bigRadius;
	private Vector2 posFinger;

	public GUIStyle style;
	public GUIStyle stylePause;
	public GUIStyle styleScore;
	public GUIStyle styleTime;

	public Font fontText; //шрифт для текста

	public Texture2D bttn1;
	public Texture2D pause2D;
	public Texture2D score2D;
	public Texture2D time2D;
	public Texture2D sq;

	public GUIStyle styleSq;

	//параметры начальной и конечной точек при приближении камеры
	private int ic = 20;
	private int icMax = 20;

	private float k = 1f;//доп ускорение мяча
	public static float initVelocity;
	public static float part = 0f;//влияния направления движения пальца(ольше - хуже)

	public static bool firstPlay;
	private float timeRestart = 0;
	private bool isNeedRestart = false;

	void Start() {
		isNeedRestart = false;
		timeRestart = 0;
		firstPlay = true;

		initVelocity = 1f;

		_transform = GetComponent<Transform>();
		_rigidbody = GetComponent<Rigidbody>();
		_collider = GetComponent<SphereCollider>();
		Input.multiTouchEnabled = false; //запрещает мультитач

		fire = false;

		_radius = GetComponent<SphereCollider>().radius;
		// The collider is tripled while the ball waits, so it is easier to hit with a click. It
		// shrinks back to _radius on release and grows again on reset.
		_bigRadius = 3 * _radius;
		_collider.radius = _bigRadius;
		_initPos = _transform.position;

		camera = Camera.main;
		_initCam = new Vector3 (Camera.main.transform.position[0], Camera.main.transform.position[1], Camera.main.transform.position[2]);

		//графика
		style = new GUIStyle();
		style.normal.background = bttn1;
		k = 1f;

		styleScore = new GUIStyle();
		styleScore.normal.background = score2D;
		styleScore.font = fontText;
		styleScore.fontSize = Screen.height / 20;
		styleScore.normal.textColor = Color.white;
		styleScore.contentOffset = new Vector2 (Screen.width / 12.5f, Screen.height / 70);

		styleTime = new GUIStyle();
		styleTime.normal.background = time2D;
		styleTime.font = fontText;
		styleTime.fontSize = Screen.height / 20;
		styleTime.normal.textColor = Color.white;
		styleTime.contentOffset = new Vector2 (Screen.width / 12.5f, Screen.height / 70);

		styleSq = new GUIStyle();
		styleSq.normal.background = sq;
		
	}
	
	/////////////////////////////// UPDATE ////////////////////////////////
	void Update() {
		if(isNeedRestart) {
			timeRestart += Time.deltaTime;
		}
		if(Input.GetMouseButtonDown(0) && !fire && !GameController.pause) {
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			RaycastHit rayCastHit = new RaycastHit();
			if(collider.Raycast (ray, out rayCastHit, 100f)) {
				Vector3 clickPos = rayCastHit.point;
				Vector3 objectPosition = rayCastHit.transform.position;
				// Keeps the grabbed point under the finger instead of snapping the ball's centre
				// to it.
				worldOffset = objectPosition - clickPos;
				// The plane passes through the click point and faces along the camera's forward
				// axis, so dragging keeps the ball at a constant depth.
				interactionPlane = new Plane(camera.transform.forward, clickPos);
				isHoldBall = true;

				posFinger = Input.mousePosition;

				if(firstPlay) {
					audio.Stop();
					audio.volume = GameController.volume;
					audio.clip = clipStart;
					audio.Play();
					firstPlay = false;
				}
			}
		}
		
		if(Input.GetMouseButton(0) && isHoldBall) {
			float distance;
			Vector3 deltaPos = new Vector3( Input.mousePosition.x, Input.mousePosition.y, 0);
			Ray ray = camera.ScreenPointToRay(deltaPos);
			interactionPlane.Raycast(ray, out distance);
			Vector3 worldPosition = ray.origin + ray.direction * distance;
			// Stores last frame's position so the throw can use the final frame's displacement.
			_prevPos = _transform.position;			
			_transform.position = worldPosition + worldOffset;
			
			// The allowed area is a square Screen.width/3 across, centred on the first touch. On a
			// 900 px wide screen that is 150 px to each side. OnGUI draws the same square with y
			// flipped.
			if( Input.mousePosition.x< posFinger.x - Screen.width/6 ||
			   Input.mousePosition.x > posFinger.x + Screen.width/6 ||
			   Input.mousePosition.y < posFinger.y - Screen.width/6 ||
			   Input.mousePosition.y > posFinger.y + Screen.width/6 ) {
				lostBall = true;
			}
		}
		
		if (Input.GetMouseButtonUp(0) && isHoldBall || lostBall) {
			_collider.radius = _radius;
			lostBall = false;
			_rigidbody.useGravity = true;
			
			// part blends the rigidbody velocity with the finger speed. For example, with part 1,
			// a move of 0.2 units in 0.02 s gives 10, and with initVelocity and k at 1 that
			// becomes 10/1.1, about 9.1.
			_rigidbody.velocity = initVelocity * (_rigidbody.velocity * (1 - part) + part * (_transform.position - _prevPos) / Time.deltaTime) * k / 1.1f;
			
			float v = Mathf.Sqrt(_rigidbody.velocity[0] * _rigidbody.velocity[0] + _rigidbody.velocity[1] * _rigidbody.velocity[1] + _rigidbody.velocity[2] * _rigidbody.velocity[2]);
			//ограничение скорости
			if(v > 15) {
				_rigidbody.velocity *= 15/v;
			}

			isHoldBall = false;
			// fire blocks new grabs until the next reset.
			fire = true;
			Debug.Log (_rigidbody.velocity);
		}
		// The reset sets ic to 0. Each frame then moves the camera by vCam/20 until ic reaches 20,
		// so the full offset is covered in 20 frames.
		if(ic != icMax) {
			moveCamera();
		}
	}
	//////////////////////////////////////////////////////////////////////
	
	void OnGUI() {
		if(isHoldBall) {
			GUI.Box (new Rect(posFinger.x - Screen.width/6, Screen.height - posFinger.y - Screen.width/6,Screen.width/3,Screen.width/3 ), string.Empty, styleSq);
		}
		GUI.BeginGroup(new Rect(Screen.width/2 + 10, 20, Screen.width/2, Screen.height*3/4));
		
		// The reset runs when the button is pressed or 0.5 s after the ball hits the floor, and
		// never while paused.
		if(GUI.Button(new Rect(Screen.width*0.4f,Screen.height/50f,Screen.width/12f,Screen.width/12f), string.Empty, style) || timeRestart > 0.5f) {
			if(!GameController.pause) {
				////меняем начальное положение
				Vector3 v = new Vector3(Random.value * 1.0f, Random.value * 1.0f, 0f);
				_transform.position = _initPos + v;
				v[2] += -v[0];
				Vector3 vv = _initCam + v;
				
				// The offset is measured from the camera's current position, so a new reset still
				// ends at the new target.
				vCam = vv - camera.transform.position; 
				ic = 0;
				_rigidbody.velocity = Vector3.zero;
				_rigidbody.useGravity = false;
				
				isHoldBall = false;
				fire = false;
				_collider.radius = _bigRadius;
				
				// The streak survives only if the last throw passed both score planes.
				if(scoreBegin && scoreEnd) {
					
				} else {
					GameController.inSeq = 0;
				}
				scoreBegin = false;
				scoreEnd = false;
				GameController.cleanShot = true;
				
				isNeedRestart = false;
				timeRestart = 0;
				
				audio.Stop();
				audio.volume = GameController.volume / 5;
				audio.clip = clipClick;
				audio.Play();
			}
		}
		
		
		GUI.Box (new Rect(0, Screen.height/50, Screen.width*0.1884f, Screen.height*0.0794f), GameController.score.ToString(), styleScore); //отображение очков игрока
		GUI.Box (new Rect(Screen.width*0.2f, Screen.height/50, Screen.width*0.1884f, Screen.height*0.0794f), ((int)GameController.timer).ToString(), styleTime);
		
		GUI.EndGroup();
	}
	
	
	private void moveCamera() {
		ic++;
		camera.transform.position += vCam/icMax;
	}
	
	
	
	
	
	/// <summary>
	/// OnNet is raised each time a throw completes a score.
	/// </summary>
	public delegate void Net();
	public Net OnNet;

	public void OnCollisionEnter(Collision collision) {
		
		// Touching any of these objects means the shot was not clean.
		if(collision.gameObject.transform.name.Equals("ring") ||
		   collision.gameObject.transform.name.Equals("glass") ||
		   collision.gameObject.transform.name.Equals("bascket_rimg") ||
		   collision.gameObject.transform.name.Equals("bascket_hall")) {
			GameController.cleanShot = false;
			Debug.Log(collision.gameObject.transform.name);
		}
		
		audio.Stop();
		audio.volume = GameController.volume;
		audio.clip = clipCollision;
		if(!collision.gameObject.transform.name.Equals("plane") && 
		   !collision.gameObject.transform.name.Equals("WebCollider") && !audio.isPlaying) {
			audio.Play();
		}
		
		if(collision.gameObject.transform.name.Equals("floor")) {
			// Update counts time from here, and OnGUI resets after 0.5 s.
			isNeedRestart = true;
		}
	}
	
	public void OnTriggerEnter(Collider collider) {
		// A score needs ScorePlaneBegin first and then ScorePlaneEnd. Each flag is set once per
		// throw, so one throw adds at most one to the streak.
		if(collider.transform.name.Equals("ScorePlaneBegin") && !scoreBegin) {
			scoreBegin = true;
		}
		if(collider.transform.name.Equals("ScorePlaneEnd") && !scoreEnd && scoreBegin) {
			scoreEnd = true;

			GameController.inSeq++;
			if(GameController.maxInSeq < GameController.inSeq) {
				GameController.maxInSeq = GameController.inSeq;
			}

			if(OnNet != null) {
                OnNet.Invoke();
			}
		}
	}
}
