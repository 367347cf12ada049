/*
 * Plays the game's scenes end to end. Each test loads a scene through load or game, drives it with
 * taps, back presses, a held mouse and hand-built collisions, lets time pass with Program.run, and
 * then checks the objects, fighters and saved profile it finds. All tests share static state:
 * MApplication.instance with its profile and levels, Screen, Time.timeScale and Host.quit. For
 * that reason the assembly attribute turns off parallel runs, and the tests undo what they change,
 * such as Host.quit and the screen size. game sets the level fields before loading, so the Game
 * scene is built for that level.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// One test a job of the game, through the start's scenes and the input a player gives.
public class JobTests
{
    /// <summary>
    /// Registers the scenes, clears Host.quit, loads the level and runs it for 0.1 so the scene's
    /// scripts have had frames before any assertion.
    /// </summary>
    internal static void load(string level)
    {
        Scenes.register();
        // The menu test sets Host.quit through the back key, so a stale true would leak into later
        // loads.
        Host.quit = false;
        Application.LoadLevel(level);
        Program.run(0.1f);
    }

    /// <summary>
    /// Integer division picks the background: level 10 gives CurrentBack 1, and levels 0 to 9 give
    /// 0. The returned Game is the one on the main camera.
    /// </summary>
    internal static Game game(int level)
    {
        MApplication.instance.currentLevel = level;
        MApplication.instance.CurrentBack = level / 10;
        load("Game");
        return Camera.main.GetComponent<Game>();
    }

    /// <summary>
    /// Throws NullReferenceException if no object has that name or it lacks FighterParams.
    /// </summary>
    internal static FighterParams fighter(string name)
    {
        return GameObject.Find(name).GetComponent<FighterParams>();
    }

    /// <summary>
    /// Looks only at direct children of the fighter; a missing name throws.
    /// </summary>
    internal static GameObject part(FighterParams fighter, string name)
    {
        return fighter.transform.FindChild(name).gameObject;
    }

    // Delivers a contact as the physics engine would.
    internal static void hit(GameObject part, GameObject by, float speed)
    {
        Collision2D coll = new Collision2D();
        coll.gameObject = by;
        coll.contacts = new ContactPoint2D[1];
        // Only one contact is filled, with its normal along +x and the relative velocity along x.
        // The damage asserts below therefore depend only on speed and on which parts touch.
        coll.contacts[0].normal = new Vector2(1, 0);
        coll.relativeVelocity = new Vector2(speed, 0);
        part.SendMessage("OnCollisionEnter2D", coll);
    }

    /// <summary>
    /// Reads a private instance field by reflection; a misspelt name makes GetField return null and
    /// GetValue then throws.
    /// </summary>
    internal static object field(object target, string name)
    {
        return target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(target);
    }

    [Fact]
    public void MenuOpensLevelsAsksForSettingsAndQuits()
    {
        // Besides the buttons, the menu layout is checked: the logo sits above y 3 and the two
        // figures stand outside x ±5.
        load("Menu");
        Assert.True(GameObject.Find("Logo").transform.position.y > 3);
        Assert.True(GameObject.Find("Pers_left").transform.position.x < -5 && GameObject.Find("Pers_right").transform.position.x > 5);
        // The settings button keeps the menu open and only plays UpSnd.
        Program.tap("SettingsBtn");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.True(GameObject.Find("UpSnd").audio.isPlaying);
        Program.tap("PlayBtn");
        Assert.Equal("Levels", Application.loadedLevelName);
        // PlayBtn left the scene on Levels, so the menu is loaded again before testing the back
        // key, which should quit from the menu.
        load("Menu");
        Program.back();
        Assert.True(Host.quit);
        // Clears the flag so the next test does not start with quit set.
        Host.quit = false;
    }

    [Fact]
    public void LevelsShowsAreaTilesStartsGameAndGoesBack()
    {
        // Two stars on level 0 unlock only the first area. Area2 gets no working collider and
        // Area3 shows the locked sprite.
        MApplication.instance.profile.setStars(0, 2);
        load("Levels");
        Assert.False(GameObject.Find("Area2").GetComponent<BoxCollider2D>().enabled);
        Assert.Equal("locked", GameObject.Find("Area3").GetComponent<SpriteRenderer>().sprite.name);
        // Tapping an area replaces the area tiles with ten level tiles. With two stars saved on
        // level 0, the first tile shows two stars and the tenth tile is disabled.
        Program.tap("Area1");
        Assert.Null(GameObject.Find("Area1"));
        Object[] tiles = Object.FindObjectsOfType(typeof(MLevelButton));
        Assert.Equal(10, tiles.Length);
        MLevelButton first = (MLevelButton)tiles[0];
        Assert.Equal("1", first.GetComponentInChildren<MLabel>().text);
        Assert.True(first.enable && first.stars[1].enabled && !first.stars[2].enabled);
        Assert.False(((MLevelButton)tiles[9]).enable);
        float x = first.x;
        // A wider screen must move the tiles. The size is restored at once because Screen is
        // static and shared with later tests.
        Screen.SetResolution(1000, 480, false);
        Program.run(0.04f);
        Screen.SetResolution(800, 480, false);
        Assert.NotEqual(x, first.x);
        // The first back press returns from the level tiles to the areas, and the second returns
        // to the menu.
        Program.tap("BackBtn");
        Assert.NotNull(GameObject.Find("Area1"));
        Program.tap("BackBtn");
        Assert.Equal("Menu", Application.loadedLevelName);
        load("Levels");
        Program.tap("Area1");
        // The tile labelled 1 starts level 0, so labels count from one and currentLevel counts
        // from zero.
        Program.tap("1");
        Assert.Equal("Game", Application.loadedLevelName);
        Assert.Equal(0, MApplication.instance.currentLevel);
        load("Levels");
        Program.back();
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void GameSetsUpArenaFightersAndButtons()
    {
        // Level 10 gives two AI fighters, so three FighterParams exist counting the player. The
        // arena is 30 wide, the Left wall stands at xMin and the Top wall at yMax.
        Game g = game(10);
        Rect arena = MApplication.instance.Arena;
        Assert.Equal(30, arena.width, 3);
        Assert.Equal(arena.xMin, g.Left.transform.position.x, 3);
        Assert.Equal(arena.yMax, g.Top.transform.position.y, 3);
        Assert.Equal(2, g.NUM_AI);
        Assert.Equal(3, Object.FindObjectsOfType(typeof(FighterParams)).Length);
        FighterParams ai = fighter("AIRagdoll");
        Assert.True(ai.isAI && !fighter("PlayerRagdoll").isAI);
        Assert.Equal(3, ai.maxSpeed);
        Assert.Equal(1.5f, ai.armor);
        // The pause button must land in the top right of the GUI camera's viewport, above 0.9
        // across and 0.85 up.
        Vector3 pause = g.GUICamera.WorldToViewportPoint(g.PauseBtn.transform.position);
        Assert.True(pause.x > 0.9f && pause.y > 0.85f);
        Assert.True(g.HandBtn.y > g.FootBtn.y);
        // Hand and foot buttons start disabled and are enabled once five seconds have run.
        Assert.False(g.HandBtn.enable || g.FootBtn.enable);
        Program.run(5);
        Assert.True(g.HandBtn.enable && g.FootBtn.enable);
    }

    [Fact]
    public void DragPullsThePlayerAndDrawsALine()
    {
        Game g = game(0);
        Transform body = fighter("PlayerRagdoll").transform.FindChild("body");
        Vector3 start = body.position;
        // The drag point is 3 world units right of the body, turned into screen pixels.
        Vector3 point = Camera.main.WorldToScreenPoint(start + new Vector3(3, 0, 0));
        Host.SetMouse(point, true);
        Program.run(0.2f);
        Assert.True(body.position.x > start.x);
        LineRenderer line = GameObject.Find("line").GetComponent<LineRenderer>();
        Assert.True(line.enabled);
        // Releasing the mouse hides the line.
        Host.SetMouse(point, false);
        Program.run(0.04f);
        Assert.False(line.enabled);
        Host.SetMouse(point, true);
        Program.run(0.04f);
        // Moving a held press to screen x -10, left of the view, leaves the line hidden.
        Host.SetMouse(new Vector3(-10, point.y, 0), true);
        Program.run(0.04f);
        Assert.False(line.enabled);
        // A press held on the hand button must not start a drag line.
        Program.hold(g.GUICamera.WorldToScreenPoint(g.HandBtn.transform.position), 0.1f);
        Assert.False(line.enabled);
    }

    [Fact]
    public void HandAndFootSpinForFiveSecondsThenLockBack()
    {
        Game g = game(0);
        FighterParams player = fighter("PlayerRagdoll");
        // This tap comes before five seconds have passed, so the disabled button leaves the motors
        // off.
        Program.tap("HandBtn");
        Assert.False(player.lefthand.useMotor);
        Program.run(5);
        Program.tap("HandBtn");
        Program.tap("FootBtn");
        // After five seconds, both taps set all four limb joints spinning at -1000, play the fist
        // sound and disable the hand button.
        Assert.True(player.lefthand.useMotor && player.righthand.useMotor && player.leftleg.useMotor && player.rightleg.useMotor);
        Assert.Equal(-1000, player.lefthand.motor.motorSpeed);
        Assert.True(player.fistSnd.audio.isPlaying && !g.HandBtn.enable);
        // With jointAngle 400 when the spin ends after 5.2 s, the motors stop and limits come back
        // with a minimum of 330.
        player.lefthand.jointAngle = 400;
        Program.run(5.2f);
        Assert.False(player.lefthand.useMotor || player.rightleg.useMotor);
        Assert.True(player.lefthand.useLimits);
        Assert.Equal(330, player.lefthand.limits.min);
        Assert.True(g.HandBtn.enable);
    }

    [Fact]
    public void LimbHitsDamageShieldsBlockWallsCostOneAndTheBeatenFade()
    {
        Game g = game(0);
        FighterParams player = fighter("PlayerRagdoll"), ai = fighter("AIRagdoll");
        GameObject head = part(player, "head"), aiHand = part(ai, "lefthand");
        // A speed-10 hit from the AI's hand on the head leaves health at 97.5 and draws the head's
        // bar with a nonzero height.
        hit(head, aiHand, 10);
        Assert.Equal(97.5f, player.health, 3);
        Assert.True(g.PunchSnd[0].audio.isPlaying);
        Assert.True(head.transform.FindChild("bar").GetComponent<SpriteRenderer>().sprite.rect.height > 0);
        ai.isPower = true;
        // With isPower on, the same hit costs 5 instead of 2.5 (97.5 to 92.5) and uses up the
        // power.
        hit(head, aiHand, 10);
        Assert.Equal(92.5f, player.health, 3);
        Assert.False(ai.isPower);
        player.isShield = true;
        // A shield takes the whole hit and is used up.
        hit(head, aiHand, 10);
        Assert.Equal(92.5f, player.health, 3);
        Assert.False(player.isShield);
        // A hit on the player's own hand is blocked and plays the block sound.
        hit(part(player, "lefthand"), aiHand, 10);
        Assert.Equal(92.5f, player.health, 3);
        Assert.True(g.BlockSnd.audio.isPlaying);
        // Touching the Left wall at speed 0 costs exactly 1, from 92.5 to 91.5.
        hit(part(player, "body"), g.Left.gameObject, 0);
        Assert.Equal(91.5f, player.health, 3);
        // A speed-1000 kick knocks the AI out: its hand joint goes off, and after 2.2 s its head
        // child is gone.
        hit(part(ai, "body"), part(player, "rightleg"), 1000);
        Assert.False(ai.lefthand.enabled);
        Program.run(2.2f);
        Assert.Null(ai.transform.FindChild("head"));
    }

    [Fact]
    public void AIStandsThenSwitchesStrategyAndPushesTowardItsTarget()
    {
        game(0);
        FighterParams player = fighter("PlayerRagdoll");
        GameObject head = part(fighter("AIRagdoll"), "head");
        AIscript ai = head.GetComponent<AIscript>();
        Program.run(1);
        // For the first second the AI head stays still, with a velocity magnitude of 0.
        Assert.Equal(0, head.rigidbody2D.velocity.magnitude, 3);
        // Being hit wakes the AI. It picks strategy 0, 1 or 2, with 1.8 to 3 seconds for it, and
        // starts moving.
        hit(head, part(player, "leftleg"), 0);
        Program.run(0.1f);
        Assert.InRange((int)field(ai, "strategy"), 0, 2);
        Assert.InRange((float)field(ai, "timeforstrategy"), 1.8f, 3);
        Assert.True(head.rigidbody2D.velocity.magnitude > 0);
        // StartRotation forces strategy 3, which must give way to another within 2.1 s.
        ai.StartRotation(0);
        Assert.Equal(3, (int)field(ai, "strategy"));
        Program.run(2.1f);
        Assert.NotEqual(3, (int)field(ai, "strategy"));
    }

    [Fact]
    public void PrizesAppearPulseGiveTheirEffectAndVanish()
    {
        game(0);
        FighterParams player = fighter("PlayerRagdoll");
        // Ten seconds of play spawn a prize inside the arena, and its scale changes between frames
        // as it pulses.
        Program.run(10);
        prizescript prize = (prizescript)Object.FindObjectsOfType(typeof(prizescript))[0];
        Assert.True(MApplication.instance.Arena.Contains(prize.transform.position));
        float scale = prize.transform.localScale.x;
        Program.run(0.1f);
        Assert.NotEqual(scale, prize.transform.localScale.x);
        // A wall's collider entering the trigger must not collect the prize.
        prize.gameObject.SendMessage("OnTriggerEnter2D", Camera.main.GetComponent<Game>().Left);
        Assert.True(prize.gameObject.activeSelf);
        // Taking 5 damage first makes the heal visible: a heal prize restores 100, and any other
        // kind leaves 95.
        player.hit(5);
        string kind = prize.GetComponent<SpriteRenderer>().sprite.name;
        prize.gameObject.SendMessage("OnTriggerEnter2D", part(player, "leftleg").GetComponent<BoxCollider2D>());
        Assert.False(prize.gameObject.activeSelf);
        Assert.Equal(kind == "heal" ? 100 : 95, player.health);
        Assert.Equal(kind == "shield", player.isShield);
        Assert.Equal(kind == "power", player.isPower);
        // Waits in 0.02 steps, at most 600 of them (12 s), for the next prize to appear.
        for (int i = 0; i < 600 && Object.FindObjectsOfType(typeof(prizescript)).Length == 0; i++)
            Program.run(0.02f);
        prize = (prizescript)Object.FindObjectsOfType(typeof(prizescript))[0];
        // Left alone for 10.04 s, the prize deactivates.
        Program.run(10.04f);
        Assert.False(prize.gameObject.activeSelf);
    }

    [Fact]
    public void CameraFollowsThePlayerInsideTheArena()
    {
        game(0);
        Program.run(1);
        Transform body = fighter("PlayerRagdoll").transform.FindChild("body");
        // Moving the body to x 12 pushes the camera against the arena edge. The camera's x is then
        // CameraRect.xMax less half the view width, orthographicSize times aspect.
        body.position = new Vector3(12, body.position.y, 0);
        Program.run(0.1f);
        Assert.Equal(MApplication.instance.CameraRect.xMax - Camera.main.orthographicSize * Camera.main.aspect, Camera.main.transform.position.x, 3);
        load("Menu");
        // In the menu a mainRagdoll at x 5 puts the camera 0.2 of worldViewArea's width left of
        // it.
        GameObject doll = new GameObject("doll");
        doll.AddComponent<mainRagdoll>();
        doll.transform.position = new Vector3(5, 0, 0);
        Program.run(0.04f);
        Assert.Equal(5 - MApplication.instance.worldViewArea.width * 0.2f, Camera.main.transform.position.x, 3);
    }

    [Fact]
    public void KnockingOutTheAIsWinsAndKnockingOutThePlayerLoses()
    {
        // maxLevel 0 shows the win unlocking the next level. After the player has taken 30 damage,
        // the win gives level 0 two stars and raises maxLevel to 1.
        MApplication.instance.profile.maxLevel = 0;
        Game g = game(0);
        fighter("PlayerRagdoll").hit(30);
        fighter("AIRagdoll").hit(1000);
        Program.run(0.1f);
        Assert.True(g.finish.activeSelf);
        Assert.Equal("You win!", g.finish.GetComponent<MFinish>().label.text);
        Assert.Equal(2, MApplication.instance.profile.getStars(0));
        Assert.Equal(1, MApplication.instance.profile.maxLevel);
        Program.tap("LevelsBtn");
        Assert.Equal("Levels", Application.loadedLevelName);
        // Winning level 0 must not lower a higher maxLevel.
        MApplication.instance.profile.maxLevel = 5;
        game(0);
        fighter("AIRagdoll").hit(1000);
        Program.run(0.1f);
        Assert.Equal(5, MApplication.instance.profile.maxLevel);
        g = game(0);
        fighter("PlayerRagdoll").hit(1000);
        Program.run(0.1f);
        Assert.Equal("You lose!", g.finish.GetComponent<MFinish>().label.text);
        // Replay starts a fresh Game that is not finished.
        Program.tap("ReplayBtn");
        Assert.False(Camera.main.GetComponent<Game>().isfinished);
        fighter("PlayerRagdoll").hit(1000);
        Program.run(0.1f);
        Program.tap("MenuBtn");
        Assert.Equal("Menu", Application.loadedLevelName);
        game(0);
        fighter("PlayerRagdoll").hit(1000);
        Program.run(0.1f);
        // The back key on the finish screen goes to the levels.
        Program.back();
        Assert.Equal("Levels", Application.loadedLevelName);
    }

    [Fact]
    public void PauseFreezesTheGameUntilResumed()
    {
        Game g = game(0);
        // Pausing shows the panel labelled Pause and plays UpSnd; three seconds of play then leave
        // the AI head's height unchanged.
        Program.tap("PauseBtn");
        Assert.True(g.pause.activeSelf);
        Assert.True(GameObject.Find("UpSnd").audio.isPlaying);
        Assert.Equal("Pause", g.pause.GetComponent<MPause>().label.GetComponent<MLabel>().text);
        Transform head = fighter("AIRagdoll").transform.FindChild("head");
        Vector3 position = head.position;
        Program.run(3);
        Assert.Equal(position.y, head.position.y);
        Program.tap("ResumeBtn");
        Assert.False(g.pause.activeSelf);
        Program.run(3);
        Assert.NotEqual(position.y, head.position.y);
        // The back key toggles the pause panel on and off.
        Program.back();
        Assert.True(g.pause.activeSelf);
        Program.back();
        Assert.False(g.pause.activeSelf);
        Program.tap("PauseBtn");
        Program.tap("ReplayBtn");
        // Replay from the pause destroys the old Game. The == here is Object's, so a destroyed
        // Game compares equal to null, and timeScale is back to 1.
        Assert.True(g == null);
        Assert.Equal(1, Time.timeScale);
        Program.tap("PauseBtn");
        Program.tap("MenuBtn");
        Assert.Equal("Menu", Application.loadedLevelName);
        Assert.Equal(1, Time.timeScale);
    }
}
