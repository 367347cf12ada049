/*
 * Handles collisions for one fighter body part, applying damage and knockback; once DestroyPart is
 * called, it fades the part out and destroys it. Collisions are ignored after the game is
 * finished, and the fighter's FighterParams is read from the part's parent.
 */
using UnityEngine;
using System.Collections;

public class RagdollPart : MonoBehaviour {

	Vector2 push;
	float colltimer;
	private bool  isActive = true;

	void Start () {
		colltimer = 0;
		isActive = true;
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	
	void OnCollisionEnter2D(Collision2D coll) 
	{
		if (Camera.main.GetComponent<Game>().isfinished)
			return;
		
		push.Set(0, 0);
		// A parentless object touching a non-AI fighter's head or body costs 1 damage and pushes
		// the part along the mean contact normal times 1000. Other parts, and AI fighters, ignore
		// parentless objects.
		if (coll.gameObject.transform.parent == null && !gameObject.transform.parent.gameObject.GetComponent<FighterParams>().isAI)
		{
			if (gameObject.name == "head" || gameObject.name == "body")
			{
				gameObject.transform.parent.gameObject.GetComponent<FighterParams>().hit(1);
				foreach(ContactPoint2D point in coll.contacts)
				{
					push += point.normal;
				}
				push /= coll.contacts.Length;
				push *= 1000;
				gameObject.GetComponent<Rigidbody2D>().AddForce(push);
				return;
			}
		}
		
		if (coll.gameObject.transform.parent == null)
			return;
		if (gameObject.transform.parent.gameObject.GetComponent<FighterParams>().isAI)
		{
			// Any contact with a parented object makes an AI fighter pick a new strategy.
			gameObject.transform.parent.gameObject.GetComponentInChildren<AIscript>().ChangeStrategy();
		}
		
		
		
		// Destroyed parts skip damage and knockback, so push stays zero.
		if (isActive)
		{
			
			if (gameObject.name == "head" || gameObject.name == "body")
			{
				if (gameObject.transform.parent.gameObject.GetComponent<FighterParams>().isAI != coll.gameObject.transform.parent.gameObject.GetComponent<FighterParams>().isAI)
				{
					// Hits between a player and an AI scale with half the relative speed and the
					// attacker's strength, doubled by power, which is then used up. Speed 10,
					// strength 3 and power give 5*3*2 = 30.
					float str = coll.gameObject.transform.parent.gameObject.GetComponent<FighterParams>().strenght;
					float speed = coll.relativeVelocity.magnitude * 0.5f;
					float force = speed * str * (coll.gameObject.transform.parent.gameObject.GetComponent<FighterParams>().isPower ? 2 : 1);
					coll.gameObject.transform.parent.gameObject.GetComponent<FighterParams>().isPower = false;
					gameObject.transform.parent.gameObject.GetComponent<FighterParams>().hit(force);
					
					
					Camera.main.GetComponent<Game>().PunchSnd[Random.Range(0,Camera.main.GetComponent<Game>().PunchSnd.Length)].play();
				}
				else
					Camera.main.GetComponent<Game>().BlockSnd.play();
				
			}
			else
				Camera.main.GetComponent<Game>().BlockSnd.play();
			
			
			
			foreach(ContactPoint2D point in coll.contacts)
			{
				push += point.normal;
			}
			push /= coll.contacts.Length;
			push *= 1250;
		}
		
		
		
		gameObject.GetComponent<Rigidbody2D>().AddForce(push);	
	}


	public void DestroyPart()
	{
		isActive = false;
		StartCoroutine(DestroyingCoroutine());
	}
	IEnumerator DestroyingCoroutine()
	{
		var sr = gameObject.GetComponentsInChildren<SpriteRenderer>();
		Color[] c = new Color[2];
		c[0] = sr[0].color;
		c[1] = sr[1].color;
		float delta = 0.01f;
		// Lowers the alpha of the first two sprite renderers by 0.01 per frame, about 100 frames
		// from full opacity, until this object's own sprite is transparent.
		while (gameObject.GetComponent<SpriteRenderer>().color.a > 0)
		{
			
			c[0].a -= delta;
			c[1].a = c[0].a;
			sr[0].color = c[0];
			sr[1].color = c[1];
			yield return null;
		}
		Object.Destroy(gameObject);
	}

}
