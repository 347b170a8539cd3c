/*
 * Lets the player grab this ball by pressing on its collider, drag it in the XY plane and throw it
 * on release. While it is held, Update moves the ball by the pointer movement and keeps a smoothed
 * velocity. Release gives that velocity, times force, to the Rigidbody and turns gravity on.
 * Restart puts the ball back at its start point, still and without gravity.
 */
using UnityEngine;

public class Ball : MonoBehaviour
{
    private float saveX;
    private float saveY;
	private float saveZ;
	
	public bool isHold;
	public float force = 35;
	public float scale = 20;
	
	private bool _useGravity;  
    private Transform _transform;
    private Rigidbody _rigidbody;	
	
	private Vector2 posPrev;
	private Vector2 posCur;
	
	private Vector3 _velocity;
	private Vector3 _initPos;
	
	void Awake()
	{
		_transform = GetComponent<Transform>();
		_rigidbody = GetComponent<Rigidbody>();
		_rigidbody.useGravity = false;
		_velocity = new Vector3();
		_initPos = new Vector3 (18.99146f, 6.020391f, 0.06551455f);
		Input.multiTouchEnabled = false;
	}
	
	void Start()
	{
	
	}
	
	void Update()
	{
		if(isHold && Input.GetMouseButton(0))
		{
			posCur = Input.mousePosition;
		 	// With scale 20, 40 pixels of pointer movement moves the ball 2 units.
		 	saveY += (posCur.y-posPrev.y)/ scale; 
		 	saveX += (posCur.x-posPrev.x)/ scale;
        	_transform.position = new Vector3(saveX,saveY,saveZ);
			// Each frame keeps half the old velocity and adds half of the new delta over 20, so a
			// steady 40-pixel drag settles toward 2.
			_velocity = _velocity*0.5f + 0.5f*new Vector3( (posCur.x-posPrev.x)/20, (posCur.y-posPrev.y)/20, 0);
			posPrev = posCur;
		}
		
		
    	if(Input.GetMouseButtonUp(0) && isHold)
		{
			_rigidbody.velocity = _velocity*force;
			isHold = false;
			if ( _useGravity ){
				 _rigidbody.useGravity = true; 
			}
		} 
	
	if(Input.GetMouseButtonDown(0))
	{
		if(isHold)
		{
		 _transform.position = new Vector3(saveX,saveY,saveZ);
		}
		
		else
		{
		Ray _ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        RaycastHit hit = new RaycastHit();
	
        // Only a hit within 100 units grabs the ball, and saving the position and pointer here
        // gives the first drag frame its base.
        if(collider.Raycast(_ray,out hit,  100))
        {	
			saveX = _transform.position.x;
		 	saveY = _transform.position.y; 
			saveZ = _transform.position.z;
			
			posPrev = Input.mousePosition;
			isHold = true;
			_useGravity = true;
		}
		}	
	}	
}

	void OnGUI()
	{
		if (GUI.Button(new Rect(20, 20, 80, 30), "Restart")) 
		{
			_transform.position = _initPos;
			_rigidbody.velocity = Vector3.zero;
			_rigidbody.useGravity = false;
			_useGravity = false;			
		}
	}

}
