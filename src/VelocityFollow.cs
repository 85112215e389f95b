using UnityEngine;

public class VelocityFollow : MonoBehaviour
{
    [SerializeField] private bool m_FollowVelocity;

    [SerializeField] private float m_MoveSpeed = 3;                 // How fast the rig will move to keep up with target's position
    [SerializeField] private float m_TurnSpeed = 1;                 // How fast the rig will turn to keep up with target's rotation
    [SerializeField] private float m_RollSpeed = .2f;               // How fast the rig will roll (around Z axis) to match target's roll.
    [SerializeField] private bool m_FollowTilt = true;              // Whether the rig will tilt (around X axis) with its target.
    [SerializeField] private float m_SpinTurnLimit = 90;            // The threshold beyond which the camera stops following the target's rotation. (used in situations where a car spins out, for example)
    [SerializeField] private float m_TargetVelocityLowerLimit = 4f; // if the target's velocity is lower than this number, then the follow ahead / follow behind
    [SerializeField] private float m_SmoothTurnTime = 0.2f;         // the smoothing for the camera's rotation


    private float m_LastFlatAngle;                                  // The relative angle of the target and the rig from the previous frame.
    private float m_CurrentTurnAmount;                              // How much to turn the camera
    private float m_TurnSpeedVelocityChange;                        // The change in the turn speed velocity
    private Vector3 m_RollUp = Vector3.up;                          // The roll of the camera around the z axis ( generally this will always just be up )

    public Transform m_Target;
    public Transform FixedPoint;
	int fixedindex = 0;
	private bool fixedcam = false;
    private Rigidbody targetRigidbody;

    /// <summary>
    /// Caches the target's parent Rigidbody; a null value throws here.
    /// </summary>
    public Transform Target
    {
        get { return m_Target; }
        set { m_Target = value;targetRigidbody = m_Target.GetComponentInParent<Rigidbody>();}
    }


    void Awake()
    {
    }

	Transform offset;
	Transform cam;
	Vector3 defcampos;
	Quaternion defrot;
	// Use this for initialization
	void Start () {
		// Requires a first child (moved for lean and pull-back) and a child Camera.
		offset = transform.GetChild (0);
        // if the target is not set, we try to set it automatically
        if (!m_Target)
        {
            m_Target = GameManager.GetPlayer().transform;
        }

	    targetRigidbody = m_Target.GetComponentInParent<Rigidbody>();
		cam = GetComponentInChildren<Camera> ().transform;
		defcampos = cam.localPosition;
		defrot = cam.localRotation;
        GameManager.PlayerChanged += PlayerChanged;
	}

    private void OnDestroy()
    {
        // Unsubscribes from the static event so it no longer calls into a destroyed rig.
        GameManager.PlayerChanged -= PlayerChanged;
    }

    public void PlayerChanged(GameObject g)
    {
        Debug.Log("changed");
        Target = g.transform;
    }
    private void FixedUpdate()
    {
        // Also runs the follow step at physics rate; inside FixedUpdate Time.deltaTime returns the
        // fixed timestep.
        LateUpdate();
    }


	float currz = 0;
	float velocurrz = 0;
	float currx = 0;
	float velocurrx = 0;
	Vector3 currp,velocity;
	Vector3 curr = Vector3.zero;
    void LateUpdate()
    {
		if (fixedcam) {
			cam.position = FixedPoint.position;
			cam.rotation = FixedPoint.rotation;
		} else {

	        // we use Time.deltaTime to derive the delta time for the target as it may be a fixed frame rate
	        float dt = Time.deltaTime;
	        if (dt <= 0 || m_Target == null)
	        {
	            return;
	        }

			float mag = targetRigidbody.velocity.magnitude;

			// Above 10 m/s the child offset eases back to -1.5 over about a second, and returns to
			// 0 over half a second.
			if (mag > 10f) {
				currz = Mathf.SmoothDamp (currz, -1.5f, ref velocurrz, 1f);
			} else {
				currz = Mathf.SmoothDamp (currz, 0, ref velocurrz, .5f);
			}

			// A yaw rate beyond ±0.5 rad/s shifts the offset 2 units sideways toward the turn.
			if (targetRigidbody.angularVelocity.y > 0.5f) {
				currx = Mathf.SmoothDamp (currx, 2f, ref velocurrx, 1f);	
			} else if(targetRigidbody.angularVelocity.y < -0.5f) {
				currx = Mathf.SmoothDamp (currx, -2f, ref velocurrx, 1f);
			} else {
				currx = Mathf.SmoothDamp (currx, 0, ref velocurrx, 1f);
			}

			offset.localPosition = Vector3.forward * currz + Vector3.right * currx;

	        Vector3 targetForward = m_Target.forward;
			// When moving backward faster than 5 m/s, the rig faces the direction of travel.
			if (Vector3.Dot (targetRigidbody.velocity, targetForward) < -5f) {
				targetForward = -targetForward;
			}
	        Vector3 targetUp = m_Target.up;

	        if (m_FollowVelocity && Application.isPlaying)
	        {
	            // in follow velocity mode, the camera's rotation is aligned towards the object's velocity direction
	            // but only if the object is traveling faster than a given threshold.

	            if (targetRigidbody.velocity.magnitude > m_TargetVelocityLowerLimit)
	            {
	                // velocity is high enough, so we'll use the target's velocty
	                targetForward = targetRigidbody.velocity.normalized;
	                targetUp = Vector3.up;
	            }
	            else
	            {
	                // velocity is too low (ie the target is moving slowly, probably stationary)
	                // so we'll instead use the target's rotation.
	                targetUp = Vector3.up;
	            }
	            m_CurrentTurnAmount = Mathf.SmoothDamp(m_CurrentTurnAmount, 1, ref m_TurnSpeedVelocityChange, m_SmoothTurnTime);
	        }
	        else
	        {
	            // we're in 'follow rotation' mode, where the camera rig's rotation follows the object's rotation.

	            // This section allows the camera to stop following the target's rotation when the target is spinning too fast.
	            // eg when a car has been knocked into a spin. The camera will resume following the rotation
	            // of the target when the target's angular velocity slows below the threshold.
	            var currentFlatAngle = Mathf.Atan2(targetForward.x, targetForward.z)*Mathf.Rad2Deg;
	            // With a limit of 90 deg/s, spin up to 67.5 gives 1, 90 or more gives 0, and 78.75
	            // gives 0.5.
	            if (m_SpinTurnLimit > 0)
	            {
	                var targetSpinSpeed = Mathf.Abs(Mathf.DeltaAngle(m_LastFlatAngle, currentFlatAngle))/dt;
	                var desiredTurnAmount = Mathf.InverseLerp(m_SpinTurnLimit, m_SpinTurnLimit*.75f,
	                                                          targetSpinSpeed);
	                // Rotation following drops within 0.1 s when spinning starts but takes 1 s to
	                // recover.
	                var turnReactSpeed = (m_CurrentTurnAmount > desiredTurnAmount ? .1f : 1f);
	                if (Application.isPlaying)
	                {
	                    m_CurrentTurnAmount = Mathf.SmoothDamp(m_CurrentTurnAmount, desiredTurnAmount,
	                                                       ref m_TurnSpeedVelocityChange, turnReactSpeed);
	                }
	                else
	                {
	                    // for editor mode, smoothdamp won't work because it uses deltaTime internally
	                    m_CurrentTurnAmount = desiredTurnAmount;
	                }
	            }
	            else
	            {
	                m_CurrentTurnAmount = 1;
	            }
	            // Only updated in rotation mode, so the first frame after switching can read a
	            // large spin.
	            m_LastFlatAngle = currentFlatAngle;
	        }

	        // camera position moves to target position:
			transform.position = m_Target.position;

	        if (!m_FollowTilt)
	        {
	            targetForward.y = 0;
	            // Falls back to the rig's own forward when the target points straight up or down,
	            // so LookRotation never gets a zero vector.
	            if (targetForward.sqrMagnitude < float.Epsilon)
	            {
	                targetForward = transform.forward;
	            }
	        }

	        // camera's rotation is split into two parts, which can have independend speed settings:
	        // rotating towards the target's forward direction (which encompasses its 'yaw' and 'pitch')
			Quaternion rollRotation = Quaternion.LookRotation(targetForward, m_RollUp);

	        // The updated roll vector takes effect next frame, since the rotation above already
	        // used the old one.
	        m_RollUp = m_RollSpeed > 0 ? Vector3.Slerp(m_RollUp, targetUp, m_RollSpeed*dt) : Vector3.up;
			// A turn amount of 0 freezes rotation; with speed 1 and dt 0.02, each step covers 2%
			// of the gap.
			transform.rotation = Quaternion.Lerp(transform.rotation, rollRotation, m_TurnSpeed*m_CurrentTurnAmount*dt);
}
    }
}
