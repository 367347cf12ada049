/*
 * End-of-game popup. It puts its backdrop, label and buttons on the popup sorting layer. Each
 * button plays a press sound on down, and on click plays a release sound and loads the Menu,
 * Levels or Game scene. Resume clears the pause flag before loading Levels, and OnDestroy clears
 * it again.
 */
using UnityEngine;

public class MFinish : MPopup
{
    public MLabel label;
    public MButton menuBtn;
    public MButton resumeBtn;
    public MButton replayBtn;
	// Use this for initialization
	protected override void InitGui()
    {
        base.InitGui();
		if (back != null) {
			back.renderer.sortingLayerName = "popup";
		}
		
		if (label != null) {
			label.renderer.sortingLayerName = "popup";
			label.renderer.sortingOrder = 1;
		}		
		if (menuBtn != null) {
			menuBtn.renderer.sortingLayerName = "popup";
			menuBtn.onDown = (MButton a) => {
				getSound("DownSnd").play();
			};
			menuBtn.onClick = (MButton a) => {
				getSound("UpSnd").play();
				Application.LoadLevel("Menu");
			};
		}		
		if (resumeBtn != null) {
			resumeBtn.renderer.sortingLayerName = "popup";
			resumeBtn.onDown = (MButton a) => {
				getSound("DownSnd").play();
			};
			resumeBtn.onClick = (MButton a) => {
				getSound("UpSnd").play();
				MApplication.instance.pause =false;
				Application.LoadLevel("Levels");
			};
		}		
		if (replayBtn != null) {
			replayBtn.renderer.sortingLayerName = "popup";
			replayBtn.onDown = (MButton a) => {
				getSound("DownSnd").play();
			};
			replayBtn.onClick = (MButton a) => {
				getSound("UpSnd").play();
				Application.LoadLevel("Game");
			};
		}
		// Sizes the collider to the full world view area.
		gameObject.GetComponent<BoxCollider2D>().size = new Vector2( 
         MApplication.instance.worldViewArea.width,   MApplication.instance.worldViewArea.height);
    }
	void OnDestroy()
	{
		MApplication.instance.pause =false;
	}
    
}
