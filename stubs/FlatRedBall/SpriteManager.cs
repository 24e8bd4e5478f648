// Stand-in for the FlatRedBall engine: the sprite and camera members Cubism calls. Sprites are
// kept in one list that FlatRedBallServices moves and draws.
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using FlatRedBall.Graphics;
using FlatRedBall.Instructions;

namespace FlatRedBall
{
    public enum CameraCullMode { Spherical, None }

    public static class SpriteManager
    {
        internal static readonly List<Sprite> Sprites = new List<Sprite>();
        private static readonly List<Layer> mLayers = new List<Layer>();
        private static readonly Camera mCamera = new Camera();

        public static bool IsInitialized { get; internal set; }
        public static bool Exiting { get; set; }
        public static SortType OrderedSortType { get; set; }

        public static Camera Camera
        {
            get { return mCamera; }
        }

        public static Sprite AddSprite(Texture2D texture)
        {
            Sprite sprite = new Sprite();
            sprite.Texture = texture;
            Sprites.Add(sprite);
            return sprite;
        }

        public static Sprite AddSprite(string textureFile)
        {
            return AddSprite(FlatRedBallServices.Load<Texture2D>(textureFile, "Global"));
        }

        /// <summary>
        /// Drawing sorts every sprite by distance, so a z-buffered sprite is an ordinary one here.
        /// </summary>
        public static Sprite AddZBufferedSprite(Texture2D texture)
        {
            return AddSprite(texture);
        }

        public static Layer AddLayer()
        {
            Layer layer = new Layer();
            mLayers.Add(layer);
            return layer;
        }

        public static void RemoveLayer(Layer layer)
        {
            mLayers.Remove(layer);
        }

        /// <summary>
        /// Removing a sprite that is no longer held does nothing.
        /// </summary>
        public static void RemoveSprite(Sprite sprite)
        {
            Sprites.Remove(sprite);
        }
    }

    public class Sprite
    {
        public float X, Y, Z;
        public float ScaleX = 1, ScaleY = 1;
        public float RotationX, RotationY;
        public float XVelocity, YVelocity, ZVelocity, ZAcceleration;
        /// <summary>
        /// 0 is transparent and 255 opaque.
        /// </summary>
        public float Alpha = 255;
        public bool Visible = true;
        public Texture2D Texture;
        public readonly InstructionList Instructions = new InstructionList();
    }

    public class Texture2D
    {
        /// <summary>
        /// The loaded image; null once unloaded.
        /// </summary>
        public Image texture;
        internal Color Color;
    }

    public class Camera
    {
        /// <summary>
        /// Half the height seen at a distance of 1.
        /// </summary>
        internal const float TAN_HALF_FIELD_OF_VIEW = 0.5f;
        private const float NEAR_DISTANCE = 1;

        public float X, Y, Z = -40;
        public float RotationX, RotationY, RotationZ;
        public CameraCullMode CameraCullMode;
        public Rectangle DestinationRectangle;
        private float mAspectRatio = 4f / 3f;

        /// <summary>
        /// Keeps the height seen and widens or narrows the width to the window's shape.
        /// </summary>
        public void FixAspectRatioYConstant()
        {
            Size size = FlatRedBallServices.Form.ClientSize;
            if (size.Height > 0 && size.Width > 0)
            {
                mAspectRatio = (float)size.Width / size.Height;
            }
        }

        public float RelativeYEdgeAt(float absoluteZ)
        {
            return TAN_HALF_FIELD_OF_VIEW * (absoluteZ - Z);
        }

        public float RelativeXEdgeAt(float absoluteZ)
        {
            return RelativeYEdgeAt(absoluteZ) * mAspectRatio;
        }

        /// <summary>
        /// Half the height seen at a distance of 100.
        /// </summary>
        public float YEdge
        {
            get { return TAN_HALF_FIELD_OF_VIEW * 100; }
        }

        /// <summary>
        /// Projects a point onto a view of the given size. The camera looks toward +Z, tilted
        /// down by RotationX. Returns false for a point too near or behind the camera.
        /// </summary>
        internal bool Project(float x, float y, float z, Size view, out PointF point, out float depth)
        {
            float cos = (float)System.Math.Cos(RotationX), sin = (float)System.Math.Sin(RotationX);
            float dx = x - X, dy = y - Y, dz = z - Z;
            depth = dz * cos - dy * sin;
            float up = dy * cos + dz * sin;
            float pixelsPerUnit = view.Height / (2 * TAN_HALF_FIELD_OF_VIEW * System.Math.Max(depth, NEAR_DISTANCE));
            point = new PointF(view.Width / 2f + dx * pixelsPerUnit, view.Height / 2f - up * pixelsPerUnit);
            return depth >= NEAR_DISTANCE;
        }
    }

    public static class TimeManager
    {
        private static readonly Stopwatch mClock = Stopwatch.StartNew();

        /// <summary>
        /// Seconds since the engine started, as of the last Update.
        /// </summary>
        public static double CurrentTime { get; private set; }

        /// <summary>
        /// Seconds between the last two Updates.
        /// </summary>
        public static float SecondDifference { get; private set; }

        internal static void Update()
        {
            double now = mClock.Elapsed.TotalSeconds;
            SecondDifference = (float)(now - CurrentTime);
            CurrentTime = now;
        }
    }
}
