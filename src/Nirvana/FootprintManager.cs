/*
 * Lays pooled footprints and frees each one after its LifeTime. AddFootprint spawns from
 * GameObjectPool and aims the print along forward, with up as forward × right; for example,
 * forward (0, 0, 1) and right (1, 0, 0) give up (0, 1, 0). It then hands Scheduler a coroutine
 * that frees the print after WaitForSeconds.
 */
using System.Collections;
using UnityEngine;

namespace Nirvana
{
    public sealed class FootprintManager
    {
        public static readonly FootprintManager Instance = new FootprintManager();

        public void AddFootprint(Vector3 position, Vector3 forward, Vector3 right, Footprint footprint)
        {
            var print = GameObjectPool.Instance.Spawn(footprint);
            print.transform.SetPositionAndRotation(position, Quaternion.LookRotation(forward, Vector3.Cross(forward, right)));
            Scheduler.RunCoroutine(FreeLater(print));
        }

        private IEnumerator FreeLater(Footprint print)
        {
            yield return new WaitForSeconds(print.LifeTime);
            GameObjectPool.Instance.Free(print.gameObject);
        }
    }
}
