using UnityEngine;

namespace Nirvana
{
    /// <summary>
    /// Shakes its transform around the local position it had when the shake began, then puts it back.
    /// </summary>
    public class CameraShake : MonoBehaviour
    {
        private float duration;
        private Vector3 intensity;
        private AnimationCurve damper;
        private float elapsed;
        private bool shaking;
        private Vector3 restPosition;

        public void Shake(float duration, Vector3 intensity, AnimationCurve damper)
        {
            // A shake during a shake starts over from the same rest position.
            if (!shaking)
            {
                restPosition = transform.localPosition;
            }
            this.duration = duration;
            this.intensity = intensity;
            this.damper = damper;
            elapsed = 0;
            shaking = true;
        }

        private void Update()
        {
            if (!shaking)
            {
                return;
            }
            elapsed += Time.deltaTime;
            if (elapsed >= duration)
            {
                shaking = false;
                transform.localPosition = restPosition;
                return;
            }
            var offset = new Vector3(
                Random.Range(-intensity.x, intensity.x),
                Random.Range(-intensity.y, intensity.y),
                Random.Range(-intensity.z, intensity.z));
            transform.localPosition = restPosition + offset * damper.Evaluate(elapsed / duration);
        }
    }
}
