/*
 * Steers a fighter's part with physics forces. Each fixed step it picks a target point for the
 * current strategy, stores it as the centre of a small aim rectangle, and pushes the rigidbody
 * toward it. ChangeStrategy runs when a timer expires or when another script calls it, and picks
 * wandering (0), defending (1) or attacking (2). StartRotation sets a timed circling strategy (3).
 * Arena bounds come from the Game component on the main camera, and the speed cap comes from the
 * parent's FighterParams.
 */
using UnityEngine;

public class AIscript : MonoBehaviour {

	private float rectwidth = 0.5f;
	private float rectheight = 0.5f;
	public GameObject body;
	private float maxspeed = 4;

	/// <summary>
	/// Target zone: steering force stops once this object's position is inside it. Each strategy
	/// branch except the idle one keeps it centred on rectcenter.
	/// </summary>
	private Rect aimRect;
	private Vector2 rectcenter;
	private Vector2 dif;
	private float timeforstrategy = 2;
	/// <summary>
	/// -1 means no strategy has been chosen yet; ChangeStrategy never returns to it, so it lasts
	/// only until the first change.
	/// </summary>
	private int strategy = -1;
	private int timesinrow = 0;

	public GameObject PlayersHead;
	private int direction;


	void Start () {
		rectcenter = gameObject.transform.position;
		aimRect = new Rect(gameObject.transform.position.x - rectwidth * 0.5f, gameObject.transform.position.y - rectheight * 0.5f, rectwidth, rectheight);
		strategy = -1;
		timeforstrategy = 2;
	}



	public void ChangeStrategy()
	{
		// Random.Range with ints excludes the max, so the first pick is only 1 or 2, and wandering
		// (0) can appear only through the re-roll below. If attack is picked three times in a row,
		// timesinrow reaches 2, so the next change re-rolls among 0 to 2 until the result differs
		// from attack.
		int next = Random.Range(1, 3);
		if (timesinrow >= 2)	
		while (next == strategy)
			next = Random.Range(0,3);
		if (strategy == next)
			timesinrow += 1;
		else
			timesinrow = 0;
		strategy = next;
		timeforstrategy = Random.Range(2f,3f);
		if (strategy == 0)
			Debug.Log("random");
		else if (strategy == 1)
			Debug.Log("defend");
		else if (strategy == 2)
			Debug.Log("attack");

	}

	public void StartRotation(int dir)
	{
		// Overrides the running strategy for 1 to 2 seconds; the next timed ChangeStrategy ends
		// it.
		strategy = 3;
		timeforstrategy = Random.Range(1f,2f);
		// Only 0 or 1 are kept; any other value picks a random direction.
		if (dir > 1 || dir < 0)
			direction = Random.Range(0,2);
		else
			direction = dir;
		 if (direction == 0)
					Debug.Log("clockwise");
				else 
					Debug.Log("ccw");

	}

	// Update is called once per frame
	void Update () {
	
	
	}

	void FixedUpdate () {
		timeforstrategy -= Time.fixedDeltaTime;
		if (timeforstrategy <= 0)
		{
			ChangeStrategy();
		}

		if (strategy == 0)
		{
			if (aimRect.Contains(gameObject.transform.position) || gameObject.GetComponent<Rigidbody2D>().velocity.magnitude < 0.1f )
			{
				
				// Wander points come from the arena shrunk by 10% of its size on each side, so an
				// arena from x 0 to 20 gives x between 2 and 18.
				rectcenter.x = Random.Range(Camera.main.GetComponent<Game>().Arena.xMin + Camera.main.GetComponent<Game>().Arena.width * 0.1f , Camera.main.GetComponent<Game>().Arena.xMax - Camera.main.GetComponent<Game>().Arena.width * 0.1f) ;
				rectcenter.y = Random.Range(Camera.main.GetComponent<Game>().Arena.yMin + Camera.main.GetComponent<Game>().Arena.height * 0.1f, Camera.main.GetComponent<Game>().Arena.yMax - Camera.main.GetComponent<Game>().Arena.height * 0.1f) ;
				
				
				aimRect.Set( rectcenter.x - rectwidth * 0.5f , rectcenter.y - rectheight * 0.5f , rectwidth, rectheight );	
			}	
		}	

		else if (strategy == 1)
		{
			// Defend chooses by halves. Both on the left: x at 75% of the width, same height.
			// Fighter left, player right: keep x and take the height quarter (25% or 75%) opposite
			// the head. Both right: x at 25% and the quarter this fighter is in. Fighter right,
			// player left: x at 75% and the quarter opposite the head.
			if (gameObject.transform.position.x < Camera.main.GetComponent<Game>().Arena.center.x)
			{

				if (PlayersHead.transform.position.x < Camera.main.GetComponent<Game>().Arena.center.x)
				{

					 rectcenter.x = Camera.main.GetComponent<Game>().Arena.xMin + Camera.main.GetComponent<Game>().Arena.width * 0.75f;
					 rectcenter.y = gameObject.transform.position.y;
				}
				else 
				{
					rectcenter.x = gameObject.transform.position.x;
					if (PlayersHead.transform.position.y > Camera.main.GetComponent<Game>().Arena.center.y)
					{
						rectcenter.y = Camera.main.GetComponent<Game>().Arena.yMin + Camera.main.GetComponent<Game>().Arena.height * 0.25f;
					}
					else 
						rectcenter.y = Camera.main.GetComponent<Game>().Arena.yMin + Camera.main.GetComponent<Game>().Arena.height * 0.75f;
				}

			} 
			else if (PlayersHead.transform.position.x > Camera.main.GetComponent<Game>().Arena.center.x)
			{
				 rectcenter.x = Camera.main.GetComponent<Game>().Arena.xMin + Camera.main.GetComponent<Game>().Arena.width * 0.25f;
				 
				 if (gameObject.transform.position.y < Camera.main.GetComponent<Game>().Arena.center.y)
				 {
					rectcenter.y = Camera.main.GetComponent<Game>().Arena.yMin + Camera.main.GetComponent<Game>().Arena.height * 0.25f;
				 }	
				 else
					rectcenter.y = Camera.main.GetComponent<Game>().Arena.yMin + Camera.main.GetComponent<Game>().Arena.height * 0.75f;
				 
			}
			else 
			{	

				 rectcenter.x = Camera.main.GetComponent<Game>().Arena.xMin + Camera.main.GetComponent<Game>().Arena.width * 0.75f;
				 if (PlayersHead.transform.position.y > Camera.main.GetComponent<Game>().Arena.center.y)
					{
					rectcenter.y = Camera.main.GetComponent<Game>().Arena.yMin + Camera.main.GetComponent<Game>().Arena.height * 0.25f;
					}
				 else 
					rectcenter.y = Camera.main.GetComponent<Game>().Arena.yMin + Camera.main.GetComponent<Game>().Arena.height * 0.75f;
				
			}
			aimRect.Set( rectcenter.x - rectwidth * 0.5f , rectcenter.y - rectheight * 0.5f , rectwidth, rectheight );
		}
		else if (strategy == 2)
		{
			   // Aims past the player's head along the line from its sibling "body" to the head;
			   // body at (0,0) and head at (0,1) give a target of (0,2.8).
			   rectcenter = PlayersHead.transform.position + (PlayersHead.transform.position - PlayersHead.transform.parent.Find("body").position) * 1.8f;
					
			   aimRect.Set( rectcenter.x - rectwidth * 0.5f , rectcenter.y - rectheight * 0.5f , rectwidth, rectheight );	
		}
		else if (strategy == 3)
		{
			Vector2 tangent = new Vector2();
			Vector2 offset = new Vector2(gameObject.transform.position.x - body.transform.position.x , gameObject.transform.position.y - body.transform.position.y);
			// With x = ±3, y = -offset.x*x/offset.y makes the tangent's dot product with the
			// offset zero, so it is perpendicular. The sign of x comes from direction and from
			// which side of body this object is on.
			tangent.x = (offset.y > 0) == (direction == 0) ? 3 : -3;
			tangent.y = -offset.x * tangent.x / offset.y;
			// Rescales the tangent to length 7: (3,4) has length 5, so a scale of 1.4 gives
			// (4.2,5.6).
			float scale = 7 / tangent.magnitude;
			tangent = tangent * scale;
			
			rectcenter.x = tangent.x + gameObject.transform.position.x + PlayersHead.transform.position.x * 2;
			rectcenter.y = tangent.y + gameObject.transform.position.y + PlayersHead.transform.position.y * 2;
			aimRect.Set( rectcenter.x - rectwidth * 0.5f , rectcenter.y - rectheight * 0.5f , rectwidth, rectheight );

		}
		else 	
		{
			// Idle before the first strategy: the target is the current position, so there is no
			// steering force.
			rectcenter = gameObject.transform.position;
		}

		
		
		
		// Steering force is 40 times the distance to the target while the speed is below the
		// parent's maxSpeed, and zero at or above it. A target 0.5 units to the right gives a
		// force of 20.
		float magnitude = gameObject.rigidbody2D.velocity.magnitude;
		dif = new Vector2(rectcenter.x - gameObject.transform.position.x , rectcenter.y - gameObject.transform.position.y);
		
		if(magnitude < gameObject.transform.parent.gameObject.GetComponent<FighterParams>().maxSpeed)
		{
			dif.x = dif.x * 40;
			dif.y = dif.y * 40;
		}
		else {
			dif.x = 0;
			dif.y = 0;
		}
		if (aimRect.Contains(gameObject.transform.position))
		{
			dif.x  = 0;
			dif.y = 0;
		}
        
		// Once a strategy is active, a constant upward 70 is added every step, even when steering
		// is zero.
		if (strategy != -1)
		dif.y += 70;

		gameObject.GetComponent<Rigidbody2D>().AddForce(dif);	
	}

}
