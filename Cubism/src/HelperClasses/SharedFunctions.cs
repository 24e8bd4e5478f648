/*
 * Static helpers that screens use to reset the camera, fit a background sprite to the view, create
 * centred text with a font chosen by its size, place sprites and convert angles. None of them
 * keeps any state of its own.
 */
using System;
using FlatRedBall;
using FlatRedBall.Math;
using FlatRedBall.Math.Geometry;
using FlatRedBall.Graphics;
using FlatRedBall.Audio;
using FlatRedBall.Input;
using FlatRedBall.Gui;
using Cubism.DataClasses;

namespace Cubism.HelperClasses
{
    class SharedFunctions
    {
        public static void CameraToDefaultLocation()
        {
            //Camera to default location..
            SpriteManager.Camera.X = SpriteManager.Camera.Y = SpriteManager.Camera.RotationX = SpriteManager.Camera.RotationY =
                SpriteManager.Camera.RotationZ = 0;

            // With X, Y and all rotations set to zero, only the depth differs from the origin, so
            // every caller starts from the same view.
            SpriteManager.Camera.Z = GameRepository.CAMERA_DEFAULT_DEPTH;
        }

        public static void SetBackground(Sprite psprBackground, bool bStretchBasedOnHeight)
        {
            // The scales are taken from the camera's visible edge distances at the sprite's own
            // depth, so the background fills the view at that depth.
            psprBackground.ScaleY = SpriteManager.Camera.RelativeYEdgeAt(psprBackground.Z);
            psprBackground.ScaleX = SpriteManager.Camera.RelativeXEdgeAt(psprBackground.Z);

            SpriteManager.Camera.CameraCullMode = CameraCullMode.Spherical;
        }

        public static void InitGameScreenTextObject(ref Text pText, string pDisplayText, float pX, float pY, float pZ, float pScale)
        {
            pText = TextManager.AddText(pDisplayText);

            pText.X = pX;
            pText.Y = pY;
            pText.Z = pZ;

            pText.Scale = pScale;
            pText.Spacing = pScale;

            pText.HorizontalAlignment = HorizontalAlignment.Center;
            pText.VerticalAlignment = VerticalAlignment.Center;

            pText.NewLineDistance = pScale * 2;

            // Scales above 1.5 use the large bitmap font, and 1.5 or below use the small one. Line
            // spacing is twice the scale, for example 4 for a scale of 2.
            if (pScale > 1.5f)
            {
                pText.Font = GameRepository.BITMAP_FONT;
            }
            else
            {
                pText.Font = GameRepository.SMALL_BITMAP_FONT;
            }
        }

        public static void PositionSprite(Sprite pSprite, float pX, float pY, float pZ, float pRotationX, float pRotationY, float pScaleX, float pScaleY)
        {
            pSprite.X = pX;
            pSprite.Y = pY;
            pSprite.Z = pZ;

            // Z rotation is left unchanged.
            pSprite.RotationX = pRotationX;
            pSprite.RotationY = pRotationY;

            pSprite.ScaleX = pScaleX;
            pSprite.ScaleY = pScaleY;
        }

        public static float ConvertDegreesToRadians(double degrees)
        {
            // For example, 180 degrees gives π (about 3.1416), and 90 degrees gives about 1.5708.
            double radians = (Math.PI / 180) * degrees;
            return (float)(radians);
        }
    }
}
