// Plain stand-in of the Unity engine: transforms with real rotation math. Objects have no parents
// here, so local and world values are the same.
namespace UnityEngine
{
    public class Transform : Component
    {
        public Vector3 position { get; set; }

        public Vector3 localPosition
        {
            get { return position; }
            set { position = value; }
        }

        public Quaternion rotation { get; set; } = Quaternion.identity;

        public Vector3 eulerAngles
        {
            get { return rotation.eulerAngles; }
            set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
        }

        public Vector3 localEulerAngles
        {
            get { return eulerAngles; }
            set { eulerAngles = value; }
        }

        public Vector3 localScale { get; set; } = new Vector3(1, 1, 1);

        public void Rotate(Vector3 eulers)
        {
            rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
        }

        public void Rotate(float xAngle, float yAngle, float zAngle)
        {
            Rotate(new Vector3(xAngle, yAngle, zAngle));
        }

        public void RotateAround(Vector3 point, Vector3 axis, float angle)
        {
            Quaternion turn = Quaternion.AngleAxis(angle, axis);
            position = point + turn * (position - point);
            rotation = turn * rotation;
        }
    }

    /// <summary>
    /// Unlike Unity, where RectTransform derives from Transform and replaces it, here it is a
    /// separate component, so anchoredPosition is unrelated to position.
    /// </summary>
    public class RectTransform : Component
    {
        public Vector2 anchoredPosition { get; set; }
    }
}
