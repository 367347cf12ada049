/*
 * Lets the mouse pull this body with a force toward the pointer while a black two-point line is
 * drawn from the pointer to the body. Update decides when dragging starts and stops, and
 * FixedUpdate applies the force. The isdragging property keeps the line's visibility in step with
 * the flag. When the parent's FighterParams health reaches zero, Update destroys the line and
 * calls Complete(false, 0) on the main camera's Game.
 */
using UnityEngine;

public class draggable : MonoBehaviour {
	private bool _isdragging;
	public Camera[] cam;
	public Camera maincam;
	Game thisgame;
	GameObject line;
	public LineRenderer lr;
	Transform thistransform;
	float maxspeed = 4;
	/// <summary>
	/// Clearing the flag also collapses both ends to the origin, so a stale segment cannot reappear
	/// when the line is next enabled.
	/// </summary>
	public bool isdragging {
		get {
			return _isdragging;
		}
		set {
			_isdragging = value;
			lr.enabled = _isdragging;
			if(!_isdragging) {
				lr.SetPosition(0,new Vector3(0,0,0));
				lr.SetPosition(1,new Vector3(0,0,0));
			}
		}
	}
	// Use this for initialization
	void Start () {
		// The line is a separate root object rather than a child, so OnDestroy removes it
		// explicitly.
		line = new GameObject("line");
		lr = line.AddComponent<LineRenderer>();
		lr.useWorldSpace = true;
		lr.material = gameObject.renderer.material;
		lr.SetColors(Color.black,Color.black);
		lr.SetVertexCount(2);
		lr.SetWidth(0.05f,0.05f);
		lr.SetPosition(0,Vector3.zero);
		lr.SetPosition(1,Vector3.zero);
		lr.sortingLayerName = "main";
		lr.sortingOrder = 0;
		lr.enabled = false;
		thistransform = gameObject.transform;
		maincam = Camera.main;
		thisgame = maincam.GetComponent<Game>();
	}
	void OnDisable() {
		if(lr != null) {
			lr.SetPosition(0, new Vector3(0,0,0));
			lr.SetPosition(1, new Vector3(0,0,0));
			lr.enabled = false;
		}
		_isdragging = false;
	}
	// Update is called once per frame
	void Update () {
		if(MApplication.instance.pause || thisgame.isfinished) {
			isdragging = false;
		}
		else if(Input.GetMouseButtonDown(0)) {
			isdragging = true;
			// A press that lands on an MButton in any listed camera cancels the drag.
			foreach(Camera cam in this.cam) {
				// This return leaves Update for the frame, which also skips the mouse-up and
				// health checks below.
				if(!isdragging) return;
				// A zero direction makes this a point query at the pointer, limited to layers the
				// camera renders.
				RaycastHit2D[] hits = Physics2D.RaycastAll(cam.ScreenToWorldPoint(Input.mousePosition),Vector2.zero,Mathf.Infinity,cam.cullingMask);
				foreach(RaycastHit2D hit in hits) {
					if(hit.collider.gameObject.GetComponent<MButton>() != null) {
						isdragging = false;
					}
				}
			}
		}
		if(Input.GetMouseButtonUp(0)) {
			isdragging = false;
		}
		// This runs on every frame while health stays at or below zero, so Complete is called
		// repeatedly.
		if(gameObject.transform.parent.gameObject.GetComponent<FighterParams>().health <= 0) {
			Destroy(line);
			isdragging = false;
			Camera.main.GetComponent<Game>().Complete(false,0);
		}
	}
	
	void FixedUpdate() {
		if(Input.GetMouseButton(0)) {
			Vector2 mousePos = Input.mousePosition;
			// A pointer outside the screen ends the drag until the button is pressed again.
			if(mousePos.x < 0 || mousePos.x > Screen.width || mousePos.y < 0 || mousePos.y > Screen.height) {
				isdragging = false;
			}
			if(!isdragging) return; 
			Vector2 pointerpos = maincam.ScreenToWorldPoint(Input.mousePosition);
			Vector2 force;
			float curspeed = gameObject.rigidbody2D.velocity.magnitude;
			// Example: with the pointer 0.5 right and 0.2 above, the force becomes (20, 8) below
			// the speed cap and then (20, 78). At or above maxSpeed, only the constant upward 70
			// remains.
			force = new Vector2(pointerpos.x-gameObject.transform.position.x,pointerpos.y-gameObject.transform.position.y);
			if(curspeed < gameObject.transform.parent.gameObject.GetComponent<FighterParams>().maxSpeed) {
				force.x = force.x * 40;
				force.y = force.y * 40;
			} else {
				force.x = 0;
				force.y = 0;
			}
			force.y += 70;
			gameObject.GetComponent<Rigidbody2D>().AddForce(force);
			lr.SetPosition(0,pointerpos);
			lr.SetPosition(1,thistransform.position);
		}
	}
	void OnDestroy() {
		Destroy(line);
	}
}
