/*
 * Tracks keyboard and mouse state across frames so callers can tell held keys and buttons apart
 * from fresh presses and releases. Update must run once per frame: it moves the current snapshots
 * into the previous ones, reads new ones, and recomputes the screen mouse position. Every edge
 * check compares those two snapshots, and the selection rectangle is built from the public press
 * point and world cursor fields.
 */
using System;
using System.Linq;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Audio;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Media;

namespace WelriTra
{
    public class Input
    {
        private KeyboardState lastks;
        private KeyboardState thisks;

        private MouseState lastms;
        private MouseState thisms;

        public Vector2 v2MouseOffset=Vector2.Zero;
        public Vector2 v2MousePosScreen=Vector2.Zero;
        public Vector2 v2MousePosWorld=Vector2.Zero;
        public Vector2 v2MouseDownAt=Vector2.Zero;
        public Vector2 v2ShiftDownAt = Vector2.Zero;

        public bool bMouseDownOnObject=false;
        public bool bJustSelected = false;
        public bool bInSquareSelect = false;

        public Input()
        {
            // Seeding the current snapshots here means the first Update already has a real
            // previous state, so a key held at start-up does not count as a press.
            this.thisks=Keyboard.GetState();
            this.thisms=Mouse.GetState();
        }

        //square select
        public Rectangle GetSelectionRec()
        {
            // Min and Max let a drag in any direction give a non-negative size: press at (50,80),
            // cursor at (20,100) gives x 20, y 80, width 30, height 20.
            int selection_x = (int)Math.Min(this.v2MouseDownAt.X,this.v2MousePosWorld.X);
            int selection_y = (int)Math.Min(this.v2MouseDownAt.Y, this.v2MousePosWorld.Y);
            int selection_width = (int)Math.Max(this.v2MouseDownAt.X, this.v2MousePosWorld.X) - selection_x;
            int selection_height = (int)Math.Max(this.v2MouseDownAt.Y, this.v2MousePosWorld.Y) - selection_y;
            
            return new Rectangle(selection_x, selection_y, selection_width, selection_height);
        }

        public void Update()
        {
            // The copy must come before the new read, or the previous and current states would
            // match and no press or release would ever be seen.
            this.lastks=this.thisks;
            this.lastms=this.thisms;

            this.thisks=Keyboard.GetState();
            this.thisms=Mouse.GetState();

            this.v2MousePosScreen = new Vector2(this.thisms.X, this.thisms.Y)-this.v2MouseOffset;
        }

        public bool KeyDown(Keys key)
        {
            return thisks.IsKeyDown(key);
        }

        public bool KeyPressed(Keys key)
        {
            return (thisks.IsKeyDown(key) && lastks.IsKeyUp(key));
        }

        public bool KeyReleased(Keys key)
        {
            return (lastks.IsKeyDown(key) && thisks.IsKeyUp(key));
        }

        //mouse button methods
        public bool LeftMouseDown() { return thisms.LeftButton == ButtonState.Pressed; }
        public bool LeftMouseClicked() { return thisms.LeftButton == ButtonState.Pressed && lastms.LeftButton == ButtonState.Released; }
        public bool LeftMouseReleased() { return lastms.LeftButton == ButtonState.Pressed && thisms.LeftButton == ButtonState.Released; }

        public bool RightMouseDown() { return thisms.RightButton == ButtonState.Pressed; }
        public bool RightMouseClicked() { return thisms.RightButton == ButtonState.Pressed && lastms.RightButton == ButtonState.Released; }
        public bool RightMouseReleased() { return lastms.RightButton == ButtonState.Pressed && thisms.RightButton == ButtonState.Released; }

        /// <summary>
        /// The current offset is subtracted from both positions, so it cancels: a raw X move from
        /// 100 to 110 gives 10 whatever the offset is.
        /// </summary>
        public Vector2 v2DeltaMouseScreen { get { return this.v2MousePosScreen - (new Vector2(this.lastms.X, this.lastms.Y) - this.v2MouseOffset); } }
    }
}
