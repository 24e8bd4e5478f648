// Stand-in for the FlatRedBall engine: the math, geometry, GUI, file and audio members Cubism
// calls. There is no sound device: music and sound effects write what they would play.
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace FlatRedBall.Math
{
    public static class MathFunctions
    {
        /// <summary>
        /// Turns a screen pixel into world X and Y at depth absoluteZ, as if the camera were not
        /// rotated: callers allow for its tilt themselves.
        /// </summary>
        public static void WindowToAbsolute(int screenX, int screenY, ref float absoluteX, ref float absoluteY,
            float absoluteZ, Camera camera, int coordinateRelativity)
        {
            Form form = FlatRedBallServices.Form;
            System.Drawing.Point client = form.PointToClient(new System.Drawing.Point(screenX, screenY));
            float unitsPerPixel = 2 * camera.RelativeYEdgeAt(absoluteZ) / form.ClientSize.Height;
            absoluteX = camera.X + (client.X - form.ClientSize.Width / 2f) * unitsPerPixel;
            absoluteY = camera.Y - (client.Y - form.ClientSize.Height / 2f) * unitsPerPixel;
        }
    }
}

namespace FlatRedBall.Math.Geometry
{
    public struct Point
    {
        public double X;
        public double Y;
    }
}

namespace FlatRedBall.Gui
{
    public static class GuiManager
    {
        private static readonly Cursor mCursor = new Cursor();

        public static Cursor Cursor
        {
            get { return mCursor; }
        }
    }

    public class Cursor
    {
        /// <summary>
        /// Drops mouse movement gathered before now, such as while the window was inactive.
        /// </summary>
        public void ResetCursor()
        {
            Input.InputManager.Mouse.Reset();
        }
    }

    public class Window
    {
    }
}

namespace FlatRedBall.IO
{
    public static class FileManager
    {
        public static string RelativeDirectory { get; set; }
        public static string CurrentDirectory { get; set; }

        /// <summary>
        /// The program's folder, ending in a separator.
        /// </summary>
        public static string StartupPath
        {
            get { return AppDomain.CurrentDomain.BaseDirectory.TrimEnd('/', '\\') + Path.DirectorySeparatorChar; }
        }

        public static List<string> GetAllFilesInDirectory(string directory, string extension)
        {
            return new List<string>(Directory.GetFiles(directory.Replace('\\', '/'), "*." + extension));
        }
    }
}

namespace FlatRedBall.Audio
{
    public delegate void musicCustomFunction(Music music, AudioManager audioManager);

    public class AudioManager
    {
    }

    /// <summary>
    /// Stands for the sound device's listener; there is no device.
    /// </summary>
    public class Listener
    {
        public Listener(Control owner, object position, int channels)
        {
        }
    }

    public class Music
    {
        private string mFile;
        private bool mPlaying;

        public bool Loop;

        /// <summary>
        /// Never raised: with no device, a song does not end.
        /// </summary>
#pragma warning disable 67
        public event musicCustomFunction onEnd;
#pragma warning restore 67

        public void SetSong(string file, bool preload)
        {
            mFile = file;
        }

        public void Play()
        {
            mPlaying = true;
            Console.WriteLine("Music: playing " + mFile);
        }

        public void Stop()
        {
            if (mPlaying)
            {
                mPlaying = false;
                Console.WriteLine("Music: stopped " + mFile);
            }
        }

        public void Dispose()
        {
            Stop();
        }
    }

    public class SoundEffectGroup
    {
        private readonly string mFile;

        public SoundEffectGroup(int count, string file, Random random)
        {
            mFile = file;
        }

        public void Play()
        {
            Console.WriteLine("Sound: " + mFile);
        }

        public void Stop()
        {
        }

        public void Dispose()
        {
        }
    }
}
