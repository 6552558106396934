using UnityEngine;
using DragonBones;

public class LightTest : MonoBehaviour
{
    public Transform target;
    public LightTest()
    {
    }

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        transform.RotateAround(new Vector3(1.2f, 1.2f, -0.5f), Vector3.forward, 4f);
        // Tilt swings between -5 and 15 degrees on real time, ignoring timeScale.
        target.localEulerAngles = new Vector3(Mathf.Sin(Time.realtimeSinceStartup) * 10f + 5f, 0.0f, 0.0f);
    }
}
