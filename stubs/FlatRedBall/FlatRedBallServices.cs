// Stand-in for the FlatRedBall engine (Managed DirectX): not the engine, only the members Cubism
// calls. Update moves what the game placed and runs its timed calls; Draw paints flat quads and
// text with GDI+, with no lighting and no texture mapping.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using GdiGraphics = System.Drawing.Graphics;
using FlatRedBall.Graphics;
using FlatRedBall.Input;
using FlatRedBall.Instructions;
using FlatRedBall.IO;

namespace FlatRedBall
{
    public static class FlatRedBallServices
    {
        internal static Form Form;
        private static Bitmap mBackBuffer;
        private static readonly Dictionary<string, Texture2D> mLoadedTextures = new Dictionary<string, Texture2D>();

        public static void InitializeFlatRedBall(Form form)
        {
            Form = form;
            InputManager.Attach(form);
            // This stub only sets a flag and hooks up input; FlatRedBall's own initialization also
            // creates a Direct3D device on the form.
            SpriteManager.IsInitialized = true;
        }

        public static void ForceClientSizeUpdates()
        {
            SpriteManager.Camera.FixAspectRatioYConstant();
        }

        public static void Update()
        {
            TimeManager.Update();
            InputManager.Update();
            if (InstructionManager.IsEnginePaused)
            {
                return;
            }

            float seconds = TimeManager.SecondDifference;
            Sprite[] sprites = SpriteManager.Sprites.ToArray();
            foreach (Sprite sprite in sprites)
            {
                sprite.X += sprite.XVelocity * seconds;
                sprite.Y += sprite.YVelocity * seconds;
                sprite.Z += sprite.ZVelocity * seconds;
                // Only Z gets an acceleration, applied after the move. FlatRedBall's own update
                // also applies X and Y acceleration and rotation velocities to sprites.
                sprite.ZVelocity += sprite.ZAcceleration * seconds;
            }
            foreach (Text text in TextManager.Texts)
            {
                text.RotationY += text.RotationYVelocity * seconds;
            }

            InstructionManager.ExecuteDue(InstructionManager.Instructions);
            foreach (Sprite sprite in sprites)
            {
                InstructionManager.ExecuteDue(sprite.Instructions);
            }
        }

        /// <summary>
        /// Loads an image file, relative to FileManager.RelativeDirectory, once until it is
        /// unloaded; a missing file throws.
        /// </summary>
        public static T Load<T>(string file, string contentManagerName)
        {
            // contentManagerName is ignored and one cache serves every load, whereas FlatRedBall
            // keeps loaded content per content manager.
            string path = Path.Combine(FileManager.RelativeDirectory, file.Replace('\\', '/'));
            Texture2D texture;
            if (mLoadedTextures.TryGetValue(path, out texture))
            {
                return (T)(object)texture;
            }
            texture = new Texture2D();
            texture.texture = Image.FromFile(path);
            mLoadedTextures.Add(path, texture);
            // A sprite is filled with the average colour of its picture.
            using (Bitmap onePixel = new Bitmap(texture.texture, 1, 1))
            {
                texture.Color = onePixel.GetPixel(0, 0);
            }
            return (T)(object)texture;
        }

        public static void Unload<T>(T asset, string contentManagerName)
        {
            Texture2D texture = (Texture2D)(object)asset;
            foreach (KeyValuePair<string, Texture2D> loaded in mLoadedTextures)
            {
                if (loaded.Value == texture)
                {
                    mLoadedTextures.Remove(loaded.Key);
                    break;
                }
            }
            if (texture.texture != null)
            {
                texture.texture.Dispose();
                texture.texture = null;
            }
        }

        /// <summary>
        /// Paints black, then every visible sprite as a flat quad, far ones first, then every
        /// visible text, into a back buffer that is copied to the form.
        /// </summary>
        public static void Draw()
        {
            if (SpriteManager.Exiting || Form == null || Form.IsDisposed ||
                Form.ClientSize.Width <= 0 || Form.ClientSize.Height <= 0)
            {
                return;
            }
            Size view = Form.ClientSize;
            if (mBackBuffer == null || mBackBuffer.Size != view)
            {
                if (mBackBuffer != null)
                {
                    mBackBuffer.Dispose();
                }
                mBackBuffer = new Bitmap(view.Width, view.Height);
            }

            Camera camera = SpriteManager.Camera;
            using (GdiGraphics graphics = GdiGraphics.FromImage(mBackBuffer))
            {
                graphics.Clear(Color.Black);

                List<Tuple<float, PointF[], Color>> quads = new List<Tuple<float, PointF[], Color>>();
                foreach (Sprite sprite in SpriteManager.Sprites)
                {
                    if (!sprite.Visible || sprite.Texture == null)
                    {
                        continue;
                    }
                    float depth;
                    PointF[] corners = ProjectCorners(sprite, camera, view, out depth);
                    if (corners != null)
                    {
                        quads.Add(Tuple.Create(depth, corners, Color.FromArgb(ToByte(sprite.Alpha), sprite.Texture.Color)));
                    }
                }
                quads.Sort((a, b) => b.Item1.CompareTo(a.Item1));
                foreach (Tuple<float, PointF[], Color> quad in quads)
                {
                    using (SolidBrush brush = new SolidBrush(quad.Item3))
                    {
                        graphics.FillPolygon(brush, quad.Item2);
                    }
                }

                foreach (Text text in TextManager.Texts)
                {
                    if (text.Visible && !string.IsNullOrEmpty(text.DisplayText))
                    {
                        DrawText(graphics, text, camera, view);
                    }
                }
            }

            using (GdiGraphics formGraphics = Form.CreateGraphics())
            {
                formGraphics.DrawImageUnscaled(mBackBuffer, 0, 0);
            }
        }

        private static PointF[] ProjectCorners(Sprite sprite, Camera camera, Size view, out float depth)
        {
            float cosX = (float)System.Math.Cos(sprite.RotationX), sinX = (float)System.Math.Sin(sprite.RotationX);
            float cosY = (float)System.Math.Cos(sprite.RotationY), sinY = (float)System.Math.Sin(sprite.RotationY);
            float[,] local = { { -1, 1 }, { 1, 1 }, { 1, -1 }, { -1, -1 } };
            PointF[] corners = new PointF[4];
            for (int i = 0; i < 4; i++)
            {
                float x = local[i, 0] * sprite.ScaleX, y = local[i, 1] * sprite.ScaleY;
                // Rotated about X, then about Y, then moved to the sprite's position.
                float y1 = y * cosX, z1 = y * sinX;
                float cornerDepth;
                if (!camera.Project(sprite.X + x * cosY + z1 * sinY, sprite.Y + y1, sprite.Z - x * sinY + z1 * cosY,
                    view, out corners[i], out cornerDepth))
                {
                    depth = 0;
                    return null;
                }
            }
            PointF center;
            camera.Project(sprite.X, sprite.Y, sprite.Z, view, out center, out depth);
            return corners;
        }

        private static void DrawText(GdiGraphics graphics, Text text, Camera camera, Size view)
        {
            PointF position;
            float depth;
            if (!camera.Project(text.X, text.Y, text.Z, view, out position, out depth))
            {
                return;
            }
            float pixelsPerUnit = view.Height / (2 * Camera.TAN_HALF_FIELD_OF_VIEW * depth);
            string[] lines = text.DisplayText.Split('\n');
            float firstLineY = text.VerticalAlignment == VerticalAlignment.Center ?
                position.Y - (lines.Length - 1) * text.NewLineDistance * pixelsPerUnit / 2 :
                position.Y + text.Scale * pixelsPerUnit;

            using (Font font = new Font(FontFamily.GenericMonospace, System.Math.Max(1f, 1.6f * text.Scale * pixelsPerUnit), GraphicsUnit.Pixel))
            using (SolidBrush brush = new SolidBrush(Color.FromArgb(ToByte(text.Red), ToByte(text.Green), ToByte(text.Blue))))
            using (StringFormat centered = new StringFormat())
            {
                centered.Alignment = StringAlignment.Center;
                centered.LineAlignment = StringAlignment.Center;
                float advance = text.Spacing * pixelsPerUnit;
                for (int line = 0; line < lines.Length; line++)
                {
                    float y = firstLineY + line * text.NewLineDistance * pixelsPerUnit;
                    // Each letter is centred on its own slot, Spacing apart.
                    float x = text.HorizontalAlignment == Graphics.HorizontalAlignment.Center ?
                        position.X - (lines[line].Length - 1) * advance / 2 : position.X + advance / 2;
                    foreach (char letter in lines[line])
                    {
                        graphics.DrawString(letter.ToString(), font, brush, x, y, centered);
                        x += advance;
                    }
                }
            }
        }

        private static int ToByte(float value)
        {
            return (int)System.Math.Max(0, System.Math.Min(255, value));
        }
    }
}
