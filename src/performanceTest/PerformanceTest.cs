/*
 * Loads the DragonBones data once, then builds an 800-armature grid of 20 rows by 40 columns, each
 * caching frames at 30 fps and playing "run".
 */
using UnityEngine;
using DragonBones;

namespace performanceTest
{
    public class PerformanceTest : MonoBehaviour
    {
        public UnityDragonBonesData dragonBoneData;
        public PerformanceTest()
        {
        }

        // Use this for initialization
        void Start()
        {
            UnityFactory.factory.LoadData(dragonBoneData);
            var row = 20;
            var column = 40;
            for (var i = 0; i < row; ++i)
            {
                for (var j = 0; j < column; ++j)
                {
                    var armatureComponent = UnityFactory.factory.BuildArmatureComponent("centaur/charactor", "skeleton");
                    armatureComponent.armature.cacheFrameRate = 30;
                    armatureComponent.animation.Play("run");
                    // The grid is centred on the origin, with x from -20 to 19 and y from -10 to
                    // 9; z is j + 0.4·i, so row 1, column 2 sits at z 2.4.
                    armatureComponent.transform.localPosition = new
                            Vector3((j - column * 0.5f) * 1.0f, (i - row * 0.5f) * 1.0f, j + column * i * 0.01f);
                }
            }
        }
    }
}
