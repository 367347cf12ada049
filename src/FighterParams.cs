/*
 * Holds one fighter's health, shield and power state, and drives its limbs through timed
 * hinge-motor spins. Damage arrives through hit, which an active shield absorbs. The health setter
 * clamps the value and refreshes the fill displays, and at zero it lowers the Game's player or AI
 * count and takes the ragdoll apart. isAI chooses which child controller, draggable or AIscript,
 * is enabled. startarm and startleg start spins; Update counts their timers down and then calls
 * slowarm or slowleg, which restore the joint limits.
 */
using UnityEngine;

public class FighterParams : MonoBehaviour {

	public SpriteRenderer sr_power;
	public SpriteRenderer[] sr_shield;
	public HingeJoint2D lefthand;
	public HingeJoint2D righthand;
	public HingeJoint2D leftleg;
	public HingeJoint2D rightleg;
	public MSound healSnd;
	public MSound shieldSnd;
	public MSound powerSnd;
	public MSound footSnd;
	public MSound fistSnd;


	private JointMotor2D tmotor;
	private bool _isShield,_isPower, _isAI;
	private float _health = 100.0f;

	public float maxSpeed = -1;
	public float strenght = -1;
	public float armor = -1;
	int handmode = 0, legmode = 0;
	private float timeforhand = 5;
	private float timeforleg = 5;
	float handTimer = 0, legTimer = 0;
	int prev_dif_lefthand = 0,prev_dif_righthand = 0,prev_dif_leftleg = 0,prev_dif_rightleg = 0, dif = 0;
	JointAngleLimits2D tlimits;



	public bool isShield
	{
		get{ return _isShield; }
		set{
			// Shield sprites change only on a real toggle, but the sound plays on every assignment
			// of true.
			if (_isShield != value) {
				_isShield = value;
				foreach(var i in sr_shield)
					i.enabled = _isShield;
			}
			if(value) shieldSnd.play();
		}
	}
	public bool isPower
	{
		get{ return _isPower; }
		set{_isPower = value; sr_power.enabled = _isPower; if(value) powerSnd.play();}
	}
	public bool isAI
	{
		get{ return _isAI; }
		set{
			_isAI = value; 
			gameObject.GetComponentInChildren<draggable>().enabled = !_isAI;
			gameObject.GetComponentInChildren<AIscript>().enabled = _isAI;
		}
	}

	public float damage
	{
		get{ return 100.0f - _health; }
	}
	public float health
	{
		get{ return _health; }
		set{
			_health = value;
			// The count drop depends on which controller is enabled, and destroyDoll disables
			// both, so a fighter is counted out only once.
			if(_health <= 0) 
			{
				if (gameObject.GetComponentInChildren<AIscript>().enabled) 
				{
					Camera.main.GetComponent<Game>().NUM_AI -= 1;
				}
				if (gameObject.GetComponentInChildren<draggable>().enabled) 
				{
					Camera.main.GetComponent<Game>().NUM_PLAYER -= 1;
				}
				destroyDoll();
			}
			// Clamped after the death check: heal(30) at 90 health stores 100, and the fillers
			// show damage 0.
			if(_health > 100) _health = 100;
			var fillers=gameObject.GetComponentsInChildren<fillerScript>();
			foreach(var i in fillers) i.UpdateFill(damage);
		}
	}

	public void heal(float value)
	{
		healSnd.play ();
		health += value;
	}
	
	public void hit(float dmg)
	{
		// An active shield absorbs one whole hit and is removed by it.
		if(_isShield){
			isShield = false;
			return;
		}
		if(health > 0)
			health -= dmg / armor;
	}

	private void destroyDoll()
	{
		// Disabling every joint lets the parts separate; each part is then moved to the
		// RagdollEmpty layer and faded out.
		var hingeJoints=gameObject.GetComponentsInChildren<Joint2D>();
		foreach(var i in hingeJoints) i.enabled = false;
		var parts=gameObject.GetComponentsInChildren<RagdollPart>();
		foreach(var i in parts) 
		{
			i.gameObject.layer=LayerMask.NameToLayer("RagdollEmpty");
			i.DestroyPart();
		}
		gameObject.GetComponentInChildren<AIscript>().enabled = false;
		gameObject.GetComponentInChildren<draggable>().enabled = false;
	}

	public void playerfinish()
	{
		slowarm();
		slowleg();
	}

	void Start () 
	{	
		if (isAI) {
			gameObject.GetComponentInChildren<AIscript>().enabled = true;
			gameObject.GetComponentInChildren<draggable>().enabled = false;
		}
		// isShield = false leaves the shield sprites untouched, since _isShield already starts
		// false; isPower = false hides the power sprite.
		isShield = false;
		isPower = false;
	}


	void setmotor(HingeJoint2D thisjoint, float speed, bool isTurnOn = true)
	{
		if (isTurnOn)
		{
			thisjoint.useLimits = false;
			// JointMotor2D is a struct, so it is copied, edited and assigned back; limits stay off
			// while the motor spins.
			tmotor = thisjoint.motor;
			tmotor.motorSpeed = speed;
			thisjoint.motor = tmotor;
			thisjoint.useMotor = true;
		}
		else 
		{
			thisjoint.useLimits = true;
			thisjoint.useMotor = false;
		}
	}

	public void startarm()
	{
		setmotor(lefthand, -1000, true);
		setmotor(righthand, 1000, true);
		handmode = 1;
		handTimer = timeforhand;
	}
	public void startleg()
	{
		setmotor(leftleg, -1000, true);
		setmotor(rightleg, 1000, true);
		legmode = 1;
		legTimer = timeforleg;
	}
	public void slowarm()
	{

		// A spinning joint's angle grows past full turns, so its limits are shifted by the whole
		// turns added since the last stop. At angle 725 with 0 turns applied, floor(2.01) = 2,
		// which moves both limits by 720 and stores 2.
		dif = Mathf.FloorToInt(lefthand.jointAngle / 360) - prev_dif_lefthand;
		tlimits = lefthand.limits;
		tlimits.max += 360 * dif;
		tlimits.min += 360 * dif;
		lefthand.limits = tlimits;
		prev_dif_lefthand += dif;
		dif = Mathf.FloorToInt(righthand.jointAngle / 360) - prev_dif_righthand;
		tlimits = righthand.limits;
		tlimits.max += 360 * dif;
		tlimits.min += 360 * dif;
		righthand.limits = tlimits;
		prev_dif_righthand += dif;

		setmotor(lefthand, -1000, false);
		setmotor(righthand, 1000, false);
		
			handmode = 0;
		
	}
	public void slowleg()
	{
		dif = Mathf.FloorToInt(leftleg.jointAngle / 360) - prev_dif_leftleg;
		tlimits = leftleg.limits;
		tlimits.max += 360 * dif;
		tlimits.min += 360 * dif;
		leftleg.limits = tlimits;
		prev_dif_leftleg += dif;
		dif = Mathf.FloorToInt(rightleg.jointAngle / 360) -  prev_dif_rightleg;
		tlimits = rightleg.limits;
		tlimits.max += 360 * dif;
		tlimits.min += 360 * dif;
		rightleg.limits = tlimits;
		prev_dif_rightleg += dif;

		setmotor(leftleg, -1000, false);
		setmotor(rightleg, 1000, false);

			legmode = 0;

	}

	void Update () 
	{
		// Once the game is finished, both controllers are disabled every frame and nothing else
		// runs.
		if(Camera.main.GetComponent<Game>().isfinished)
		{
			if (GetComponentInChildren<draggable>() != null)
			{
				GetComponentInChildren<draggable>().enabled = false;
			}
			if (GetComponentInChildren<AIscript>() != null)
				GetComponentInChildren<AIscript>().enabled = false;
			
			return;
		}
		if (MApplication.instance.pause)
			return;

		if (handmode == 1)
		{
			// While a spin lasts, its sound restarts whenever it stops.
			if (!fistSnd.audio.isPlaying) {
				fistSnd.play();
			}
			handTimer -= Time.deltaTime;
			if (handTimer <= 0)
			{
				fistSnd.stop();
				slowarm();
			}
		}
		if (legmode == 1)
		{	
			if (!footSnd.audio.isPlaying) {
				footSnd.play();
			}
			legTimer -= Time.deltaTime;
			if (legTimer <= 0)
			{
				footSnd.stop();
				slowleg();
			}
		}
		if (!isAI)
		Debug.Log("lefthand " + lefthand.jointAngle );

	}
}
