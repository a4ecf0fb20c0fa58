/*
 * RunCoroutine starts each coroutine on one Scheduler component, made on a new GameObject at first
 * use and again if that object was destroyed, since a destroyed component compares equal to null.
 */
using System.Collections;
using UnityEngine;

namespace Nirvana
{
    public sealed class Scheduler : MonoBehaviour
    {
        private static Scheduler instance;

        public static Coroutine RunCoroutine(IEnumerator coroutine)
        {
            if (instance == null)
            {
                instance = new GameObject("Scheduler").AddComponent<Scheduler>();
            }
            return instance.StartCoroutine(coroutine);
        }
    }
}
