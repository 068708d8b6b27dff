/*
 * Plays one looping music track, one-shot sounds on a growing set of AudioSources on a single
 * "Audio" object, and looping or one-off clips on AudioPlayer emitters that it creates and tracks.
 * Every clip is fetched by name through GetClip, which opens the audio bundle when first needed
 * and caches each lookup, misses included. Each call to UpdateAudioPlayers sets a scene emitter's
 * volume from its x distance to the camera. Clear drops scene emitters between floors, while other
 * emitters stay registered.
 */
using System.Collections.Generic;
using System.IO;
using BasicScript.Component;
using Game.Const;
using Game.Core;
using UnityEngine;

namespace Game.Manager
{
    /// <summary>
    /// Music, one-shot sounds and sound emitters. Clips come from the audio bundle.
    /// </summary>
    public class AudioManager : Singleton<AudioManager>
    {
        /// <summary>
        /// A scene emitter is heard fully within this world distance of the camera and fades out
        /// over the same distance again.
        /// </summary>
        private const float HEAR_DISTANCE = 10f;

        /// <summary>
        /// Carries the music source and all one-shot sources as components of this one GameObject.
        /// </summary>
        private GameObject root;
        private AudioSource musicSource;
        /// <summary>
        /// One-shot sources only grow in number: an idle one is reused, and none are ever removed.
        /// </summary>
        private List<AudioSource> soundSources = new List<AudioSource>();
        /// <summary>
        /// Emitters made by CreateAudioPlayer. Entries whose object was destroyed are pruned in
        /// UpdateAudioPlayers and Clear.
        /// </summary>
        private List<AudioPlayer> players = new List<AudioPlayer>();
        private AssetBundle bundle;
        /// <summary>
        /// Misses are cached as null too, so a missing name logs its warning once and is not looked
        /// up again.
        /// </summary>
        private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();

        public AudioManager()
        {
            root = new GameObject("Audio");
            musicSource = root.AddComponent<AudioSource>();
            musicSource.loop = true;
        }

        private AudioClip GetClip(string name)
        {
            AudioClip clip;
            if (!clips.TryGetValue(name, out clip))
            {
                // The bundle is opened on the first uncached name. If opening fails it stays null
                // and is tried again on the next uncached name, while the failed name is cached as
                // null.
                if (bundle == null)
                    bundle = AssetBundle.LoadFromFile(Path.Combine(Application.streamingAssetsPath, PathConst.AUDIO));
                clip = bundle == null ? null : bundle.LoadAsset<AudioClip>(name);
                if (clip == null)
                    Debug.LogWarning("Sound " + name + " not found");
                clips[name] = clip;
            }
            return clip;
        }

        public void PlayMusic(string name)
        {
            AudioClip clip = GetClip(name);
            // Asking for the track already playing leaves it running instead of restarting it from
            // the start.
            if (musicSource.clip == clip && musicSource.isPlaying)
                return;
            musicSource.Stop();
            musicSource.clip = clip;
            musicSource.Play();
        }

        public void PlaySound(string name, float delay = 0)
        {
            AudioSource source = null;
            // Takes the first source that is not playing; only when all are busy is a new one
            // added.
            for (int i = 0; i < soundSources.Count; i++)
            {
                if (!soundSources[i].isPlaying)
                {
                    source = soundSources[i];
                    break;
                }
            }
            if (source == null)
            {
                source = root.AddComponent<AudioSource>();
                soundSources.Add(source);
            }
            source.clip = GetClip(name);
            source.PlayDelayed(delay);
        }

        public AudioPlayer CreateAudioPlayer(Transform parent, bool isScene)
        {
            GameObject go = new GameObject("AudioPlayer");
            go.transform.SetParent(parent, false);
            AudioPlayer player = go.AddComponent<AudioPlayer>();
            player.isScene = isScene;
            players.Add(player);
            return player;
        }

        public void PlayAudio(string name, bool loop, AudioPlayer player)
        {
            player.source.clip = GetClip(name);
            player.source.loop = loop;
            player.source.Play();
        }

        public void StopAudio(AudioPlayer player)
        {
            if (player != null)
                player.source.Stop();
        }

        public void UpdateAudioPlayers(float cameraX)
        {
            // Walks backward so that RemoveAt does not shift an unvisited entry into the index
            // just checked.
            for (int i = players.Count - 1; i >= 0; i--)
            {
                AudioPlayer player = players[i];
                // A destroyed AudioPlayer compares equal to null through Unity's overloaded ==, so
                // its entry is dropped here.
                if (player == null)
                {
                    players.RemoveAt(i);
                }
                else if (player.isScene)
                {
                    float distance = Mathf.Abs(player.transform.position.x - cameraX);
                    // Volume is full up to HEAR_DISTANCE and fades linearly to silence at twice
                    // that distance, measured on x only. At a distance of 15 the volume is 2 - 1.5
                    // = 0.5; at 25 it is -0.5, clamped to 0.
                    player.source.volume = Mathf.Clamp01(2f - distance / HEAR_DISTANCE);
                }
            }
        }

        /// <summary>
        /// Stops and removes the scene emitters when a floor is cleared.
        /// </summary>
        public void Clear()
        {
            // Non-scene emitters are neither stopped nor removed.
            for (int i = players.Count - 1; i >= 0; i--)
            {
                AudioPlayer player = players[i];
                if (player == null || player.isScene)
                {
                    if (player != null)
                    {
                        player.source.Stop();
                        Object.Destroy(player.gameObject);
                    }
                    players.RemoveAt(i);
                }
            }
        }
    }
}
