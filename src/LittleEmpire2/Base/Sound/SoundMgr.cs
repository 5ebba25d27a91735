/*
 * Plays sound cues and background music through AudioSource components added to one host object.
 * Play loads a clip through GetClip, which caches clips by name, then reuses an idle source that
 * no loop holds, or adds a new one. A looped cue is recorded in loops under its name until
 * StopLoop, Stop, StopAll or ClearLoopsAndStoped drops it. Music has its own looping source and
 * remembers the last track asked for in currentMusic, so MusicEnable can resume it. Start must run
 * first: until it sets host and the music source, Play and PlayBkMusic play nothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LittleEmpire2.Base.Sound
{
    /// <summary>
    /// 音频资源选择
    /// </summary>
    public enum AudioResources
    {
        addresources,
        adorning,
        bad_move,
        bubble,
        build_placing,
        build_up,
        build_fall,
        castle,
        clickbutton,
        coins_collect,
        good_move,
        hero,
        produce1,
        produce2,
        produce3,
        produce4,
        sell,
        reward,
        tavern,
        technology,
        training_finished,
        win,
        win2,
        lose,
        screenup,
        levelup,
        archery,
        turntable,
        drawout_hero1,
        drawout_hero2,
        drawout_item1,
        drawout_item2,
        beach, // 海滩环境音效
        LIUYAN_1, // 打出六连发中的1个
        LIUYAN_2, // 打出六连发中的2个
        LIUYAN_3, // 打出六连发中的3个
    }

    /// <summary>
    /// 音乐资源选择
    /// </summary>
    public enum MusicResources
    {
        none,
        city,
        fight,
        beach,
        bossfight,  // 深渊战斗音乐
    }

    /// <summary>
    /// Plays the sound cues and the background music on audio sources of App.MainGo. Clips load
    /// from Resources/Sound and Resources/Music by name and stay cached until unloaded or cleared.
    /// </summary>
    public class SoundMgr
    {
        private const string SoundPath = "Sound/";
        private const string MusicPath = "Music/";

        /// <summary>
        /// Receives every added AudioSource; it is null until Start, and while it is null Play
        /// returns at once.
        /// </summary>
        private GameObject host;
        /// <summary>
        /// Clips loaded from Resources, keyed by the name passed to Play; a failed load is not
        /// stored, so it is tried again on the next call.
        /// </summary>
        private Dictionary<string, AudioClip> clips = new Dictionary<string, AudioClip>();
        /// <summary>
        /// Every cue source added so far; sources are reused rather than destroyed, except by
        /// ClearLoopsAndStoped.
        /// </summary>
        private List<AudioSource> sources = new List<AudioSource>();
        /// <summary>
        /// Looped cues by name, so the same loop isn't started twice and its source isn't handed to
        /// another cue.
        /// </summary>
        private Dictionary<string, AudioSource> loops = new Dictionary<string, AudioSource>();
        private AudioSource musicSource;
        /// <summary>
        /// Last track asked for, kept even while music is off or before Start, so turning
        /// MusicEnable on can play it.
        /// </summary>
        private MusicResources currentMusic = MusicResources.none;
        private bool soundEnable = true;
        private bool musicEnable = true;

        /// <summary>
        /// Turning sound off stops the sounds that play.
        /// </summary>
        public bool SoundEnable
        {
            get { return soundEnable; }
            set
            {
                soundEnable = value;
                // Turning sound back on restarts nothing, because StopAll has already forgotten
                // the loops.
                if (!value)
                {
                    StopAll();
                }
            }
        }

        /// <summary>
        /// Turning music off stops it; turning it on again plays the music last asked for.
        /// </summary>
        public bool MusicEnable
        {
            get { return musicEnable; }
            set
            {
                musicEnable = value;
                if (!value)
                {
                    if (musicSource != null)
                    {
                        musicSource.Stop();
                    }
                }
                else
                {
                    // If the same clip is already playing, PlayBkMusic leaves it running; if the
                    // track is none, it stops the source.
                    PlayBkMusic(currentMusic);
                }
            }
        }

        public void Start()
        {
            host = App.MainGo;
            // The null check keeps a second Start from adding a second music source, but host is
            // read afresh on each call.
            if (musicSource == null)
            {
                musicSource = host.AddComponent<AudioSource>();
                musicSource.loop = true;
            }
        }

        public void Shutdown()
        {
            // The added sources stay on the host; only playback and the clip cache are reset.
            StopBkMusic();
            Clear();
        }

        /// <summary>
        /// unique: not started again while the same cue still plays.
        /// </summary>
        public void Play(AudioResources sound, bool loop = false, bool unique = false, float volume = 1f)
        {
            // The enum member's name is the clip's file name under Sound/. The string overload
            // takes volume before unique, so the arguments are reordered here.
            Play(sound.ToString(), loop, volume, unique);
        }

        public void Play(string name, bool loop = false, float volume = 1f, bool unique = false)
        {
            // Sound disabled, Start not yet run, or no name: nothing plays.
            if (!soundEnable || host == null || string.IsNullOrEmpty(name))
            {
                return;
            }
            // A loop of this name already runs, so the call returns and leaves its volume
            // unchanged.
            if (loop && loops.ContainsKey(name))
            {
                return;
            }
            AudioClip clip = GetClip(name);
            if (clip == null)
            {
                return;
            }
            // With unique, the check goes by clip: any source playing the same cached clip blocks
            // the call, looped or not.
            if (unique && sources.Exists(s => s.isPlaying && s.clip == clip))
            {
                return;
            }
            // Reuse the first idle source that no loop holds; the pool grows only when every
            // source is busy or held by a loop.
            AudioSource source = sources.Find(s => !s.isPlaying && !loops.ContainsValue(s));
            if (source == null)
            {
                source = host.AddComponent<AudioSource>();
                sources.Add(source);
            }
            source.clip = clip;
            source.loop = loop;
            source.volume = volume;
            source.Play();
            // Recording the loop makes later looped calls for this name return early and keeps its
            // source out of reuse.
            if (loop)
            {
                loops[name] = source;
            }
        }

        /// <summary>
        /// The cue of a building when it is picked.
        /// </summary>
        public void Play(GlobalType building)
        {
            // All decoration buildings share the adorning cue and skip the switch; any type
            // without a case gets the plain click cue.
            if (building.IsDecoBuilding())
            {
                Play(AudioResources.adorning);
                return;
            }
            switch (building)
            {
                case GlobalType.Castle:
                    Play(AudioResources.castle);
                    break;
                case GlobalType.HeroTavern:
                    Play(AudioResources.tavern);
                    break;
                case GlobalType.Knowledgetrees:
                    Play(AudioResources.technology);
                    break;
                case GlobalType.HeroAltar:
                    Play(AudioResources.hero);
                    break;
                case GlobalType.Barracks:
                case GlobalType.Orcbarracks:
                case GlobalType.ElfTreeHouse:
                case GlobalType.TrainingInstitute:
                    Play(AudioResources.archery);
                    break;
                default:
                    Play(AudioResources.clickbutton);
                    break;
            }
        }

        public void Stop(string name)
        {
            // Removing the loop record lets a later looped Play of this name start again.
            loops.Remove(name);
            foreach (AudioSource source in sources)
            {
                // Sources are matched by their clip's asset name, so every source playing that
                // clip stops, looped or not.
                if (source.clip != null && source.clip.name == name)
                {
                    source.Stop();
                }
            }
        }

        public void StopLoop(AudioResources sound)
        {
            AudioSource source;
            // Stops only the source that a looped Play recorded; a one-shot cue with the same clip
            // keeps playing.
            if (loops.TryGetValue(sound.ToString(), out source))
            {
                source.Stop();
                loops.Remove(sound.ToString());
            }
        }

        /// <summary>
        /// Stops the loops and lets go of the sources that no longer play.
        /// </summary>
        public void ClearLoopsAndStoped()
        {
            foreach (AudioSource source in loops.Values)
            {
                // The loop sources stop here, so the pruning below finds them idle and destroys
                // them as well.
                source.Stop();
            }
            loops.Clear();
            // FindAll copies the matches first, so removing from sources inside this loop doesn't
            // break the enumeration.
            foreach (AudioSource source in sources.FindAll(s => !s.isPlaying))
            {
                sources.Remove(source);
                Object.Destroy(source);
            }
        }

        /// <summary>
        /// Stops every sound and drops the cached clips, so their assets can be unloaded.
        /// </summary>
        public void Clear()
        {
            StopAll();
            foreach (AudioSource source in sources)
            {
                // Sources keep their components but lose their clips, so no source still refers to
                // a cached clip.
                source.clip = null;
            }
            clips.Clear();
        }

        /// <summary>
        /// Loads the clip ahead of its first play.
        /// </summary>
        public void Warm(string name)
        {
            // A failed load caches nothing, so warming a bad name has no effect.
            GetClip(name);
        }

        public void UnloadSound(string name)
        {
            if (string.IsNullOrEmpty(name))
            {
                return;
            }
            // Matching sources are stopped first, but they keep the clip assigned to them; only
            // the cache entry goes.
            Stop(name);
            clips.Remove(name);
        }

        public void PlayBkMusic(MusicResources music)
        {
            // Stored before any early return, so a track asked for while music is off or before
            // Start plays when MusicEnable is next set to true.
            currentMusic = music;
            if (musicSource == null)
            {
                return;
            }
            // none stops the music even while music is disabled.
            if (music == MusicResources.none)
            {
                musicSource.Stop();
                return;
            }
            if (!musicEnable)
            {
                return;
            }
            // Music clips are not cached; Resources.Load runs on every call, and a failed load
            // leaves the source with no clip, so nothing sounds.
            AudioClip clip = Resources.Load(MusicPath + music) as AudioClip;
            // Asking again for the track that is playing doesn't restart it from the beginning.
            if (musicSource.clip == clip && musicSource.isPlaying)
            {
                return;
            }
            musicSource.clip = clip;
            musicSource.Play();
        }

        public void StopBkMusic()
        {
            // Also sets currentMusic to none, so turning music back on afterwards plays nothing.
            PlayBkMusic(MusicResources.none);
        }

        private void StopAll()
        {
            foreach (AudioSource source in sources)
            {
                source.Stop();
            }
            // Forgetting the loops frees their stopped sources for reuse by Play.
            loops.Clear();
        }

        private AudioClip GetClip(string name)
        {
            // Cache first: the first call for a name loads Sound/name; an empty name or a failed
            // load returns null and leaves the cache unchanged.
            if (string.IsNullOrEmpty(name))
            {
                return null;
            }
            AudioClip clip;
            if (!clips.TryGetValue(name, out clip))
            {
                clip = Resources.Load(SoundPath + name) as AudioClip;
                if (clip == null)
                {
                    return null;
                }
                clips.Add(name, clip);
            }
            return clip;
        }
    }
}
