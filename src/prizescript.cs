/*
 * A pickup that shows one of three sprites and sizes its trigger collider to fit. It pulses in
 * scale and asks Game to delete it after 10 seconds or when a fighter first touches it. Awake
 * must run before init, because the type setter and collider sizing use curimg.
 */
using UnityEngine;
using System.Collections;

public class prizescript : MonoBehaviour {
	public Sprite[] img;
	SpriteRenderer curimg;
	Game thisgame;
	float lifetime;
	int _type = -1;
	int type {
		get {
			return _type;
		}
		set {
			// Any type outside 0..2 becomes -1, which shows no sprite, and contact then has no
			// effect.
			if(value < 0 || value > 2) {
				_type = -1;
				curimg.sprite = null;
			} else {
				_type = value;
				curimg.sprite = null;
				curimg.sprite = img[_type];
			}
		}
	}
	void Awake() {
		curimg = gameObject.GetComponent<SpriteRenderer>();
		thisgame = Camera.main.GetComponent<Game>();
	}

	public void init(Vector2 pos, int type) {
		gameObject.transform.position = pos;
		this.type = type;
		gameObject.GetComponent<BoxCollider2D>().size = curimg.bounds.size;
		lifetime = 10;
		StartCoroutine(animation());
	}
	void Update() {
		lifetime -= Time.deltaTime;
		if(lifetime <= 0) {
			thisgame.deleteprize(gameObject);
		}
	}
	IEnumerator animation() {
		Transform t = gameObject.transform;
		Vector3 speed = new Vector3(0.01f,0.01f,0);
		bool ismore = true;
		while(true) {
			// A step of 0.01 per frame takes about 20 frames to move between 0.9 and 1.1.
			t.localScale = t.localScale + (ismore ? 1 : -1)*speed;
			if(ismore) {
				if(t.localScale.x >= 1.1f) {
					ismore = false;
				}
			} else if(t.localScale.x <= 0.9f) {
				ismore = true;
			}
			yield return null;
		}
	}
	void OnTriggerEnter2D(Collider2D other) {
		Debug.Log("enter!!!");
		Transform findroot = other.gameObject.transform;
		// The touching collider may be on a limb, so FighterParams is looked up on the topmost
		// ancestor.
		while(findroot.parent != null) {
			findroot = findroot.parent;
		}
		if(findroot.gameObject.GetComponent<FighterParams>() == null) return;
		switch(type) {
		case 0:
			Heal(findroot.gameObject.GetComponent<FighterParams>());
			break;
		case 1:
			Shield(findroot.gameObject.GetComponent<FighterParams>());
			break;
		case 2:
			Power(findroot.gameObject.GetComponent<FighterParams>());
			break;
		default:
			break;
		}
		// The pulse coroutine is stopped before Game deletes the object.
		StopAllCoroutines();
		thisgame.deleteprize(gameObject);
	}

	void Heal(FighterParams fighter) {
		fighter.heal(10);
	}
	void Shield(FighterParams fighter) {
		fighter.isShield = true;
	}
	void Power(FighterParams fighter) {
		fighter.isPower = true;
	}
}
