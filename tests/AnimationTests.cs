/*
 * Checks the DragonBones sample scripts HelloDragonBones, PerformanceTest and Bullet against
 * armatures registered by Data. After frames run, each test finds the built armature components
 * through GameObject.Find or Engine.objects and reads their animation, transform and armature
 * fields.
 */
using System.Linq;
using coreElement;
using DragonBones;
using performanceTest;
using UnityEngine;
using Xunit;

public class AnimationTests : SceneTest
{
    /// <summary>
    /// Each armature name gets idle, walk and run animations under one data name, so any sample can
    /// build and play it.
    /// </summary>
    static UnityDragonBonesData Data(string name, params string[] armatures)
    {
        UnityDragonBonesData data = new UnityDragonBonesData { dataName = name };
        foreach (string armature in armatures)
        {
            data.armatures[armature] = new[] { "idle", "walk", "run" };
        }
        return data;
    }

    [Fact]
    public void HelloBuildsAWalkingFlippedDragonBoy()
    {
        Make<HelloDragonBones>(h => h.dragonBoneData = Data("hello", "DragonBoy"));
        Frames(1);
        UnityArmatureComponent boy = GameObject.Find("DragonBoy").GetComponent<UnityArmatureComponent>();
        Assert.Equal("walk", boy.animation.lastAnimationName);
        Assert.Equal(new Vector3(5, 0, 1), boy.transform.localPosition);
        Assert.True(boy.armature.flipX);
    }

    [Fact]
    public void PerformanceLaysOut800RunningCachedArmatures()
    {
        Make<PerformanceTest>(p => p.dragonBoneData = Data("skeleton", "centaur/charactor"));
        Frames(1);
        // PerformanceTest hands back nothing, so the built armatures are gathered by name from
        // every engine object.
        UnityArmatureComponent[] built = Engine.objects.Where(o => o.name == "centaur/charactor").Select(o => o.GetComponent<UnityArmatureComponent>()).ToArray();
        Assert.Equal(800, built.Length);
        Assert.All(built, a => Assert.True(a.armature.cacheFrameRate == 30 && a.animation.lastAnimationName == "run"));
        Assert.Equal(new Vector3(-20, -10, 0), built[0].transform.localPosition);
        // The first armature sits at (-20, -10, 0) and the last at x 19, y 9 and z 39 + 40 * 19 *
        // 0.01 = 46.6.
        Assert.Equal(new Vector3(19, 9, 39 + 40 * 19 * 0.01f), built[799].transform.localPosition);
    }

    [Fact]
    public void BulletMovesEachFrameAndLeavingDisposesItAndItsEffect()
    {
        UnityFactory.factory.LoadData(Data("bullets", "bullet", "effect"));
        UnityArmatureComponent armature = UnityFactory.factory.BuildArmatureComponent("bullet");
        armature.animation.timeScale = 2;
        Bullet bullet = armature.gameObject.AddComponent<Bullet>();
        bullet.transform.localPosition = new Vector3(0, 1, 0);
        // Starting at y 1, the bullet is expected to face 270 degrees about z and to reach y -1
        // with x 0 after one one-second frame.
        bullet.Init("effect", System.MathF.PI / 2, 1);
        Assert.Equal("idle", armature.animation.lastAnimationName);
        Assert.Equal(270, bullet.transform.localEulerAngles.z, 3);

        UnityArmatureComponent effect = GameObject.Find("effect").GetComponent<UnityArmatureComponent>();
        Assert.Equal(2, effect.animation.timeScale);
        Assert.Equal(new Vector3(0, 1, 0), effect.transform.localPosition);
        // The effect's scale is checked only against ranges, and its z angle only modulo 180.
        Assert.InRange(effect.transform.localScale.x, 1, 2);
        Assert.InRange(effect.transform.localScale.y, 1, 1.5f);
        Assert.Equal(90, effect.transform.localEulerAngles.z % 180, 3);

        Frames(1);
        Assert.Equal(-1, bullet.transform.localPosition.y, 4);
        Assert.Equal(0, bullet.transform.localPosition.x, 4);
        // After four frames the bullet's armature still exists; the fifth frame disposes both
        // armatures and destroys both components.
        Frames(3);
        Assert.NotNull(armature.armature);
        Frames(1);
        Assert.Null(armature.armature);
        Assert.Null(effect.armature);
        // Unity's overloaded equality makes a destroyed component compare equal to null.
        Assert.True(bullet == null && effect == null);
    }
}
