// Stand-in for the XNA 4.0 framework, which no registry serves for .NET Framework 4.8: the input
// devices, plain, written from the WelriTra files that read them. The keyboard is read from the
// program's key messages, the mouse from Windows Forms; there is no gamepad.
using System.Collections.Generic;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Input
{
    /// <summary>
    /// Named as the Windows virtual-key codes they stand for.
    /// </summary>
    public enum Keys
    {
        Space = 0x20,
        NumPad0 = 0x60, NumPad1, NumPad2, NumPad3, NumPad4, NumPad5, NumPad6, NumPad7, NumPad8, NumPad9,
        LeftShift = 0xA0, RightShift, LeftControl, RightControl,
    }

    public enum ButtonState { Released, Pressed }

    public struct KeyboardState
    {
        private HashSet<Keys> lenDown;

        internal KeyboardState(HashSet<Keys> lenDown)
        {
            this.lenDown = lenDown;
        }

        public bool IsKeyDown(Keys key)
        {
            return lenDown != null && lenDown.Contains(key);
        }

        public bool IsKeyUp(Keys key)
        {
            return !IsKeyDown(key);
        }
    }

    /// <summary>
    /// Follows the key-down and key-up messages that reach the program's message loop.
    /// </summary>
    public static class Keyboard
    {
        private static KeyFilter xFilter;

        public static KeyboardState GetState()
        {
            if (xFilter == null)
            {
                xFilter = new KeyFilter();
                Application.AddMessageFilter(xFilter);
            }
            return new KeyboardState(new HashSet<Keys>(xFilter.lenDown));
        }

        private class KeyFilter : IMessageFilter
        {
            public HashSet<Keys> lenDown = new HashSet<Keys>();

            public bool PreFilterMessage(ref Message m)
            {
                // WM_KEYDOWN and WM_SYSKEYDOWN, WM_KEYUP and WM_SYSKEYUP
                if (m.Msg == 0x100 || m.Msg == 0x104)
                    lenDown.Add((Keys)(int)m.WParam);
                else if (m.Msg == 0x101 || m.Msg == 0x105)
                    lenDown.Remove((Keys)(int)m.WParam);
                return false;
            }
        }
    }

    public struct MouseState
    {
        public int X { get; internal set; }
        public int Y { get; internal set; }
        public ButtonState LeftButton { get; internal set; }
        public ButtonState RightButton { get; internal set; }
    }

    /// <summary>
    /// The pointer's position on the screen and its two main buttons.
    /// </summary>
    public static class Mouse
    {
        public static MouseState GetState()
        {
            MouseState xState = new MouseState();
            xState.X = Control.MousePosition.X;
            xState.Y = Control.MousePosition.Y;
            xState.LeftButton = (Control.MouseButtons & MouseButtons.Left) != 0 ? ButtonState.Pressed : ButtonState.Released;
            xState.RightButton = (Control.MouseButtons & MouseButtons.Right) != 0 ? ButtonState.Pressed : ButtonState.Released;
            return xState;
        }
    }

    public struct GamePadButtons
    {
        public ButtonState Back { get { return ButtonState.Released; } }
    }

    public struct GamePadState
    {
        public GamePadButtons Buttons { get { return new GamePadButtons(); } }
    }

    /// <summary>
    /// No gamepad is connected.
    /// </summary>
    public static class GamePad
    {
        public static GamePadState GetState(PlayerIndex playerIndex)
        {
            return new GamePadState();
        }
    }
}
