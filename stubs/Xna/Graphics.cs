// Stand-in for the XNA 4.0 framework, which no registry serves for .NET Framework 4.8: 2D drawing
// with System.Drawing into a back buffer that is shown on a Windows Forms control, written from
// the WelriTra files that call it.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.Drawing.Text;
using System.Windows.Forms;

namespace Microsoft.Xna.Framework.Graphics
{
    public class PresentationParameters
    {
        /// <summary>
        /// The handle of the control that Present shows the back buffer on.
        /// </summary>
        public IntPtr DeviceWindowHandle { get; set; }
    }

    public class GraphicsDevice
    {
        private Control xTarget;
        internal Bitmap bmpBackBuffer = new Bitmap(1, 1);
        private Bitmap bmpFrontBuffer = new Bitmap(1, 1);

        internal GraphicsDevice(PresentationParameters xParameters)
        {
            xTarget = Control.FromHandle(xParameters.DeviceWindowHandle);
            if (xTarget != null)
                xTarget.Paint += delegate (object sender, PaintEventArgs e) { e.Graphics.DrawImageUnscaled(bmpFrontBuffer, 0, 0); };
        }

        internal void ResizeBackBuffer(int iWidth, int iHeight)
        {
            bmpBackBuffer.Dispose();
            bmpFrontBuffer.Dispose();
            bmpBackBuffer = new Bitmap(iWidth, iHeight);
            bmpFrontBuffer = new Bitmap(iWidth, iHeight);
        }

        public void Clear(Color cColor)
        {
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmpBackBuffer))
            {
                g.Clear(cColor.ToDrawing());
            }
        }

        /// <summary>
        /// Lays the back buffer over the control's background colour and shows it on the control.
        /// </summary>
        internal void Present()
        {
            if (xTarget == null || xTarget.IsDisposed)
                return;
            using (System.Drawing.Graphics g = System.Drawing.Graphics.FromImage(bmpFrontBuffer))
            {
                g.Clear(xTarget.BackColor);
                g.DrawImageUnscaled(bmpBackBuffer, 0, 0);
            }
            using (System.Drawing.Graphics g = xTarget.CreateGraphics())
            {
                g.DrawImageUnscaled(bmpFrontBuffer, 0, 0);
            }
        }
    }

    public class Texture2D : IDisposable
    {
        internal Bitmap bmpImage;
        private Dictionary<Rectangle, Bitmap> dbmpParts = new Dictionary<Rectangle, Bitmap>();

        public int Width { get { return bmpImage.Width; } }
        public int Height { get { return bmpImage.Height; } }

        internal Texture2D(Bitmap bmpImage)
        {
            this.bmpImage = bmpImage;
        }

        /// <summary>
        /// The part of the texture under xSource; where it reaches past the edges, the edge pixels
        /// are repeated, as a clamping sampler does. Each part is made once.
        /// </summary>
        internal Bitmap Part(Rectangle xSource)
        {
            Bitmap bmpPart;
            if (dbmpParts.TryGetValue(xSource, out bmpPart))
                return bmpPart;
            bmpPart = new Bitmap(xSource.Width, xSource.Height);
            for (int y = 0; y < xSource.Height; y++)
            {
                for (int x = 0; x < xSource.Width; x++)
                {
                    int iX = Math.Max(0, Math.Min(Width - 1, xSource.X + x));
                    int iY = Math.Max(0, Math.Min(Height - 1, xSource.Y + y));
                    bmpPart.SetPixel(x, y, bmpImage.GetPixel(iX, iY));
                }
            }
            dbmpParts[xSource] = bmpPart;
            return bmpPart;
        }

        public void Dispose()
        {
            bmpImage.Dispose();
            foreach (Bitmap bmpPart in dbmpParts.Values)
                bmpPart.Dispose();
        }
    }

    /// <summary>
    /// A font from an XNA font description, drawn one character at a time with the matching
    /// System.Drawing font, with Spacing extra pixels between characters.
    /// </summary>
    public class SpriteFont : IDisposable
    {
        private static readonly System.Drawing.Graphics gMeasure = System.Drawing.Graphics.FromImage(new Bitmap(1, 1));
        internal static readonly StringFormat xFormat = MeasuringFormat();

        internal Font xFont;
        internal float fSpacing;
        private Dictionary<char, float> dfAdvances = new Dictionary<char, float>();

        public int LineSpacing { get; set; }

        internal SpriteFont(Font xFont, float fSpacing)
        {
            this.xFont = xFont;
            this.fSpacing = fSpacing;
            LineSpacing = (int)Math.Ceiling(xFont.GetHeight(96));
        }

        private static StringFormat MeasuringFormat()
        {
            StringFormat xFormat = (StringFormat)StringFormat.GenericTypographic.Clone();
            xFormat.FormatFlags |= StringFormatFlags.MeasureTrailingSpaces;
            return xFormat;
        }

        internal float Advance(char c)
        {
            float fAdvance;
            if (!dfAdvances.TryGetValue(c, out fAdvance))
            {
                fAdvance = gMeasure.MeasureString(c.ToString(), xFont, PointF.Empty, xFormat).Width;
                dfAdvances[c] = fAdvance;
            }
            return fAdvance;
        }

        /// <summary>
        /// The width of the widest line, and the line count times LineSpacing.
        /// </summary>
        public Vector2 MeasureString(string sText)
        {
            // Every character is measured here with the System.Drawing font. XNA throws
            // ArgumentException for a character outside the font's regions unless the font has a
            // DefaultCharacter. DrawString behaves the same way here.
            string[] asLines = sText.Split('\n');
            float fWidth = 0;
            foreach (string sLine in asLines)
            {
                float fLine = 0;
                for (int i = 0; i < sLine.Length; i++)
                    fLine += Advance(sLine[i]) + (i > 0 ? fSpacing : 0);
                fWidth = Math.Max(fWidth, fLine);
            }
            return new Vector2(fWidth, asLines.Length * LineSpacing);
        }

        public void Dispose()
        {
            xFont.Dispose();
        }
    }

    /// <summary>
    /// Only None exists here, and both Draw overloads ignore effects. XNA also offers
    /// FlipHorizontally and FlipVertically.
    /// </summary>
    public enum SpriteEffects { None }

    public class SpriteBatch
    {
        private GraphicsDevice xDevice;
        private System.Drawing.Graphics g;

        public SpriteBatch(GraphicsDevice graphicsDevice)
        {
            xDevice = graphicsDevice;
        }

        /// <summary>
        /// Calling Begin again before End only replaces the drawing surface here, where XNA throws
        /// InvalidOperationException.
        /// </summary>
        public void Begin()
        {
            g = System.Drawing.Graphics.FromImage(xDevice.bmpBackBuffer);
            g.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
        }

        public void End()
        {
            // End without Begin, or Draw and DrawString outside Begin and End, throw
            // NullReferenceException here, where XNA throws InvalidOperationException.
            g.Dispose();
            g = null;
        }

        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color)
        {
            Draw(texture, position, sourceRectangle, color, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Draws the texture, multiplied by color, with its origin at position.
        /// </summary>
        public void Draw(Texture2D texture, Vector2 position, Rectangle? sourceRectangle, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Rectangle xSource = sourceRectangle ?? new Rectangle(0, 0, texture.Width, texture.Height);
            Bitmap bmpPart = sourceRectangle.HasValue ? texture.Part(xSource) : texture.bmpImage;
            System.Drawing.Color cTint = color.ToDrawing();
            ColorMatrix xTint = new ColorMatrix();
            xTint.Matrix00 = cTint.R / 255f;
            xTint.Matrix11 = cTint.G / 255f;
            xTint.Matrix22 = cTint.B / 255f;
            xTint.Matrix33 = cTint.A / 255f;

            using (ImageAttributes xAttributes = new ImageAttributes())
            {
                xAttributes.SetColorMatrix(xTint);
                Transform(position, rotation, scale);
                g.DrawImage(bmpPart, new System.Drawing.Rectangle((int)-origin.X, (int)-origin.Y, xSource.Width, xSource.Height), 0, 0, xSource.Width, xSource.Height, GraphicsUnit.Pixel, xAttributes);
                g.ResetTransform();
            }
        }

        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color)
        {
            DrawString(spriteFont, text, position, color, 0, Vector2.Zero, 1, SpriteEffects.None, 0);
        }

        /// <summary>
        /// Draws the text from its top left corner at position less origin, one line every
        /// LineSpacing pixels.
        /// </summary>
        public void DrawString(SpriteFont spriteFont, string text, Vector2 position, Color color, float rotation, Vector2 origin, float scale, SpriteEffects effects, float layerDepth)
        {
            Transform(position, rotation, scale);
            using (SolidBrush xBrush = new SolidBrush(color.ToDrawing()))
            {
                string[] asLines = text.Split('\n');
                for (int iLine = 0; iLine < asLines.Length; iLine++)
                {
                    float fX = -origin.X;
                    foreach (char c in asLines[iLine])
                    {
                        g.DrawString(c.ToString(), spriteFont.xFont, xBrush, fX, iLine * spriteFont.LineSpacing - origin.Y, SpriteFont.xFormat);
                        fX += spriteFont.Advance(c) + spriteFont.fSpacing;
                    }
                }
            }
            g.ResetTransform();
        }

        private void Transform(Vector2 position, float rotation, float scale)
        {
            g.TranslateTransform(position.X, position.Y);
            g.RotateTransform(rotation * 180f / (float)Math.PI);
            g.ScaleTransform(scale, scale);
        }
    }
}
