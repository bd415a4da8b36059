/*
 * Keeps the current and previous keyboard and mouse states, so callers can tell held input from
 * input that changed between two Update calls. Update moves the current states into the previous
 * ones and polls new ones. The Pressed, Clicked and Released queries compare the two, so each is
 * true only for the one Update where the change was seen. Game1 calls Update once per frame while
 * its window is active.
 */
#region Using Statements
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
 #endregion

namespace WelriTra
{
    public class Input
    {
        #region private variables
        private KeyboardState lastks;
        private KeyboardState thisks;
        private MouseState lastms;
        private MouseState thisms;
        #endregion

        #region public variables
        /// <summary>
        /// Subtracted from the raw mouse position to give v2MousePosScreen.
        /// </summary>
        public Vector2 v2MouseOffset = Vector2.Zero;
        public Vector2 v2MousePosScreen = Vector2.Zero;
        public Vector2 v2MousePosWorld = Vector2.Zero;
        public Vector2 v2MouseDownAt = Vector2.Zero;
        public Vector2 v2ShiftDownAt = Vector2.Zero;
        public bool bMouseDownOnObject = false;
        public bool bJustSelected = false;
        public bool bInSquareSelect = false;
        #endregion

        /// <summary>
        /// Seeding the current states gives the first Update a real previous state, so a key held
        /// at start-up doesn't read as newly pressed.
        /// </summary>
        public Input()
        {
            thisks = Keyboard.GetState();
            thisms = Mouse.GetState();
        }
        /// <summary>
        /// Builds the rectangle between v2MouseDownAt and v2MousePosWorld whatever the drag
        /// direction: down at (10,40) and now at (4,20) gives X 4, Y 20, W 6, H 20.
        /// </summary>
        public Rectangle GetSelectionRec()
        {
            int X = (int)Math.Min(v2MouseDownAt.X, v2MousePosWorld.X);
            int Y = (int)Math.Min(v2MouseDownAt.Y, v2MousePosWorld.Y);
            int W = (int)Math.Max(v2MouseDownAt.X, v2MousePosWorld.X) - X;
            int H = (int)Math.Max(v2MouseDownAt.Y, v2MousePosWorld.Y) - Y;
            return new Rectangle(X, Y, W, H);
        }
        public void Update()
        {
            #region Input Handling
                // The current states must move to the previous ones before polling, or every edge
                // query would compare a state with itself.
                lastks = thisks;
                lastms = thisms;
                thisks = Keyboard.GetState();
                thisms = Mouse.GetState();

                v2MousePosScreen = new Vector2(thisms.X, thisms.Y) - v2MouseOffset;
            #endregion
        }

        public bool KeyDown(Keys key)
        {
            return (thisks.IsKeyDown(key));
        }
        public bool KeyPressed(Keys key)
        {
            return (thisks.IsKeyDown(key) && lastks.IsKeyUp(key));
        }
        public bool KeyReleased(Keys key)
        {
            return (lastks.IsKeyDown(key) && thisks.IsKeyUp(key));
        }
        public bool LeftMouseDown()
        {
            return (thisms.LeftButton == ButtonState.Pressed);
        }
        public bool LeftMouseClicked()
        {
            return (thisms.LeftButton == ButtonState.Pressed) && lastms.LeftButton == ButtonState.Released;
        }
        public bool LeftMouseReleased()
        {
            return (lastms.LeftButton == ButtonState.Pressed && thisms.LeftButton == ButtonState.Released);
        }
        public bool RightMouseDown()
        {
            return (thisms.RightButton == ButtonState.Pressed);
        }
        public bool RightMouseClicked()
        {
            return (thisms.RightButton == ButtonState.Pressed) && lastms.RightButton == ButtonState.Released;
        }
        public bool RightMouseReleased()
        {
            return (lastms.RightButton == ButtonState.Pressed && thisms.RightButton == ButtonState.Released);
        }

        public Vector2 v2DeltaMouseScreen
        {
            get
            {
                // The offset is subtracted from both positions, so the delta equals the raw
                // movement.
                return v2MousePosScreen - (new Vector2(lastms.X, lastms.Y) - v2MouseOffset);
            }
        }
       
    }
}
