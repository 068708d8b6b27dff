/*
 * Cycles the sprite of the SpriteRenderer on the same object through frames, one step each
 * interval seconds, wrapping at the end while playing; GotoFirstFrame shows the first frame at
 * once, whether playing or not.
 */
using UnityEngine;

namespace BasicScript.Component
{
    /// <summary>
    /// Shows its frames one after another on the SpriteRenderer beside it, looping while playing.
    /// </summary>
    public class FrameAnimation : MonoBehaviour
    {
        public Sprite[] frames;
        public float interval = 0.1f;
        public bool playOnAwake;

        private SpriteRenderer spriteRenderer;
        private bool isPlaying;
        private float timer;
        private int index;

        void Awake()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            isPlaying = playOnAwake;
        }

        public void Play()
        {
            isPlaying = true;
        }

        public void Stop()
        {
            // Index and timer are kept, so Play resumes from the frame shown.
            isPlaying = false;
        }

        public void GotoFirstFrame()
        {
            index = 0;
            timer = 0;
            ShowFrame();
        }

        void Update()
        {
            if (!isPlaying || frames == null || frames.Length == 0)
                return;
            timer += Time.deltaTime;
            // A long frame steps several times: with interval 0.1 and 0.25 s elapsed, two frames
            // advance and 0.05 s carries over.
            while (timer >= interval)
            {
                timer -= interval;
                index = (index + 1) % frames.Length;
                ShowFrame();
            }
        }

        private void ShowFrame()
        {
            if (spriteRenderer != null && frames != null && frames.Length > 0)
            {
                spriteRenderer.sprite = frames[index];
            }
        }
    }
}
