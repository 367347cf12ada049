/*
 * Places the popup backdrop at local z 10 and scales it up until it fills the orthographic camera
 * view.
 */
using UnityEngine;

public class MPopup : MScene
{
    public GameObject PopupBack;
    public Camera cam;
	protected override void InitGui () {
       
        PopupBack.transform.localPosition = new Vector3(0, 0, 10);
        // Taking the larger ratio covers both axes: size 5, aspect 2 and extents 2.5 give max(2,
        // 4) = 4.
        float scale = Mathf.Max(cam.orthographicSize / PopupBack.renderer.bounds.extents.y, cam.orthographicSize*cam.aspect / PopupBack.renderer.bounds.extents.x);
        PopupBack.transform.localScale *= scale;
    }
}
