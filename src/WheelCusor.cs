using UnityEngine;

public class WheelCusor : MonoBehaviour
{

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Reapplied every frame, so any other rotation is overwritten with 180° on Z.
        transform.eulerAngles = new Vector3(0, 0, 180);
    }
}
