/*
 * Pause popup. The menu and replay buttons load scenes. Resume closes the popup by deactivating it
 * and clears both the pause flag and the static shown flag, which OnDestroy also clears. The label
 * text is localized, and all parts are put on the popup sorting layer.
 */
using UnityEngine;

public class MPause : MPopup {
	public MUIComponent label;
	public MButton menuBtn;
	public MButton resumeBtn;
	public MButton replayBtn;
	public static bool shown = false;
	protected override void InitGui () {
		base.InitGui ();
		
		// The three buttons are used without null checks, so each must be assigned.
		menuBtn.onDown = (MButton a) => {
			getSound("DownSnd").play();
		};
		menuBtn.onClick = (MButton a) => {
			getSound("UpSnd").play();
			Application.LoadLevel("Menu");
		};
		resumeBtn.onDown = (MButton a) => {
			getSound("DownSnd").play();
		};
		resumeBtn.onClick = (MButton a) => {
			getSound("UpSnd").play();
			shown = false;
			MApplication.instance.pause = false;
			gameObject.SetActive(false);
		};
		replayBtn.onDown = (MButton a) => {
			getSound("DownSnd").play();
		};
		replayBtn.onClick = (MButton a) => {
			getSound("UpSnd").play();
			Application.LoadLevel("Game");
		};
		label.GetComponent<MLabel>().text = Localization.getText("pause");
		string sortingLayer = "popup";
		int sortingLayerOrder = 0;
		if (back != null) {
			back.renderer.sortingLayerName = sortingLayer;
			back.renderer.sortingOrder = sortingLayerOrder;
		}
		
		if (label != null) {
			label.renderer.sortingLayerName = sortingLayer;
			// The label draws one order above the backdrop within the same layer.
			label.renderer.sortingOrder = sortingLayerOrder + 1;
		}
		menuBtn.renderer.sortingLayerName = "popup";
		resumeBtn.renderer.sortingLayerName = "popup";
		replayBtn.renderer.sortingLayerName = "popup";
		gameObject.GetComponent<BoxCollider2D>().size = new Vector2( 
			MApplication.instance.worldViewArea.width,   MApplication.instance.worldViewArea.height);
	}
	void OnDestroy()
	{
		shown = false;
		MApplication.instance.pause = false;
	}
}
