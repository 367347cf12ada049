/*
 * Base for the scene controllers on the main camera. Start records the screen size and calls
 * InitGui, which stores the main camera's visible world rectangle in MApplication and scales back
 * to cover it; each Update turns Escape into OnBackClick and a changed screen size into OnResize,
 * then calls OnUpdate, hooks that subclasses override.
 */
using UnityEngine;

public class MScene : MonoBehaviour
{
    public GameObject back;

    private int screenWidth;
    private int screenHeight;

    void Start()
    {
        screenWidth = Screen.width;
        screenHeight = Screen.height;
        InitGui();
    }

    void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
            OnBackClick();
        if (screenWidth != Screen.width || screenHeight != Screen.height)
        {
            screenWidth = Screen.width;
            screenHeight = Screen.height;
            OnResize();
        }
        OnUpdate();
    }

    private void setWorldViewArea()
    {
        Camera cam = Camera.main;
        // With orthographicSize 5 on an 800 by 480 screen, halfWidth is 5 × 1.667 ≈ 8.33, giving a
        // 16.67 by 10 rectangle centred on the camera.
        float halfWidth = cam.orthographicSize * cam.aspect;
        MApplication.instance.worldViewArea = new Rect(cam.transform.position.x - halfWidth,
            cam.transform.position.y - cam.orthographicSize,
            halfWidth * 2,
            cam.orthographicSize * 2);
    }

    protected virtual void InitGui()
    {
        setWorldViewArea();
        if (back != null)
        {
            // The larger of the two ratios is used, so back covers the view in both directions and
            // may overflow one of them.
            float scale = Mathf.Max(MApplication.instance.worldViewArea.height * 0.5f / back.renderer.bounds.extents.y,
                MApplication.instance.worldViewArea.width * 0.5f / back.renderer.bounds.extents.x);
            back.transform.localScale *= scale;
        }
    }

    protected virtual void OnResize()
    {
        setWorldViewArea();
    }

    protected virtual void OnBackClick()
    {
    }

    protected virtual void OnUpdate()
    {
    }

    public MButton getButton(string name)
    {
        return GameObject.Find(name).GetComponent<MButton>();
    }

    public MSound getSound(string name)
    {
        return GameObject.Find(name).GetComponent<MSound>();
    }

    protected void distribToLayer()
    {
        foreach (GameObject go in FindObjectsOfType(typeof(GameObject)))
            go.layer = gameObject.layer;
    }
}
