// Stand-in for the FlatRedBall engine and DirectInput: keyboard and mouse state gathered from the
// form's own key and mouse events, turned into one frame's state by each Update.
using System.Collections.Generic;
using System.Text;
using System.Windows.Forms;
using Microsoft.DirectX.DirectInput;

namespace Microsoft.DirectX.DirectInput
{
    /// <summary>
    /// Here the members take the values 0, 1, 2 and so on in declared order. BackSpace is an alias
    /// of Back, as in DirectInput, whose own Key values are keyboard scan codes and which names far
    /// more keys.
    /// </summary>
    public enum Key
    {
        Space, Return, Escape, Back, BackSpace = Back,
        UpArrow, DownArrow, LeftArrow, RightArrow, Q, P, RightShift, RightMenu
    }
}

namespace FlatRedBall.Input
{
    public static class InputManager
    {
        private static readonly Keyboard mKeyboard = new Keyboard();
        private static readonly Mouse mMouse = new Mouse();

        public static Keyboard Keyboard
        {
            get { return mKeyboard; }
        }

        public static Mouse Mouse
        {
            get { return mMouse; }
        }

        internal static void Attach(Form form)
        {
            mKeyboard.Attach(form);
            mMouse.Attach(form);
        }

        internal static void Update()
        {
            mKeyboard.Update();
            mMouse.Update();
        }
    }

    public class Keyboard
    {
        /// <summary>
        /// A form's key events do not tell right Shift and Alt from left, so either counts as the
        /// right one, the only one the game reads.
        /// </summary>
        private static readonly Dictionary<Keys, Key> mKeys = new Dictionary<Keys, Key>
        {
            { Keys.Space, Key.Space }, { Keys.Return, Key.Return }, { Keys.Escape, Key.Escape },
            { Keys.Back, Key.Back }, { Keys.Up, Key.UpArrow }, { Keys.Down, Key.DownArrow },
            { Keys.Left, Key.LeftArrow }, { Keys.Right, Key.RightArrow }, { Keys.Q, Key.Q },
            { Keys.P, Key.P }, { Keys.ShiftKey, Key.RightShift }, { Keys.Menu, Key.RightMenu }
        };

        private readonly HashSet<Key> mDown = new HashSet<Key>();
        private HashSet<Key> mPushed = new HashSet<Key>(), mReleased = new HashSet<Key>();
        private HashSet<Key> mPushedSinceUpdate = new HashSet<Key>(), mReleasedSinceUpdate = new HashSet<Key>();
        private readonly StringBuilder mTypedSinceUpdate = new StringBuilder();
        private string mTyped = "";

        internal void Attach(Form form)
        {
            form.KeyDown += delegate(object sender, KeyEventArgs e)
            {
                Key key;
                // A held key repeats KeyDown events, but mDown.Add fails after the first one, so a
                // key counts as pushed only once until it is released, as in DirectInput.
                if (mKeys.TryGetValue(e.KeyCode, out key) && mDown.Add(key))
                {
                    mPushedSinceUpdate.Add(key);
                }
            };
            form.KeyUp += delegate(object sender, KeyEventArgs e)
            {
                Key key;
                if (mKeys.TryGetValue(e.KeyCode, out key) && mDown.Remove(key))
                {
                    mReleasedSinceUpdate.Add(key);
                }
            };
            form.KeyPress += delegate(object sender, KeyPressEventArgs e)
            {
                if (!char.IsControl(e.KeyChar))
                {
                    mTypedSinceUpdate.Append(e.KeyChar);
                }
            };
        }

        internal void Update()
        {
            mPushed = mPushedSinceUpdate;
            mReleased = mReleasedSinceUpdate;
            mPushedSinceUpdate = new HashSet<Key>();
            mReleasedSinceUpdate = new HashSet<Key>();
            mTyped = mTypedSinceUpdate.ToString();
            mTypedSinceUpdate.Length = 0;
        }

        /// <summary>
        /// Pressed during the last frame.
        /// </summary>
        public bool KeyPushed(Key key)
        {
            return mPushed.Contains(key);
        }

        /// <summary>
        /// Let go during the last frame.
        /// </summary>
        public bool KeyReleased(Key key)
        {
            return mReleased.Contains(key);
        }

        /// <summary>
        /// Held now.
        /// </summary>
        public bool KeyDown(Key key)
        {
            return mDown.Contains(key);
        }

        /// <summary>
        /// The printable characters typed during the last frame.
        /// </summary>
        public string GetStringTyped()
        {
            return mTyped;
        }
    }

    public class Mouse
    {
        public enum MouseButtons { LeftButton, RightButton }

        private Form mForm;
        private System.Drawing.Point mLastPosition;
        private bool mHasLastPosition;
        private int mXChangeSinceUpdate, mYChangeSinceUpdate;
        private HashSet<MouseButtons> mReleased = new HashSet<MouseButtons>();
        private HashSet<MouseButtons> mReleasedSinceUpdate = new HashSet<MouseButtons>();

        /// <summary>
        /// The cursor's Y in the window, in pixels.
        /// </summary>
        public int Y { get; private set; }
        public int XChange { get; private set; }
        public int YChange { get; private set; }

        internal void Attach(Form form)
        {
            mForm = form;
            form.MouseMove += delegate(object sender, MouseEventArgs e)
            {
                if (mHasLastPosition)
                {
                    mXChangeSinceUpdate += e.X - mLastPosition.X;
                    mYChangeSinceUpdate += e.Y - mLastPosition.Y;
                }
                mLastPosition = e.Location;
                mHasLastPosition = true;
            };
            form.MouseUp += delegate(object sender, MouseEventArgs e)
            {
                if (e.Button == System.Windows.Forms.MouseButtons.Left)
                {
                    mReleasedSinceUpdate.Add(MouseButtons.LeftButton);
                }
                else if (e.Button == System.Windows.Forms.MouseButtons.Right)
                {
                    mReleasedSinceUpdate.Add(MouseButtons.RightButton);
                }
            };
        }

        internal void Update()
        {
            XChange = mXChangeSinceUpdate;
            YChange = mYChangeSinceUpdate;
            mXChangeSinceUpdate = mYChangeSinceUpdate = 0;
            Y = mLastPosition.Y;
            mReleased = mReleasedSinceUpdate;
            mReleasedSinceUpdate = new HashSet<MouseButtons>();
        }

        /// <summary>
        /// Forgets the movement gathered so far; the next move starts from where the cursor is.
        /// </summary>
        internal void Reset()
        {
            mXChangeSinceUpdate = mYChangeSinceUpdate = 0;
            mHasLastPosition = false;
        }

        public bool ButtonReleased(MouseButtons button)
        {
            return mReleased.Contains(button);
        }

        public bool IsInGameWindow()
        {
            return mForm.ClientRectangle.Contains(mForm.PointToClient(Cursor.Position));
        }

        /// <summary>
        /// Moves the cursor without counting the jump as movement.
        /// </summary>
        public void SetScreenPosition(int x, int y)
        {
            Cursor.Position = new System.Drawing.Point(x, y);
            mLastPosition = mForm.PointToClient(Cursor.Position);
        }
    }
}
