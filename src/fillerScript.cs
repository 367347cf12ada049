/*
 * Shows damage as a sprite cropped from the bottom to a fraction of its full height. Start records
 * the full size and begins empty. UpdateFill maps damage linearly from min to max onto 0..1, so
 * with 0 and 100 a damage of 25 gives a quarter-height crop.
 */
using UnityEngine;

public class fillerScript : MonoBehaviour {
	public int min;
	public int max = 100;
	float innervalue;
	float lastvalue = float.NegativeInfinity;
	float fillWidth;
	float fillHeight;
	SpriteRenderer fill;
	public void UpdateFill(float damage) {
		if(damage <= min) {
			innervalue = 0.0f;
		} else if(damage >= max) {
			innervalue = 1.0f;
		} else {
			innervalue = (damage - min)/(max-min);
		}
		Rect rect = new Rect(0,0,fillWidth,Mathf.Max(0,innervalue*fillHeight));
		// A pivot y of 0.5/innervalue, such as 2 for 0.25, sits at half the full height, so the
		// cropped bar stays anchored like the whole sprite.
		Sprite old = fill.sprite;
		fill.sprite = Sprite.Create(old.texture,rect,new Vector2(0.5f,innervalue > 0 ? 0.5f / innervalue : 0));
		Destroy(old);
	}
	void Start() {
		fill = gameObject.GetComponent<SpriteRenderer>();
		fillWidth = fill.sprite.rect.width;
		fillHeight = fill.sprite.rect.height;
		Rect rect = new Rect(0,0,fillWidth,0);
		fill.sprite = Sprite.Create(fill.sprite.texture,rect,new Vector2(0.5f,0));
	}
	void Update () {
	}
}
