/*
 * Tests the level map: PlayerSelect nodes showing lock, stars and digits; the camera moving to the
 * last unlocked level; the Arrow and wave objects marking it; and getdatagame unlocking level one.
 * Level builds a node from stored progress, and the tests read its parts through Shown and Digit.
 * The constructor resets the two statics that the shared base setup leaves alone.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class MapTests : SceneTest
{
    readonly Sprite[] digits = Enumerable.Range(0, 10).Select(d => new Sprite()).ToArray();

    public MapTests()
    {
        GridManager.LEVEL_SELECTED = 0;
        MapManager.unlocknewlevel = false;
        Make<CameraMovement>(c =>
        {
            (c.gameObject.tag, c.transform.position) = ("MainCamera", new Vector3(0, 0, -10));
            (c.limitMinX, c.limitMaxX, c.limitMaxY) = (-2, 2, 20);
            c.gameObject.AddComponent<Camera>();
        });
        // Arrow and wave are found by name in the tests, so they must exist before any node's
        // first frame.
        new GameObject("wave");
        new GameObject("Arrow");
    }

    // Stars -1: the level is locked.
    PlayerSelect Level(int number, float x, int stars = -1)
    {
        // Writing the prefs marks the level active with its star count; a locked level writes
        // nothing.
        if (stars >= 0)
        {
            PlayerPrefs.SetInt("activelevel" + number, 1);
            PlayerPrefs.SetInt("totalstar" + number, stars);
        }
        GameObject node = new GameObject("Level (" + number + ")");
        // Nodes sit at (x, 10x, 0); for example, level 2 at x 3 lies at (3, 30, 0), beyond the
        // camera limits.
        node.transform.position = new Vector3(x, x * 10, 0);
        // The collider starts disabled so the tests can see that an unlocked node turns it on.
        node.AddComponent<CircleCollider2D>().enabled = false;
        PlayerSelect level = node.AddComponent<PlayerSelect>();
        level.level = number;
        level.number = digits;
        // The ten hidden parts are assigned in the order of the two tuple lines that follow.
        GameObject[] parts = Enumerable.Range(0, 10).Select(i => Hidden()).ToArray();
        (level.active, level.star1, level.star2, level.star3, level.starblack1) = (parts[0], parts[1], parts[2], parts[3], parts[4]);
        (level.starblack2, level.starblack3, level.number1, level.number2, level.number3) = (parts[5], parts[6], parts[7], parts[8], parts[9]);
        return level;
    }

    static bool[] Shown(PlayerSelect level)
    {
        // The order is collider, active, starblack3, star1, star2, star3.
        return new[] { level.GetComponent<CircleCollider2D>().enabled, level.active.activeSelf, level.starblack3.activeSelf, level.star1.activeSelf, level.star2.activeSelf, level.star3.activeSelf };
    }

    static Sprite Digit(GameObject number)
    {
        return number.GetComponent<SpriteRenderer>().sprite;
    }

    [Fact]
    public void LevelNodesShowStarsAndTheCameraGoesToTheLastLevel()
    {
        PlayerSelect done = Level(1, -1, 2);
        PlayerSelect last = Level(2, 3, 0);
        PlayerSelect locked = Level(3, 0);
        Frames(1);
        // Two stars light star1 and star2 only. Zero stars show the collider, the active marker
        // and the black third star. A locked node shows none of them.
        Assert.Equal(new[] { true, true, true, true, true, false }, Shown(done));
        Assert.Equal(new[] { true, true, true, false, false, false }, Shown(last));
        Assert.Equal(new bool[6], Shown(locked));
        Assert.Same(digits[1], Digit(done.number1));
        Assert.Same(digits[2], Digit(last.number1));
        Assert.False(locked.number1.activeSelf);
        Assert.Equal(2, GridManager.LEVEL_SELECTED);
        // The last unlocked level at (3, 30) is clamped to (2, 20), and the camera keeps its z of
        // -10.
        Assert.Equal(new Vector3(2, 20, -10), Camera.main.transform.position);
        Assert.Equal(last.transform.position, GameObject.Find("Arrow").transform.position);
        Assert.Equal(last.transform.position, GameObject.Find("wave").transform.position);
    }

    [Fact]
    public void LevelsFrom100ShowThreeDigits()
    {
        PlayerSelect level = Level(120, 0, 1);
        Frames(1);
        // Level 120 shows the digits 1, 2 and 0, and the outer two are placed 0.14 either side of
        // centre at height 0.04.
        Assert.Equal(new[] { digits[1], digits[2], digits[0] }, new[] { Digit(level.number1), Digit(level.number2), Digit(level.number3) });
        Assert.Equal(new Vector3(-0.14f, 0.04f, 0), level.number1.transform.localPosition);
        Assert.Equal(new Vector3(0.14f, 0.04f, 0), level.number3.transform.localPosition);
    }

    [Fact]
    public void ArrowWalksFromTheLevelBeforeToAJustUnlockedLevel()
    {
        // With the unlock flag set, the arrow starts at level 3 and walks toward the newly
        // unlocked level 4.
        MapManager.unlocknewlevel = true;
        PlayerSelect before = Level(3, 0, 1);
        PlayerSelect unlocked = Level(4, 0.1f, 0);
        Transform arrow = GameObject.Find("Arrow").transform;
        Frames(1, 0.5f);
        Assert.Equal(before.transform.position, GameObject.Find("wave").transform.position);
        // One half-second frame moves the arrow 0.25 toward (0.1, 1, 0), so it covers the distance
        // of about 1.005 within the next eight frames.
        Assert.Equal(Vector3.MoveTowards(before.transform.position, unlocked.transform.position, 0.25f), arrow.position);
        Assert.False(unlocked.number1.activeSelf);
        Frames(8, 0.5f);
        Assert.Equal(unlocked.transform.position, arrow.position);
        Assert.Equal(unlocked.transform.position, GameObject.Find("wave").transform.position);
        // The unlocked node's digit appears once the arrow arrives, and the unlock flag is then
        // cleared.
        Assert.Same(digits[4], Digit(unlocked.number1));
        Assert.False(MapManager.unlocknewlevel);
    }

    [Fact]
    public void GameDataOpensLevelOneBeforeAnyStart()
    {
        PlayerSelect first = Level(1, 0);
        Make<getdatagame>();
        // The assertion comes before any frame, so level one is unlocked as soon as getdatagame is
        // made.
        Assert.Equal(1, PlayerPrefs.GetInt("activelevel1"));
        Frames(1);
        Assert.Equal(1, GridManager.LEVEL_SELECTED);
        Assert.True(first.active.activeSelf);
    }
}
