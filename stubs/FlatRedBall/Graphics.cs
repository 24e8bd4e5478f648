// Stand-in for the FlatRedBall engine: the text members Cubism calls. Texts are drawn with a
// system font, so a BitmapFont reads no files.
using System.Collections.Generic;

namespace FlatRedBall.Graphics
{
    public enum HorizontalAlignment { Left, Center }

    public enum VerticalAlignment { Top, Center }

    public enum SortType { DistanceFromCamera }

    public class Layer
    {
    }

    public class BitmapFont
    {
        public BitmapFont(string textureFile, string patternFile, string contentManagerName)
        {
        }
    }

    public class Text
    {
        public string DisplayText;
        public float X, Y, Z;
        /// <summary>
        /// Half the height of a letter.
        /// </summary>
        public float Scale = 1;
        /// <summary>
        /// The distance from one letter to the next.
        /// </summary>
        public float Spacing = 1;
        public float NewLineDistance = 2;
        public float RotationX, RotationY, RotationYVelocity;
        /// <summary>
        /// 0 to 255.
        /// </summary>
        public float Red = 255, Green = 255, Blue = 255;
        public bool Visible = true;
        public HorizontalAlignment HorizontalAlignment;
        public VerticalAlignment VerticalAlignment;
        public BitmapFont Font;

        /// <summary>
        /// Half the width of the longest line.
        /// </summary>
        public float ScaleX
        {
            get
            {
                int longest = 0;
                foreach (string line in DisplayText.Split('\n'))
                {
                    longest = System.Math.Max(longest, line.Length);
                }
                return longest * Spacing / 2;
            }
        }

        /// <summary>
        /// Half the height of all the lines.
        /// </summary>
        public float ScaleY
        {
            get { return DisplayText.Split('\n').Length * NewLineDistance / 2; }
        }
    }

    public static class TextManager
    {
        internal static readonly List<Text> Texts = new List<Text>();

        public static Text AddText(string displayText)
        {
            Text text = new Text();
            text.DisplayText = displayText;
            Texts.Add(text);
            return text;
        }

        /// <summary>
        /// Every text is drawn over the sprites, so the layer changes nothing here.
        /// </summary>
        public static Text AddText(string displayText, Layer layer)
        {
            return AddText(displayText);
        }

        public static void RemoveText(Text text)
        {
            Texts.Remove(text);
        }
    }
}
