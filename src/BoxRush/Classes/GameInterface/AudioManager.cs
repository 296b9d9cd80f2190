using System.Collections.Generic;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Media;

namespace BoxRush.Classes.GameInterface
{
    /// <summary>
    /// AudioManager class to integrate the sound class of xna with the gamestatemanager
    /// It is a singleton class and can be used to load, play different sounds across screens.
    /// Sounds can be localized and game wide sounds can be created corresponding to the GameComponentis..
    /// </summary>
   public class AudioManager : GameComponent
    {
        /// <summary>
        /// The single instance set by Initialize. Every static member dereferences it, so
        /// Initialize must run before any other call.
        /// </summary>
        private static AudioManager audioManager;


        /// <summary>
        /// Checked only by the one-argument PlaySound; the looping overload plays regardless.
        /// </summary>
        private bool ToPlay = true;
        //To make game wide sound availability instance of SoundEffectInstance has to be made..
        Dictionary<string, SoundEffectInstance> soundBank = new Dictionary<string, SoundEffectInstance>();

        public static bool soundEffects
        {
            get { return audioManager.ToPlay; }
            set { audioManager.ToPlay = value; }
        }

        private SoundEffectInstance musicSound;

        /// <summary>
        /// Fulfilling the requirement of singleton class
        /// And providing privare constructor
        /// </summary>
        /// <param name="game"></param>
        private AudioManager(Game game)
            : base(game)
        {

        }
        /// <summary>
        /// Initializes the class.
        /// Adds the game component to the game's component collection.
        /// </summary>
        /// <param name="game"></param>
        public static void Initialize(Game game)
        {
            // A second call replaces the instance, and sounds loaded before it are no longer
            // reachable. With a null game the instance is not added as a component, and loading
            // later fails on Game.Content.
            audioManager = new AudioManager(game);

            if (game != null)
            {
                game.Components.Add(audioManager);
            }
        }
        /// <summary>
        /// Loads the sound into the game from the specified path in the parameter.
        /// </summary>
        /// <param name="filename"></param>
        public static void LoadSound(string filename)
        {
            // The file name is the key. Loading the same name twice throws from Dictionary.Add.
            // Each name has one instance, so a sound cannot overlap itself.
            SoundEffect myEffect = audioManager.Game.Content.Load<SoundEffect>(filename);
            //created the sound effect instance..
            audioManager.soundBank.Add(filename, myEffect.CreateInstance());
        }

        /// <summary>
        /// load the music into the game from the specified path
        /// </summary>
        /// <param name="filename"></param>
        public static void LoadMusic(string filename)
        {
            Song song = audioManager.Game.Content.Load<Song>(filename);
        }

        /// <summary>
        /// Music playback is disabled; this does nothing.
        /// </summary>
        /// <param name="filename"></param>
        public static void PlayMusic(string filename)
        {
        }
        /// <summary>
        /// Plays the sound requested
        /// </summary>
        /// <param name="soundName"></param>
        public static void PlaySound(string soundName)
        {
            // Turning soundEffects off silences only this overload.
            if (!audioManager.ToPlay)
                return;
            if ( audioManager.soundBank.ContainsKey(soundName))
            {
                audioManager.soundBank[soundName].Play();
            }
        }

        /// <summary>
        /// To play the sound..
        /// </summary>
        /// <param name="soundName"></param>
        /// <param name="isLooped"></param>
        public static void PlaySound(string soundName, bool isLooped)
        {
            if ( audioManager.soundBank.ContainsKey(soundName))
            {
                if (audioManager.soundBank[soundName].IsLooped != isLooped)
                {
                    audioManager.soundBank[soundName].IsLooped = isLooped;
                }
                audioManager.soundBank[soundName].Play();
            }
        }


        /// <summary>
        /// To stop a sound from the soundbank
        /// </summary>
        /// <param name="soundName"></param>
        public static void StopSound(string soundName)
        {
            if ( audioManager.soundBank.ContainsKey(soundName))
            {
                audioManager.soundBank[soundName].Stop();
            }
        }
        /// <summary>
        /// To stop all the loaded sounds in the soundbank
        /// </summary>
        public static void StopSounds()
        {
            // The query is lazy and runs inside the foreach. Stop does not change the dictionary,
            // so enumerating it is allowed.
            var notStoppedSounds =
            from sound in audioManager.soundBank.Values
         
            where sound.State != SoundState.Stopped
               
            select sound;
            foreach (var sound in notStoppedSounds)
            {
                sound.Stop();
            }
        }

        /// <summary>
        /// To pause or resume a sound.
        /// </summary>
        /// <param name="isPause"></param>
        public static void PauseResumeSounds(bool isPause)
        {
            SoundState state = (isPause) ? SoundState.Playing : SoundState.Paused;
            var notStoppedSounds = from sound in audioManager.soundBank.Values
                                   where sound.State == state
                                   select sound;
            foreach (var sound in notStoppedSounds)
            {
                if (isPause == true)
                    sound.Pause();
                else
                    sound.Play();
            }
        }
        /// <summary>
        /// Upon exit it is imperative to dispose of all soundbank instances.
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            try
            {
                // Each instance is disposed before the dictionary is dropped. Afterwards soundBank
                // is null, so any static call that touches it throws.
                if (disposing)
                {
                    foreach (KeyValuePair<string, SoundEffectInstance> pair in soundBank)
                    {
                        pair.Value.Dispose();
                    }
                    soundBank.Clear();
                    soundBank = null;
                }
            }
            finally
            {
                // Runs even if disposing an instance throws, so the component is still released.
                base.Dispose(disposing);
            }

        }
    }
}
