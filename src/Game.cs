/*
 * Runs one fight level. InitGui loads the background, matches the popup and GUI cameras to the
 * main camera, and places the pause, hand and foot buttons. It then spawns the player's ragdoll
 * and NUM_AI AI ragdolls from the current level's item list, and builds walls around the arena.
 * OnUpdate spawns pooled prizes at random intervals and scrolls the main camera to keep the
 * player's body away from the view edges. It ends the fight through Complete once NUM_AI or
 * NUM_PLAYER drops to zero or below. Complete acts only on its first call: it shows the finish
 * popup and, on a win, saves stars and unlocks the next level.
 */
using UnityEngine;
using System.Collections.Generic;

public class Game : MScene
{
    /// <summary>
    /// Fraction of the viewport used as a margin: when the player's viewport position enters it,
    /// the camera scrolls. InitGui also uses it as the fighters' spawn height, as a fraction of
    /// screen height.
    /// </summary>
    private const float border = 0.3f;

    public bool sortByLayer = true;

    public Camera PopupCamera;
    public Camera GUICamera;
    public GameObject pause;
    public GameObject finish;

    public MButton PauseBtn;
    public MButton HandBtn;
    public MButton FootBtn;

    public MSound WinSnd;
    public MSound LoseSnd;
    public MSound[] PunchSnd;
    public MSound BlockSnd;

    /// <summary>
    /// Set only by Complete. Once true, OnUpdate does nothing and the back key loads the level
    /// list.
    /// </summary>
    private bool _isfinished = false;
    public bool isfinished { get { return _isfinished; } }

    /// <summary>
    /// OnUpdate treats NUM_AI &lt;= 0 as a win and NUM_PLAYER &lt;= 0 as a loss; InitGui sets both
    /// from the level data.
    /// </summary>
    public int NUM_AI;
    public int NUM_PLAYER;

    public BoxCollider2D Left;
    public BoxCollider2D Right;
    public BoxCollider2D Top;
    public BoxCollider2D Bottom;

    public GameObject ArenaBack;

    /// <summary>
    /// Playable rectangle between the wall colliders. Its bottom sits 10% of the background height
    /// above MApplication.instance.Arena's bottom.
    /// </summary>
    public Rect Arena;

    public GameObject PlayersChar;
    private FighterParams playerfighter;
    private GameObject AIChar;

    public GameObject Char;

    private Vector3 CameraPos;
    private Vector3 ObjectPos;
    bool camMoved;
    /// <summary>
    /// While true, the camera glides a fixed step per frame. It is cleared the first time the
    /// camera hits a CameraRect edge, or on a frame when the camera does not move. After that, the
    /// camera jumps to hold the player exactly at the margin.
    /// </summary>
    private bool startMoving = true;
    private float borderBottom;
    private float cameraHalfWidth;
    private float cameraHalfHeight;

    public Sprite[] prizeimg;

    /// <summary>
    /// Inactive prizes wait here; active ones are tracked in usingprize so new prizes can avoid
    /// overlapping them.
    /// </summary>
    private Stack<GameObject> prizepool;
    private List<GameObject> usingprize;
    /// <summary>
    /// Countdown in seconds to the next prize. InitGui replaces the starting 100 with a random
    /// value between minprizetime and maxprizetime.
    /// </summary>
    private float timetonextprize = 100;
    private float minprizetime = 5;
    private float maxprizetime = 10;

    private Rect prizeplace;

    /// <summary>
    /// Builds one inactive prize: a sprite on the "main" sorting layer, a trigger collider, and a
    /// kinematic rigidbody with no gravity, so it only reports contacts. It also gets a prizescript
    /// holding the prize sprite array.
    /// </summary>
    private void addtopool() {
        GameObject prize = new GameObject("prize");

        SpriteRenderer image  = prize.AddComponent<SpriteRenderer>();
        image.sortingLayerName = "main";
        prize.AddComponent<BoxCollider2D>().isTrigger = true;
        Rigidbody2D body = prize.AddComponent<Rigidbody2D>();
        body.isKinematic = true;
        body.gravityScale = 0;
        
        prize.AddComponent<prizescript>().img = prizeimg;
        prize.SetActive(false);
        prizepool.Push(prize);
    }

    /// <summary>
    /// Never fails when the pool is empty, because it creates a prize first. The returned prize is
    /// active and already listed in usingprize.
    /// </summary>
    private GameObject getfrompool() {
        if (prizepool.Count == 0) {
            addtopool();
        }
        GameObject prize = prizepool.Pop();
        prize.GetComponent<SpriteRenderer>().sortingOrder = 1;
        usingprize.Add(prize);
        prize.SetActive(true);
        return prize;
    }

    /// <summary>
    /// Undoes getfrompool: the prize leaves usingprize, goes back on the stack and is hidden.
    /// </summary>
    public void returntopool(GameObject go) {
        usingprize.Remove(go);
        prizepool.Push(go);
        go.SetActive(false);
    }

    /// <summary>
    /// Treats v1 and v2 as centres of two boxes with the same half-size, and reports overlap unless
    /// they are separated on some axis. Touching counts as overlap. Example with size (1,1): x 0
    /// and x 2 touch and intersect; x 0 and x 2.5 do not, since 1 &lt; 1.5.
    /// </summary>
    bool checkintersect(Vector2 v1, Vector2 v2, Vector2 size) {
        if (v1.x - size.x > v2.x + size.x || 
            v1.x + size.x < v2.x - size.x || 
            v1.y - size.y > v2.y + size.y || 
            v1.y + size.y < v2.y - size.y) {
            return false;
        }
        return true;
    }

    /// <summary>
    /// Places a new prize by rejection sampling: random points inside prizeplace are drawn until
    /// none of the boxes in usingprize overlaps. The new prize is already in usingprize, so its own
    /// current position is part of that check.
    /// </summary>
    private void newprize() {
        GameObject prize = getfrompool();
        // Integer Random.Range excludes the upper bound, so num is 0, 1 or 2.
        int num = Random.Range(0, 3);
        bool again = true;
        Vector2 result = new Vector2();
        // Every prize uses the half-size of the first sprite, so prizeimg must contain at least
        // one sprite.
        Vector2 size = prizeimg[0].bounds.extents;
        while (again) {
            result = new Vector2(Random.Range(prizeplace.xMin, prizeplace.xMax),
                                 Random.Range(prizeplace.yMin, prizeplace.yMax));
            again = false;
            foreach (GameObject t in usingprize) {
                if (checkintersect(result, t.transform.position, size)) {
                    again = true;
                    break;
                }
            }
        }
        prize.GetComponent<prizescript>().init(result, num);
    }

    public void deleteprize(GameObject deletingprize) {
        returntopool(deletingprize);
    }

    float deleteitem = 10;

    /// <summary>
    /// Order matters here. The cameras are matched before the buttons are placed from GUICamera's
    /// view. The player is created before the AIs, which need the player's head. The walls must
    /// exist before Arena and prizeplace are derived from them.
    /// </summary>
    protected override void InitGui() {
        base.InitGui();

        // Levels stores the chosen area index in CurrentBack, so area 0 loads "back_1".
        ArenaBack.GetComponent<SpriteRenderer>().sprite = Resources.Load<Sprite>("backgrounds/back_" + (MApplication.instance.CurrentBack + 1).ToString());

        // With a banner, the bottom scroll margin grows by the banner's height as a fraction of
        // the scaled screen height.
        borderBottom = (MApplication.instance.hasBanner ?
            border + (MBanner.height / (Screen.height * MApplication.instance.scaleFactor)) :
            border);

        if (PopupCamera != null) {
            PopupCamera.orthographicSize = Camera.main.orthographicSize;
            PopupCamera.aspect = Camera.main.aspect;
            PopupCamera.pixelRect = Camera.main.pixelRect;
        }

        if (GUICamera != null) {
            GUICamera.orthographicSize = Camera.main.orthographicSize;
            GUICamera.aspect = Camera.main.aspect;
            GUICamera.pixelRect = Camera.main.pixelRect;
        }

        Vector3 vector = new Vector3();
        // Pause button goes in the GUI camera's top-right corner, inset by 1.1 times its
        // half-size.
        vector.x = GUICamera.orthographicSize * GUICamera.aspect - PauseBtn.renderer.bounds.extents.x * 1.1f;
        vector.y = GUICamera.orthographicSize - PauseBtn.renderer.bounds.extents.y * 1.1f;
        vector.z = 10;
        PauseBtn.gameObject.transform.localPosition = vector;
        PauseBtn.onDown = (MButton a) => { getSound("DownSnd").play(); };
        PauseBtn.onClick = (MButton a) => { getSound("UpSnd").play(); showPause(); };

        // Bottom-right screen corner, raised by the banner height when a banner is shown,
        // converted into GUI camera local space. The foot button is inset from this corner, and
        // the hand button is stacked above it.
        vector = GUICamera.transform.InverseTransformPoint(GUICamera.ScreenToWorldPoint(new Vector3(Screen.width, MApplication.instance.hasBanner ? MBanner.height : 0, 0)));
        vector.x -= FootBtn.renderer.bounds.extents.x * 1.1f;
        vector.y += FootBtn.renderer.bounds.extents.y * 1.1f;
        vector.z = 10;
        FootBtn.gameObject.transform.localPosition = vector;
        vector.y = FootBtn.transform.localPosition.y + FootBtn.renderer.bounds.extents.y + HandBtn.renderer.bounds.extents.y * 1.5f;
        HandBtn.gameObject.transform.localPosition = vector;
     
        NUM_PLAYER = 1;

        NUM_AI = MApplication.instance.currentLevelInfo.ais;
        pause.SetActive(false);
        finish.SetActive(false);


        // Splits the screen width into two slots per fighter. The player spawns at StepX and AI i
        // at (2(i+1)+1)·StepX. Example with NUM_AI = 2: StepX = 1/6, so the player stands at 1/6
        // of the width and the AIs at 3/6 and 5/6.
        float StepX = 1f / ((NUM_PLAYER + NUM_AI) * 2);

        MApplication.instance.Arena = new Rect(
            ArenaBack.renderer.bounds.min.x,
            ArenaBack.renderer.bounds.min.y,    
            ArenaBack.renderer.bounds.size.x,
            ArenaBack.renderer.bounds.size.y);

        // The camera may travel over the whole arena. With a banner, its limit also reaches down
        // by the banner's height in world units, so the banner does not hide the arena floor.
        MApplication.instance.CameraRect = new Rect(MApplication.instance.Arena);

        if (MApplication.instance.hasBanner)
        {
            float bannerHeight = Camera.main.ScreenToWorldPoint(new Vector3(0.0f, MBanner.height, 0.0f)).y - Camera.main.ScreenToWorldPoint(new Vector3(0.0f, 0.0f, 0.0f)).y;
            MApplication.instance.CameraRect.yMin -= bannerHeight;
        }

        // Copies the item list, so the removals below leave the level data untouched. Each
        // "player" item creates a player, and the last one wins PlayersChar and playerfighter.
        List<ItemInfo> infoitemscopy = MApplication.instance.currentLevelInfo.items.GetRange(0, MApplication.instance.currentLevelInfo.items.Count);
        List<ItemInfo> playeritems = new List<ItemInfo>();

        foreach (ItemInfo iitem in infoitemscopy)
            if (iitem.chartype == "player")
            {
                Debug.Log("char: " + iitem.chartype + " maxSpeed: " + iitem.maxSpeed + " stren: " + iitem.strenght + "armor: " + iitem.armor);
                // PlayersChar is the ragdoll's "body" child; FighterParams lives on its parent.
                PlayersChar = CreateChar(true).transform.FindChild("body").gameObject;

                Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * StepX, Screen.height * border, 0));
                pos.z = 0;
                PlayersChar.transform.position = pos;

                SetParams(PlayersChar.transform.parent.gameObject.GetComponent<FighterParams>(), 
                    false, 
                    iitem.maxSpeed,
                    iitem.strenght,
                    iitem.armor); 

                playerfighter = PlayersChar.transform.parent.gameObject.GetComponent<FighterParams>();
                // Each fighter gets its own layer, Ragdoll0 for the player and RaggdollN for AI
                // N-1, applied to the ragdoll's direct children.
                RagdollToLayer(PlayersChar.transform.parent.gameObject, "Ragdoll0");

                HandBtn.onDown = (MButton a) => { getSound("DownSnd").play(); };
                HandBtn.onClick = (MButton a) => { 
                    getSound("UpSnd").play();
                    playerfighter.startarm();
                    HandBtn.gameObject.GetComponent<delayedButton>().PushTheButton();
                };

                FootBtn.onDown = (MButton a) => { getSound("DownSnd").play(); };
                FootBtn.onClick = (MButton a) => { 
                    getSound("UpSnd").play();
                    playerfighter.startleg();
                    FootBtn.gameObject.GetComponent<delayedButton>().PushTheButton();
                };

                playeritems.Add(iitem);
            }
        // After this, the copy holds only non-player items, which the AI loop consumes in order.
        if (playeritems.Count > 0)
            foreach (ItemInfo item in playeritems)
            {
                infoitemscopy.Remove(item);
            }
        playeritems.Clear();
        playeritems = null;
        
        // Each AI takes the first remaining item and removes it, so the level needs at least
        // NUM_AI non-player items.
        GameObject[] AIs = new GameObject[NUM_AI];
        for (int i = 0; i < NUM_AI; i++)
        {
            Debug.Log(infoitemscopy.ToString());
            ItemInfo info = infoitemscopy[0];
            AIs[i] = CreateChar(false);

            Vector3 pos = Camera.main.ScreenToWorldPoint(new Vector3(Screen.width * ((i + 1) * 2 + 1) * StepX, Screen.height * border, 0));
            pos.z = 0;
            AIs[i].transform.position = pos;
            AIs[i].SetActive(true);
            Debug.Log(i.ToString());
            // Every AI is given the player's head as its target.
            AIs[i].GetComponentInChildren<AIscript>().PlayersHead = PlayersChar.transform.parent.FindChild("head").gameObject;
            RagdollToLayer(AIs[i], "Ragdoll" + (i + 1).ToString());
            SetParams(AIs[i].GetComponent<FighterParams>(), 
                true, 
                info.maxSpeed, 
                info.strenght,
                info.armor);
            infoitemscopy.RemoveAt(0);
                
        }

        // Half the main camera's view in world units, used to clamp the camera centre against
        // CameraRect.
        cameraHalfWidth = Camera.main.orthographicSize * Camera.main.aspect;
        cameraHalfHeight = Camera.main.orthographicSize;


        // Four thin colliders on the arena edges. The bottom one is raised by 10% of the arena
        // height.
        Left.gameObject.transform.position = new Vector3(MApplication.instance.Arena.xMin, MApplication.instance.Arena.center.y, 0);
        Left.size = new Vector2(0.1f, MApplication.instance.Arena.height);

        Right.gameObject.transform.position = new Vector3(MApplication.instance.Arena.xMax, MApplication.instance.Arena.center.y, 0);
        Right.size = new Vector2(0.1f, MApplication.instance.Arena.height);

        Top.gameObject.transform.position = new Vector3(MApplication.instance.Arena.center.x, MApplication.instance.Arena.yMax, 0);
        Top.size = new Vector2(MApplication.instance.Arena.width, 0.1f);

        Bottom.gameObject.transform.position = new Vector3(MApplication.instance.Arena.center.x, MApplication.instance.Arena.yMin + MApplication.instance.Arena.height * 0.1f, 0);
        Bottom.size = new Vector2(MApplication.instance.Arena.width, 0.1f);

        Arena = new Rect(Left.gameObject.transform.position.x,
            Bottom.gameObject.transform.position.y,
            Right.gameObject.transform.position.x - Left.gameObject.transform.position.x,
            Top.gameObject.transform.position.y - Bottom.gameObject.transform.position.y);

        // Both attack buttons get the same PushTheButton call that a click makes, before the fight
        // starts.
        HandBtn.gameObject.GetComponent<delayedButton>().PushTheButton();
        FootBtn.gameObject.GetComponent<delayedButton>().PushTheButton();

        prizepool = new Stack<GameObject>();
        usingprize = new List<GameObject>();

        timetonextprize = Random.Range(minprizetime, maxprizetime);

        // Prizes spawn only in the inner 80% of Arena, with 10% left on each side.
        prizeplace.Set(Arena.xMin + Arena.width * 0.1f, Arena.yMin + Arena.height * 0.1f, Arena.width * 0.8f, Arena.height * 0.8f);
    }

    /// <summary>
    /// Clones the Char template and activates it. The isAI flag set here is set again later by
    /// SetParams.
    /// </summary>
    GameObject CreateChar(bool isPlayer)
    {
        GameObject add = Instantiate(Char) as GameObject;
        add.SetActive(true);
        if (isPlayer)
        {
            add.GetComponent<FighterParams>().isAI = false;
            add.name = "PlayerRagdoll";
        }
        else {
            add.GetComponent<FighterParams>().isAI = true;
            add.name = "AIRagdoll";
        }
        return add;
    }
    /// <summary>
    /// Only direct children are moved to the layer; deeper descendants keep theirs.
    /// </summary>
    void RagdollToLayer(GameObject Ragdoll, string RagdollLayerName) {
        int size = Ragdoll.transform.childCount;
        for (int i = 0; i < size; i++) {
            Ragdoll.transform.GetChild(i).gameObject.layer = LayerMask.NameToLayer(RagdollLayerName);
        }
    }
    void SetParams(FighterParams fighter, bool IsAI, float maxSpeed, float strenght, float armor)
    {
        fighter.isAI = IsAI;
        fighter.maxSpeed = maxSpeed;
        fighter.strenght = strenght;
        fighter.armor = armor;

    }

    void showPause()
    {
        // Prevents reopening the pause popup while MPause.shown is set.
        if (MPause.shown) return;

        
        pause.SetActive(true);

        MPause.shown = true;
        MApplication.instance.pause = true;
    }

    void showFinish(string text)
    {
        finish.SetActive(true);
        finish.GetComponent<MFinish>().label.text = text;
    }

    /// <summary>
    /// PlayersChar is cleared even on repeated calls, which stops the camera from following the
    /// player. Stars are saved for currentLevel, and maxLevel only ever grows, to currentLevel + 1
    /// at most.
    /// </summary>
    public void Complete(bool complete, int stars)
    {
        PlayersChar = null;
        if (_isfinished) return;
        _isfinished = true;

        if (complete) {
            playerfighter.playerfinish();
            WinSnd.play();
        }
        else
            LoseSnd.play();
        showFinish(Localization.getText(complete ? "win" : "lose"));

        if (complete)
        {
            MApplication.instance.profile.setStars(MApplication.instance.currentLevel, stars);
            MApplication.instance.profile.maxLevel = Mathf.Max(MApplication.instance.profile.maxLevel, MApplication.instance.currentLevel + 1);
        }
    }

    /// <summary>
    /// The back key has three roles in order: it closes an open pause, leaves to the level list
    /// after the finish, and otherwise opens the pause.
    /// </summary>
    protected override void OnBackClick()
    {
        base.OnBackClick();
        if (MPause.shown)
        {
            MPause.shown = false;
            MApplication.instance.pause = false;
            pause.SetActive(false);
            return;
        }
        else if (_isfinished)
        {
            Application.LoadLevel("Levels");
            return;
        }
        showPause();
    }

    protected override void OnUpdate()
    {
        // While paused or finished, prizes, camera and win checks all stop.
        if (MApplication.instance.pause || _isfinished) return;

        timetonextprize -= Time.deltaTime;
        if (timetonextprize <= 0) {
            newprize();
            timetonextprize = Random.Range(minprizetime, maxprizetime);
        }

        if (PlayersChar != null)
        {
            // Glide step of 0.02 world units per frame, not scaled by Time.deltaTime.
            float speed = 0.002f * 10f;

            CameraPos = gameObject.transform.position;
            ObjectPos = gameObject.camera.WorldToViewportPoint(PlayersChar.transform.position);

            // Left margin case. In jump mode the camera is placed so the player sits exactly at
            // the border. Example: halfWidth 5 and border 0.3 give camera x = player x + 2,
            // putting the player at viewport 0.5 − 2/10 = 0.3.
            if (ObjectPos.x < border && CameraPos.x > MApplication.instance.CameraRect.xMin + cameraHalfWidth)
            {
                if (startMoving)
                    CameraPos.x -= speed;
                else
                    CameraPos.x = PlayersChar.transform.position.x + cameraHalfWidth * 2 * (0.5f - border);

                // Clamps so the view never passes CameraRect. The first clamp while gliding
                // switches the camera to jump mode.
                if (CameraPos.x - cameraHalfWidth < MApplication.instance.CameraRect.xMin) {
                    CameraPos.x = MApplication.instance.CameraRect.xMin + cameraHalfWidth;
                    if (startMoving) startMoving = false;
                }
                
                camMoved = true;
            }
            if (ObjectPos.x > 1 - border && CameraPos.x < MApplication.instance.CameraRect.xMax - cameraHalfWidth)
            {
                if (startMoving)
                    CameraPos.x += speed;
                else
                    CameraPos.x = PlayersChar.transform.position.x - cameraHalfWidth * 2 * (0.5f - border);
                if (CameraPos.x + cameraHalfWidth > MApplication.instance.CameraRect.xMax) {
                    CameraPos.x = MApplication.instance.CameraRect.xMax - cameraHalfWidth;
                    if (startMoving) startMoving = false;
                }
                camMoved = true;
            }

            // The bottom edge uses borderBottom, so the player is kept above the banner.
            if (ObjectPos.y < borderBottom && CameraPos.y > MApplication.instance.CameraRect.yMin + cameraHalfHeight)
            {
                if (startMoving)
                    CameraPos.y -= speed;
                else
                    CameraPos.y = PlayersChar.transform.position.y + cameraHalfHeight * 2 * (0.5f - borderBottom);
                if (CameraPos.y - cameraHalfHeight < MApplication.instance.CameraRect.yMin) {
                    CameraPos.y = MApplication.instance.CameraRect.yMin + cameraHalfHeight;
                    if (startMoving) startMoving = false;
                }
                camMoved = true;
            }

            if (ObjectPos.y > 1 - border && CameraPos.y < MApplication.instance.CameraRect.yMax - cameraHalfHeight)
            {
                if (startMoving)
                    CameraPos.y += speed;
                else
                    CameraPos.y = PlayersChar.transform.position.y - cameraHalfHeight * 2 * (0.5f - border);
                if (CameraPos.y + cameraHalfHeight > MApplication.instance.CameraRect.yMax) {
                    CameraPos.y = MApplication.instance.CameraRect.yMax - cameraHalfHeight;
                    if (startMoving) startMoving = false;
                }
                camMoved = true;
            }

            // The new position is written once, after all four edges have been checked, so a
            // horizontal and a vertical move can combine in one frame.
            if (camMoved) {
                gameObject.transform.position = CameraPos;
                camMoved = false;
            } else if (startMoving) {
                startMoving = false;
            }

        }


        // Stars from the player's remaining health: above 80 gives 3, above 60 gives 2, otherwise
        // 1. Example: 70 gives 2. PlayersChar is still set here, because only Complete clears it
        // and Complete also sets _isfinished.
        if (NUM_AI <= 0 && _isfinished == false)
        {
            int stars = 0;
            float pl_hp = PlayersChar.transform.parent.GetComponent<FighterParams>().health;
            if (pl_hp > 80)
                stars = 3;
            else if (pl_hp > 60)
                stars = 2;
            else 
                stars = 1;
            Complete(true, stars);
        }
        if (NUM_PLAYER <= 0 && _isfinished == false)
        {
            Complete(false, 0);
        }
    }

}
