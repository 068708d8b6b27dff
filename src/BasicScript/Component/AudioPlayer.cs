using UnityEngine;

namespace BasicScript.Component
{
    /// <summary>
    /// One sound emitter. A scene player's volume follows its distance to the camera.
    /// </summary>
    public class AudioPlayer : MonoBehaviour
    {
        public AudioSource source;
        public bool isScene;

        void Awake()
        {
            source = gameObject.AddComponent<AudioSource>();
        }
    }
}
