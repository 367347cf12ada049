/*
 * Level select screen. Three area buttons are shown first, scaled to fit; areas 1 and 2 stay
 * locked until maxLevel reaches raws·cols and 2·raws·cols. Picking an area hides those buttons and
 * shows a grid of raws·cols numbered tiles for that area. The grid is created once from the tile
 * template, and each tile shows saved stars and is clickable only up to profile.maxLevel. An
 * enabled tile stores the level and area indexes and loads "Game". The on-screen back button goes
 * from the grid back to the areas, or from the areas to "Menu".
 */
using UnityEngine;
using System.Collections.Generic;

public class Levels : MScene
{
    public GameObject tile;
    public Sprite locked;

    /// <summary>
    /// True while the level grid is shown rather than the area buttons.
    /// </summary>
    private bool isbtns = false;
    private List<GameObject> btns;

    public MButton[] AreaBtns;
    public MButton BackBtn;

    /// <summary>
    /// Grid size, which is also the number of levels per area: 10 by default.
    /// </summary>
    public int cols = 5;
    public int raws = 2;

    protected override void InitGui()
    {
        base.InitGui();

        getButton("BackBtn").onClick = (MButton a) => {
            getSound("UpSnd").play();
            if (isbtns) {
                showBtns(-1);
                isbtns = false;
            }
            else
                Application.LoadLevel("Menu");
        };
        getButton("BackBtn").onDown = (MButton a) => { getSound("DownSnd").play(); };

        // Each area button must fit in 75% of half the view width and height. AreaBtns[0]'s size
        // is used for all of them. Example: a 16×9 view gives 6×3.375; a 4×2 button then scales by
        // min(1.5, 1.6875) = 1.5.
        float width = MApplication.instance.worldViewArea.width / 2;
        width *= 0.75f;
        float height = MApplication.instance.worldViewArea.height / 2;
        height *= 0.75f;
        
        float scale = Mathf.Min(width / AreaBtns[0].renderer.bounds.size.x, height / AreaBtns[0].renderer.bounds.size.y);

        for (int i = 0; i < AreaBtns.Length; i++) {
            AreaBtns[i].gameObject.transform.localScale = AreaBtns[i].gameObject.transform.localScale * scale;
            // Copies the loop index, so each handler gets its own area number.
            int num = i;
            AreaBtns[i].onClick = (MButton a) => {
                getSound("UpSnd").play();
                showBtns(num);
                isbtns = true;
            };
            AreaBtns[i].onDown = (MButton a) => { getSound("DownSnd").play(); };
        }
        
        // Two area buttons sit left and right of centre on the upper half, and the third sits
        // below centre. The layout needs at least three buttons.
        AreaBtns[0].gameObject.transform.position = new Vector3(MApplication.instance.worldViewArea.center.x - AreaBtns[0].gameObject.renderer.bounds.extents.x * 1.1f,
                                                            MApplication.instance.worldViewArea.center.y + AreaBtns[0].gameObject.renderer.bounds.extents.y * 1.1f,
                                                            0);
        AreaBtns[1].gameObject.transform.position = new Vector3(MApplication.instance.worldViewArea.center.x + AreaBtns[1].gameObject.renderer.bounds.extents.x * 1.1f,
                                                            MApplication.instance.worldViewArea.center.y + AreaBtns[1].gameObject.renderer.bounds.extents.y * 1.1f,
                                                            0);
        AreaBtns[2].gameObject.transform.position = new Vector3(MApplication.instance.worldViewArea.center.x,
                                                            MApplication.instance.worldViewArea.center.y - AreaBtns[2].gameObject.renderer.bounds.extents.y * 1.1f,
                                                            0);

        // Records the scaled size as each button's base scale.
        AreaBtns[0].baseScale = AreaBtns[0].gameObject.transform.localScale;
        AreaBtns[1].baseScale = AreaBtns[1].gameObject.transform.localScale;
        AreaBtns[2].baseScale = AreaBtns[2].gameObject.transform.localScale;

        if (MApplication.instance.profile.maxLevel < raws * cols) {
            AreaBtns[1].gameObject.GetComponent<SpriteRenderer>().sprite = locked;
            AreaBtns[1].gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }
        if (MApplication.instance.profile.maxLevel < 2 * (raws * cols)) {
            AreaBtns[2].gameObject.GetComponent<SpriteRenderer>().sprite = locked;
            AreaBtns[2].gameObject.GetComponent<BoxCollider2D>().enabled = false;
        }

        // Drawn one step above the tile in the same sorting layer, so the number shows on top. It
        // is set on the template, so every clone inherits it.
        MLabel label = tile.GetComponentInChildren(typeof(MLabel)) as MLabel;
        label.renderer.sortingLayerName = tile.renderer.sortingLayerName;
        label.renderer.sortingOrder = tile.renderer.sortingOrder + 1;

        createBtns();
        distribToLayer();
    }

    /// <summary>
    /// Lays out the tiles row by row across the view width minus the back button width, numbered 1
    /// to raws·cols. Example: cols 5, view 16 wide, back 1.1 → column width ≈ 2.98. The template is
    /// destroyed afterwards, so this runs only once.
    /// </summary>
    private void createBtns() {

        btns = new List<GameObject>();

        float backBtnSize = getButton("BackBtn").width * 1.1f;
        float sw = (MApplication.instance.worldViewArea.width - backBtnSize) / cols;
        float sh = MApplication.instance.worldViewArea.height / raws;
        for (int i = 0; i < raws; i++)
        {
            for (int j = 0; j < cols; j++) 
            {
                float x = MApplication.instance.worldViewArea.xMin + sw * (j + 0.5f);
                float y = MApplication.instance.worldViewArea.yMax - sh * (i + 0.5f);

                GameObject go = Instantiate(tile, new Vector3(x, y, 0), Quaternion.identity) as GameObject;

                MLabel label = go.GetComponentInChildren(typeof(MLabel)) as MLabel;
                label.text = (i * cols + j + 1).ToString();

                btns.Add(go);

                go.SetActive(false);
                
            }
        }

        Destroy(tile);

    }

    /// <summary>
    /// An argument of −1 restores the area buttons and hides the grid; otherwise it fills the grid
    /// for that area.
    /// </summary>
    private void showBtns(int current) {
        if (current == -1) {
            foreach (MButton btn in AreaBtns)
                btn.gameObject.SetActive(true);
            foreach (GameObject btn in btns)
                btn.SetActive(false);
            return;
        }
        foreach (MButton btn in AreaBtns)
            btn.gameObject.SetActive(false);

        
        for (int i = 0; i < raws; i++)
        {
            for (int j = 0; j < cols; j++)
            {
                GameObject go = btns[i * cols + j];
                
                MLevelButton button = go.GetComponent(typeof(MLevelButton)) as MLevelButton;

                // Global level index = i·cols + j + area·cols·raws. Example with 5×2: area 1, row
                // 0, column 2 gives 12. A level opens when its index ≤ maxLevel, and Game raises
                // maxLevel to the next index on a win.
                int stars = MApplication.instance.profile.getStars(i * cols + j + current * cols * raws);
                int maxLevel = MApplication.instance.profile.maxLevel;
                
                button.SetStars(stars);

                Debug.Log(i + " " + j);

                if (i * cols + j + current * cols * raws <= maxLevel)
                {
                    Debug.Log("enabled");
                    button.enable = true;
                    // Handlers are reassigned each time the grid is shown. IndexOf gives the
                    // tile's position within the area, and the area offset is added to it.
                    button.onClick = (MButton target) => {
                        getSound("UpSnd").play();
                        MApplication.instance.currentLevel = btns.IndexOf(target.gameObject) + current * cols * raws;
                        MApplication.instance.CurrentBack = current;
                        Application.LoadLevel("Game");
                    };
                    button.onDown = (MButton target) => { getSound("DownSnd").play(); };
                }
                else
                {
                    Debug.Log("disabled");
                    button.enable = false;
                }

                go.SetActive(true);
            }
        }
    }

    /// <summary>
    /// Repositions the tiles with the back button's height reserved above the grid, where
    /// createBtns reserves its width at the side.
    /// </summary>
    protected override void OnResize()
    {
        base.OnResize();

        float backBtnSize = getButton("BackBtn").height * 1.1f;

        float sw = MApplication.instance.worldViewArea.width / cols;
        float sh = (MApplication.instance.worldViewArea.height - backBtnSize) / raws;

        for (int i = 0; i < raws; i++)
        {
            for (int j = 0; j < cols; j++)
            {
                GameObject btn = btns[i * cols + j];

                MButton button = btn.GetComponent(typeof(MButton)) as MButton;

                button.x = MApplication.instance.worldViewArea.x + sw * (j + 0.5f);
                button.y = MApplication.instance.worldViewArea.yMax - backBtnSize - sh * (i + 0.5f);
            }
        }
    }

    /// <summary>
    /// The back key always returns to the menu, even while the grid is shown.
    /// </summary>
    protected override void OnBackClick()
    {
        base.OnBackClick();
        Application.LoadLevel("Menu");
    }

}
