/*
 * Holds a print's stay, 5 s by default, which FootprintManager waits before freeing it.
 */
using UnityEngine;

namespace Nirvana
{
    public class Footprint : MonoBehaviour
    {
        [SerializeField, Tooltip("How long a print stays, in seconds.")]
        private float lifeTime = 5;

        public float LifeTime => lifeTime;
    }
}
