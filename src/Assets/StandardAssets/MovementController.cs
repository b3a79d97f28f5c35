/*
 * Moves the player vessel from input and toggles it between two depths. Thrust and turning input
 * are read only while submerged, but velocity and spin are applied every frame and decayed by
 * friction factors each physics step. The submerge toggle eases y between submergedY and surfaceY
 * over toggleSubmergeCooldown seconds. Nothing moves unless the game is running and a Hull child
 * remains.
 */
using UnityEngine;

public class MovementController : MonoBehaviour {

	public float angularVelocity;
	public bool alive;

    public float surfaceY;
    public float submergedY;

    public bool CanIntercept {
        get { 
            // True only at full surface height, so it stays false for the whole rise and dive.
            return transform.position.y >= surfaceY - Mathf.Epsilon;
        }
    }
	
	// User Settings
	public float maxAcceleration = 5;
	public float friction = 1;
	public float maxAngularAcceleration = 20;
	public float angularFriction = 1;

	// Accel/Deccel Tuning Variables
	public Vector3 velocity = Vector3.zero;

	// Submersion Variables
	public float toggleSubmergeCooldown = 1;
    /// <summary>
    /// Starts submerged; Awake places the object at submergedY to match.
    /// </summary>
    private bool isSubmerged = true;

    void Awake()
    {
        targetY = submergedY;
        setY(targetY);
    }

	// Use this for initialization
	void Start () {
		alive = true;
	}

    public bool submerged() { return isSubmerged; }
	
    private void setY(float y)
    {
        Vector3 pos = transform.position;
        pos.y = y;
        transform.position = pos;
    }

	void HandleMovement(){
		float transAcceleration = Input.GetAxis("Accelerate") * maxAcceleration;
		float targetAngAcceleration = Input.GetAxis("Rotate") * maxAngularAcceleration;

        Vector3 xzDir = transform.forward;
        // Thrust stays horizontal even if the transform is tilted.
        xzDir.y = 0;
        xzDir.Normalize();
        velocity += xzDir * transAcceleration * Time.deltaTime;
        angularVelocity += targetAngAcceleration * Time.deltaTime;
	}

	void HandleMomentum(){
		transform.localPosition += velocity * Time.deltaTime;
		transform.Rotate(Vector3.up, angularVelocity * Time.deltaTime);
	}

    private bool buttonPressedPrev = false;
    private float toggleSubmergeTimer = 0;
    private float targetY;
    private float fromY;

	void HandleSubmerge(){
        bool buttonPressed = Input.GetAxis("ToggleSubmerge") > 0;
        
        // Acts only on the press edge. Pressing mid-transition restarts the ease from the current
        // height toward the other depth.
        if(buttonPressed && !buttonPressedPrev) {
            fromY = transform.position.y;
			toggleSubmergeTimer = toggleSubmergeCooldown;
			isSubmerged = !isSubmerged;
			
			if(isSubmerged){
				targetY = submergedY;
			}else{
				targetY = surfaceY;
			}
            
        }
        
        if(toggleSubmergeTimer > 0){
            toggleSubmergeTimer -= Time.deltaTime;
			// With a 1-second cooldown and 0.5 s left, prog is 0.5. On the last frame prog passes
			// 1 and SmoothStep clamps it, landing exactly on targetY.
			float prog = (toggleSubmergeCooldown - toggleSubmergeTimer) / toggleSubmergeCooldown;
			float y = Mathf.SmoothStep(fromY,targetY, prog);
			setY(y);
        }
        
        buttonPressedPrev = buttonPressed;
	}

	// Update is called once per frame
	void Update () {
        if(!GlobalData.Instance.InGame) { return; }		
        if(null == GetComponentInChildren<Hull>()) { return; }

		if(isSubmerged){
			HandleMovement();
		}
		
		HandleMomentum();
		HandleSubmerge();
	}
	
	void OnCollisionEnter(Collision c){
	}

	void FixedUpdate () {
		// A factor of 0.9 keeps 90% of velocity each fixed step; a factor of 1 means no decay.
		velocity *= friction;
		angularVelocity *= angularFriction;
	}
}
