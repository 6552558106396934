/*
 * Loads the assigned DragonBones data into the shared factory at start, then builds the
 * "DragonBoy" armature, plays "walk", offsets it and mirrors it horizontally.
 */
using UnityEngine;
using DragonBones;

public class HelloDragonBones : MonoBehaviour
{
    public UnityDragonBonesData dragonBoneData;
    public HelloDragonBones()
    { }

    void Start()
    {
        UnityFactory.factory.LoadData(dragonBoneData);
        var armatureComponent = UnityFactory.factory.BuildArmatureComponent("DragonBoy");
        armatureComponent.animation.Play("walk");
        armatureComponent.transform.localPosition = new Vector3(5f, 0.0f, 1.0f);
        armatureComponent.armature.flipX = true;
    }
}
