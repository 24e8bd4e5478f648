using System;
using FlatRedBall;

using FlatRedBall.Audio;

namespace Cubism.HelperClasses
{
    /// <summary>
    /// Manages playing of both songs and sound effects.  
    /// Note that each song requires its own instance of AudioPlayer
    /// whereas multiple sound effects within the same file may be played by a
    /// single instance of AudioPlayer
    /// </summary>
    class AudioPlayer
    {

        #region Fields
        private SoundEffectGroup mSoundEffectGroup;
        private ENAudioType mAudioType;
        private FlatRedBall.Audio.Music mMusic;
        private bool mLoop;
        #endregion

        /// <summary>
        /// Songs get their Music object here; sound effects have none until LoadSoundFile, which
        /// must run before Play, Stop or Destroy.
        /// </summary>
        public AudioPlayer(ENAudioType pAudioType, bool pLoop)
        {
            mAudioType = pAudioType;
            mLoop = pLoop;

            //Initialize a song
            if (mAudioType == ENAudioType.Song)
            {
                 mMusic = new Music();
                 // Looping is fixed when the player is built and cannot change later.
                 mMusic.Loop = mLoop;
                 // Song end is passed on through the SongEnded event.
                 mMusic.onEnd += new musicCustomFunction(AfterSongEnds);
                                 
            }
        }


        /// <summary>
        /// Loads a sound or music file for playing
        /// </summary>
        /// <param name="pFileName">Name of sound file to be played</param>
       public void LoadSoundFile(string pFileName)
        {
            //If the file is a song file, set it up as a song
            switch (mAudioType)
            {
                    //This handles loading and playing of songs
                case ENAudioType.Song:
                    try
                    {
                        mMusic.SetSong(pFileName, true);  //FlatRedBall defines Load method as private so we have to work with SetSong
                        mMusic.Stop();                    //   and not actually instantiate the music
                    }
                    catch (Exception  z)
                    {
                        z.ToString();
                        // If the first load throws, the same file is loaded again with the flag
                        // off, and Stop is not called.
                        mMusic.SetSong(pFileName, false);
                    }
                        
                    break;

                    //These files are sound effects and thus must be set up with higher priority in mind
                    //16 is an arbitrary value; we aren't playing more than 16 defeat noises at any given time
                case ENAudioType.SoundEffect:
                    // Each call builds a new group of 16 from the file, with its own Random.
                    mSoundEffectGroup = new SoundEffectGroup(16, pFileName, new Random());
                    break;

            }
        }


        //Plays a different sound effect every time it's called
        public void Play()
        {
            switch (mAudioType)
            {
                case ENAudioType.Song:
                    mMusic.Play();
                    break;

                case ENAudioType.SoundEffect:
                    mSoundEffectGroup.Play();                    
                    break;

            }
        }

        public void Stop()
        {
            switch (mAudioType)
            {
                case ENAudioType.Song:
                    mMusic.Stop();
                    break;

                case ENAudioType.SoundEffect:
                    mSoundEffectGroup.Stop();
                    break;
            }

        }

        public void AfterSongEnds(Music song, AudioManager audMan)
        {
            // Needs at least one SongEnded handler before a song ends, since a null event throws
            // here.
            SongEnded(this);
        }

        /// <summary>
        /// Releases whichever audio object this player's type uses.
        /// </summary>
        public void Destroy()
        {
            switch (mAudioType)
            {
                case ENAudioType.Song:
                    mMusic.Dispose();
                    break;

                case ENAudioType.SoundEffect:
                    mSoundEffectGroup.Dispose();
                    break;

            }

        }

        public enum ENAudioType { SoundEffect, Song };

        public event SongEndedHandler SongEnded;
        public delegate void SongEndedHandler(AudioPlayer ap);


    }
}
