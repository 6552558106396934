/*
 * Tests board pieces against a shared 3x3 GridManager, a LevelManager with two wood blocks and a
 * SoundManager holding the rockbreak clip. BreakBox is checked hit by hit: its sprite, its grid
 * cell, the wood counter, its sound and its own destruction. PuzzleData is checked through its
 * quarter turns and grid.puzzlesrotating. CombineMeshTest, LightTest and WheelCusor are checked
 * through their transforms after frames.
 */
using System;
using UnityEngine;
using Xunit;

public class BoardTests : SceneTest
{
    readonly AudioSource sound;
    readonly GridManager grid;
    readonly LevelManager level;
    readonly Sprite cracked = new Sprite();
    readonly Sprite broken = new Sprite();

    // Made after the base constructor has cleared the engine.
    public BoardTests()
    {
        // Each played one-shot is recorded in the source's playedOneShots, which the box tests
        // compare against.
        sound = Sounds("rockbreak");
        grid = Make<GridManager>(g => { g.width = 3; g.height = 3; });
        level = Make<LevelManager>(l => l.WoodBlockCountDown = 2);
    }

    /// <summary>
    /// The box holds cell (1, 2), uses Rigid 3 with two damage sprites, and takes spark as its
    /// particle template. One frame is stepped before it is returned, so hits land on a box that
    /// has already lived a frame.
    /// </summary>
    BreakBox Box()
    {
        BreakBox box = Make<BreakBox>(b =>
        {
            b.gameObject.AddComponent<SpriteRenderer>();
            b.Rigid = 3;
            b.BoxState = new[] { cracked, broken };
            b.grimanager = grid;
            b.levelmanager = level;
            b.myXY = new GridManager.XY { X = 1, Y = 2 };
            b.ParticleBreak = new GameObject("spark").AddComponent<ParticleSystem>();
        });
        Frames(1);
        return box;
    }

    [Fact]
    public void BoxShowsEachHitAndFreesItsCellAtRigid()
    {
        BreakBox box = Box();
        // Hits 1 and 2 show BoxState[0] and BoxState[1] and leave the cell at 0. Hit 3 equals
        // Rigid: it frees the cell, fills Grid[1, 2], lowers the wood count from 2 to 1 and
        // destroys the box. Each of the three hits plays rockbreak.
        box.Hit = 1;
        Assert.Same(cracked, box.GetComponent<SpriteRenderer>().sprite);
        // Instantiate names the copy spark(Clone), which shows the particle template was
        // instantiated for the hit.
        Assert.NotNull(GameObject.Find("spark(Clone)"));
        box.Hit = 2;
        Assert.Same(broken, box.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(0, grid.MapLevel[1, 2]);

        box.Hit = 3;
        Frames(1);
        Assert.Equal(1, grid.MapLevel[1, 2]);
        Assert.NotNull(grid.Grid[1, 2]);
        Assert.Equal(1, level.WoodBlockCountDown);
        Assert.True(box == null);
        Assert.Equal(new[] { "rockbreak", "rockbreak", "rockbreak" }, sound.playedOneShots);
    }

    [Fact]
    public void HitAboveRigidOnlyPlaysTheSound()
    {
        BreakBox box = Box();
        // A hit above Rigid plays the sound once but leaves the sprite, the cell, the counter and
        // the box untouched.
        box.Hit = 4;
        Frames(1);
        Assert.Single(sound.playedOneShots);
        Assert.Null(box.GetComponent<SpriteRenderer>().sprite);
        Assert.Equal(0, grid.MapLevel[1, 2]);
        Assert.Equal(2, level.WoodBlockCountDown);
        Assert.False(box == null);
    }

    [Fact]
    public void PuzzleTurnsAQuarterOverFramesAndReportsToTheGrid()
    {
        PuzzleData second = Make<PuzzleData>(p => { p._grimanager = grid; p.RotateValue = 1; });
        PuzzleData last = Make<PuzzleData>(p => { p._grimanager = grid; p.RotateValue = 3; });
        second.PuzzleRotate();
        last.PuzzleRotate();
        // While both puzzles turn, the grid counts 2 rotating. After 18 frames the count is back
        // to 0. RotateValue 1 has become 2 at 180 degrees, and RotateValue 3 has wrapped to 0 at 0
        // degrees.
        Frames(8);
        Assert.Equal(2, grid.puzzlesrotating);
        Assert.Equal(45, second.transform.eulerAngles.z, 2);

        Frames(10);
        Assert.Equal(0, grid.puzzlesrotating);
        Assert.Equal(2, second.RotateValue);
        Assert.Equal(180, second.transform.eulerAngles.z, 2);
        Assert.Equal(0, last.RotateValue);
        Assert.Equal(0, last.transform.eulerAngles.z, 2);
        // The four-argument constructor with rotate value 1 sets the object to 90 degrees at once.
        Assert.Equal(90, new PuzzleData(new GameObject(), 0, 0, 1).puzzlegameobject.transform.eulerAngles.z, 2);
    }

    [Fact]
    public void ModelSpinsOneDegreeAboutYEachFrame()
    {
        CombineMeshTest model = Make<CombineMeshTest>();
        // Thirty frames at deltaTime 0.5 give 30 degrees, so the spin does not depend on frame
        // time; ToString rounds away float noise.
        Frames(30, 0.5f);
        Assert.Equal(new Vector3(0, 30, 0).ToString(), model.transform.eulerAngles.ToString());
    }

    [Fact]
    public void LightOrbitsThePointAndTiltsItsTargetOnRealTime()
    {
        Transform target = new GameObject("target").transform;
        LightTest light = Make<LightTest>(l => { l.target = target; l.transform.position = new Vector3(2.2f, 1.2f, -0.5f); });
        // Time scale 0 does not stop the light. From (2.2, 1.2, -0.5), radius 1 about (1.2, 1.2,
        // -0.5), one frame moves it 4 degrees. The target tilts to sin(1) * 10 + 5, about 13.41.
        Time.timeScale = 0;
        Frames(1);
        float angle = 4 * MathF.PI / 180;
        Assert.Equal(new Vector3(1.2f + MathF.Cos(angle), 1.2f + MathF.Sin(angle), -0.5f).ToString(), light.transform.position.ToString());
        Assert.Equal(4, light.transform.eulerAngles.z, 3);
        Assert.Equal(MathF.Sin(1) * 10 + 5, target.localEulerAngles.x, 3);
    }

    [Fact]
    public void WheelCursorIsForcedBackEveryFrame()
    {
        WheelCusor cursor = Make<WheelCusor>();
        Frames(1);
        // Any rotation applied between frames is replaced by (0, 0, 180) on the next frame.
        cursor.transform.Rotate(10, 20, 30);
        Frames(1);
        Assert.Equal("(0.00, 0.00, 180.00)", cursor.transform.eulerAngles.ToString());
    }
}
