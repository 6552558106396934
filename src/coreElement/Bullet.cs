/*
 * Moves a DragonBones bullet armature in a straight line each frame and disposes it, together with
 * any effect armature, once it leaves a square from -7 to 7 on x and y. Init, which relies on the
 * component fetched in Awake, turns an angle and speed into a per-frame velocity, rotates the
 * bullet to match, plays "idle" and can build a separate effect armature at the bullet's position.
 */
using UnityEngine;
using DragonBones;

namespace coreElement
{
    /// <summary>
    /// Makes Unity add the armature component alongside this one, so the lookup in Awake finds it.
    /// </summary>
    [RequireComponent(typeof(UnityArmatureComponent))]
    public class Bullet : MonoBehaviour
    {
        private UnityArmatureComponent _armatureComponent;
        UnityArmatureComponent _effectComponent;
        /// <summary>
        /// Per-frame displacement in local units; it stays zero until Init sets it, so the bullet
        /// does not move before then.
        /// </summary>
        private Vector3 _speed = new Vector3();

        public Bullet()
        {
        }

        void Awake()
        {
            this._armatureComponent = this.gameObject.GetComponent<UnityArmatureComponent>();
        }

        void Update()
        {
            if (this._armatureComponent.armature == null)
            {
                return;
            }

            this.transform.localPosition += this._speed;
            // Only x and y are checked against the bounds; z is not.
            if (this.transform.localPosition.x < -7.0f || this.transform.localPosition.x > 7.0f || this.transform.localPosition.y < -7.0f || this.transform.localPosition.y > 7.0f)
            {
                this._armatureComponent.armature.Dispose();
                if (this._effectComponent != null)
                {
                    this._effectComponent.armature.Dispose();
                }
            }
        }

        public void Init(string effectArmatureName, float radian, float speed)
        {
            // Y is negated so the angle runs with y pointing down, matching the -radian z rotation
            // below; radian π/2, speed 0.1 and timeScale 1 give _speed (0, -0.1, 0), moving
            // straight down.
            this._speed.x = Mathf.Cos(radian) * speed * this._armatureComponent.animation.timeScale;
            this._speed.y = -Mathf.Sin(radian) * speed * this._armatureComponent.animation.timeScale;
            Vector3 localEulerAngles = this.transform.localEulerAngles;
            localEulerAngles.z = -radian * Mathf.Rad2Deg;
            this.transform.localEulerAngles = localEulerAngles;
            _armatureComponent.armature.animation.Play("idle");

            if (effectArmatureName != null)
            {
                this._effectComponent = UnityFactory.factory.BuildArmatureComponent(effectArmatureName);
                Vector3 effectLocalEulerAngles = this._effectComponent.transform.localEulerAngles;
                Vector3 effectLocalScale = this._effectComponent.transform.localScale;
                effectLocalEulerAngles.z = -radian * Mathf.Rad2Deg;
                // Half the time the effect is flipped by a 180° x rotation, with z negated to
                // offset that flip.
                if (Random.Range(0.0f, 1.0f) < 0.5f)
                {
                    effectLocalEulerAngles.x = 180.0f;
                    effectLocalEulerAngles.z = -effectLocalEulerAngles.z;
                }
                effectLocalScale.x = Random.Range(1.0f, 2.0f);
                effectLocalScale.y = Random.Range(1.0f, 1.5f);

                // The effect copies the bullet's time scale and position once, and nothing here
                // moves it afterwards.
                this._effectComponent.animation.timeScale = this._armatureComponent.animation.timeScale;
                this._effectComponent.transform.localPosition = this.transform.localPosition;
                this._effectComponent.transform.localEulerAngles = effectLocalEulerAngles;
                this._effectComponent.transform.localScale = effectLocalScale;

                this._effectComponent.animation.Play("idle");
            }
        }
    }
}
