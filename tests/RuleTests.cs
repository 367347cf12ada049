/*
 * Tests drive the game through the MApplication singleton, the JobTests helpers and Program's tap
 * and run calls, checking level data, disabled buttons, star scoring, banner layout and AI aiming.
 * Tests change shared state (current level, banner height, private AI fields) before loading or
 * stepping the game, so setup order matters.
 */
using System.Reflection;
using UnityEngine;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests
{
    [Fact]
    public void LevelFileHasThirtyLevelsWithOnePlayerAndTheirAIs()
    {
        for (int level = 0; level < 30; level++)
        {
            MApplication.instance.currentLevel = level;
            LevelInfo info = MApplication.instance.currentLevelInfo;
            int players = 0;
            foreach (ItemInfo item in info.items)
                if (item.chartype == "player")
                    players++;
            Assert.Equal(1, players);
            Assert.Equal(info.items.Count - 1, info.ais);
            // AI count rises by one every ten levels: level 25 gives 25/10+1 = 3 AIs, so it needs
            // 4 items.
            Assert.Equal(level / 10 + 1, info.ais);
        }
    }

    [Fact]
    public void DisabledButtonTakesNoPress()
    {
        JobTests.load("Menu");
        GameObject.Find("PlayBtn").GetComponent<MButton>().enable = false;
        Program.tap("PlayBtn");
        Assert.Equal("Menu", Application.loadedLevelName);
    }

    [Fact]
    public void StarsFollowTheHealthSaved()
    {
        // Losing 10 health must save 3 stars and losing 50 must save 1; the 1000 hit ends the
        // fight and run(0.1f) lets the result be stored.
        int[] damage = { 10, 50 };
        int[] stars = { 3, 1 };
        for (int i = 0; i < 2; i++)
        {
            JobTests.game(1);
            JobTests.fighter("PlayerRagdoll").hit(damage[i]);
            JobTests.fighter("AIRagdoll").hit(1000);
            Program.run(0.1f);
            Assert.Equal(stars[i], MApplication.instance.profile.getStars(1));
        }
    }

    [Fact]
    public void BannerKeepsRoomBelowTheButtonsAndTheCamera()
    {
        MBanner.height = 48;
        Game g = JobTests.game(0);
        // Reset right after the game is built, so later tests get no banner while this layout
        // keeps the 48.
        MBanner.height = 0;
        Assert.True(MApplication.instance.CameraRect.yMin < MApplication.instance.Arena.yMin);
        // The button's screen y minus height*24 must stay above the 48-pixel banner.
        Assert.True(g.GUICamera.WorldToScreenPoint(g.FootBtn.transform.position).y - g.FootBtn.height * 24 > 48);
    }

    [Fact]
    public void RoamingAIAimsInsideTheArena()
    {
        Game g = JobTests.game(0);
        AIscript ai = JobTests.part(JobTests.fighter("AIRagdoll"), "head").GetComponent<AIscript>();
        FieldInfo strategy = typeof(AIscript).GetField("strategy", BindingFlags.NonPublic | BindingFlags.Instance);
        FieldInfo time = typeof(AIscript).GetField("timeforstrategy", BindingFlags.NonPublic | BindingFlags.Instance);
        for (int i = 0; i < 300; i++)
        {
            // Strategy 0 with 10 seconds and zero velocity is forced before each of the 300 steps,
            // so the aim must stay inside the middle 80% of the arena's width.
            strategy.SetValue(ai, 0);
            time.SetValue(ai, 10f);
            ai.rigidbody2D.velocity = Vector2.zero;
            Program.run(0.02f);
            Vector2 aim = (Vector2)JobTests.field(ai, "rectcenter");
            Assert.InRange(aim.x, g.Arena.xMin + g.Arena.width * 0.1f, g.Arena.xMax - g.Arena.width * 0.1f);
        }
    }
}
