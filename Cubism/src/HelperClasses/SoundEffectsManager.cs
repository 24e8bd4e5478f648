/*
 * Keeps a static array of audio players that Init creates and loads from the sound file list.
 * PlaySoundEffect plays them by enum value and Destroy releases them one by one, so Destroy also
 * depends on Init having run.
 */
using Cubism.DataClasses;
using Cubism.DataClasses.Enums;

namespace Cubism.HelperClasses
{
    /// <summary>
    /// One sound effect player per entry of GameRepository.SOUND_EFFECTS, indexed by
    /// ENSoundEffect. Init must run before the first PlaySoundEffect..
    /// </summary>
    static class SoundEffectsManager
    {
        private static AudioPlayer[] mSoundEffectPlayers;

        public static void Init()
        {
            mSoundEffectPlayers = new AudioPlayer[GameRepository.SOUND_EFFECTS.Length];

            for (int i = 0; i < mSoundEffectPlayers.Length; ++i)
            {
                mSoundEffectPlayers[i] = new AudioPlayer(AudioPlayer.ENAudioType.SoundEffect, false);
                mSoundEffectPlayers[i].LoadSoundFile(GameRepository.SOUND_EFFECTS[i]);
            }
        }

        public static void PlaySoundEffect(ENSoundEffect pSoundEffect)
        {
            // The enum value is used as the array index, so ENSoundEffect's members must keep the
            // order of GameRepository.SOUND_EFFECTS; a value past its end throws
            // IndexOutOfRangeException.
            mSoundEffectPlayers[(int)pSoundEffect].Play();
        }

        public static void Destroy()
        {
            for (int i = 0; i < mSoundEffectPlayers.Length; ++i)
            {
                mSoundEffectPlayers[i].Destroy();
            }
        }
    }
}
