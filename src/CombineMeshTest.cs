using UnityEngine;
using DragonBones;

public class CombineMeshTest : MonoBehaviour
{
    public CombineMeshTest()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // One degree per frame around Y, so spin speed follows frame rate.
        gameObject.transform.Rotate(new Vector3(0f, 1f, 0f));
    }
}
