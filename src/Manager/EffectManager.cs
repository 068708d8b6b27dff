using System.Collections;
using Game.Core;
using UnityEngine;

namespace Game.Manager
{
    /// <summary>
    /// Shows a pooled effect at a world position for a number of seconds.
    /// </summary>
    public class EffectManager : Singleton<EffectManager>
    {
        public void ShowEffect(string path, Vector3 pos, float seconds)
        {
            Transform effect = Singleton<GamePoolManager>.Instance.Spawn(path, pos);
            if (effect != null)
            {
                Client.Instance.StartCoroutine(HideEffect(path, effect, seconds));
            }
        }

        private IEnumerator HideEffect(string path, Transform effect, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            Singleton<GamePoolManager>.Instance.Despawn(path, effect);
        }
    }
}
