using UnityEngine;

public class CameraMovement : MonoBehaviour
{
    public static float minX, maxX, minY, maxY;
    // The map's limits, set in the scene; Unity keeps no static field in a scene.
    public float limitMinX, limitMaxX, limitMinY, limitMaxY;

    void Awake()
    {
        minX = limitMinX;
        maxX = limitMaxX;
        minY = limitMinY;
        maxY = limitMaxY;
    }
}
