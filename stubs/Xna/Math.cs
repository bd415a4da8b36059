// Stand-in for the XNA 4.0 framework, which no registry serves for .NET Framework 4.8: the value
// types and maths that the WelriTra files call, written from those callers.
using System;

namespace Microsoft.Xna.Framework
{
    /// <summary>
    /// A 2D vector of floats.
    /// </summary>
    public struct Vector2
    {
        public float X;
        public float Y;

        public static Vector2 Zero { get { return new Vector2(0, 0); } }

        public Vector2(float x, float y)
        {
            X = x;
            Y = y;
        }

        /// <summary>
        /// Scales the vector to length 1; a zero vector gives NaN components.
        /// </summary>
        public void Normalize()
        {
            float fLength = (float)Math.Sqrt(X * X + Y * Y);
            X /= fLength;
            Y /= fLength;
        }

        public static Vector2 Normalize(Vector2 v2Value)
        {
            v2Value.Normalize();
            return v2Value;
        }

        /// <summary>
        /// Transforms the point by the matrix, as a row vector (x, y) times it.
        /// </summary>
        public static Vector2 Transform(Vector2 v2Position, Matrix xMatrix)
        {
            return new Vector2(v2Position.X * xMatrix.M11 + v2Position.Y * xMatrix.M21,
                v2Position.X * xMatrix.M12 + v2Position.Y * xMatrix.M22);
        }

        public static Vector2 operator +(Vector2 v2A, Vector2 v2B)
        {
            return new Vector2(v2A.X + v2B.X, v2A.Y + v2B.Y);
        }

        public static Vector2 operator -(Vector2 v2A, Vector2 v2B)
        {
            return new Vector2(v2A.X - v2B.X, v2A.Y - v2B.Y);
        }
    }

    public struct Point
    {
        public int X;
        public int Y;

        public Point(int x, int y)
        {
            X = x;
            Y = y;
        }
    }

    public struct Rectangle
    {
        public int X;
        public int Y;
        public int Width;
        public int Height;

        public Rectangle(int x, int y, int width, int height)
        {
            X = x;
            Y = y;
            Width = width;
            Height = height;
        }
    }

    /// <summary>
    /// A colour with premultiplied alpha, as XNA keeps it: multiplying by a float scales all four
    /// channels, so Color.Black * 0.4f is a 40% black.
    /// </summary>
    public struct Color
    {
        public byte R;
        public byte G;
        public byte B;
        public byte A;

        public static Color Black { get { return new Color(0, 0, 0); } }
        public static Color Blue { get { return new Color(0, 0, 255); } }
        public static Color Red { get { return new Color(255, 0, 0); } }
        public static Color White { get { return new Color(255, 255, 255); } }
        public static Color Transparent { get { return new Color(0, 0, 0, 0); } }

        public Color(int r, int g, int b) : this(r, g, b, 255)
        {
        }

        public Color(int r, int g, int b, int a)
        {
            R = ToByte(r);
            G = ToByte(g);
            B = ToByte(b);
            A = ToByte(a);
        }

        private static byte ToByte(float fValue)
        {
            return (byte)Math.Max(0, Math.Min(255, fValue));
        }

        public static Color operator *(Color cColor, float fScale)
        {
            return new Color((int)(cColor.R * fScale), (int)(cColor.G * fScale), (int)(cColor.B * fScale), (int)(cColor.A * fScale));
        }

        /// <summary>
        /// The same colour with straight alpha, as System.Drawing draws it.
        /// </summary>
        internal System.Drawing.Color ToDrawing()
        {
            if (A == 0)
                return System.Drawing.Color.FromArgb(0, 0, 0, 0);
            return System.Drawing.Color.FromArgb(A, ToByte(R * 255f / A), ToByte(G * 255f / A), ToByte(B * 255f / A));
        }
    }

    /// <summary>
    /// Only the entries that a 2D rotation about Z uses.
    /// </summary>
    public struct Matrix
    {
        public float M11;
        public float M12;
        public float M21;
        public float M22;

        public static Matrix CreateRotationZ(float fRadians)
        {
            Matrix xMatrix = new Matrix();
            xMatrix.M11 = (float)Math.Cos(fRadians);
            xMatrix.M12 = (float)Math.Sin(fRadians);
            xMatrix.M21 = -xMatrix.M12;
            xMatrix.M22 = xMatrix.M11;
            return xMatrix;
        }
    }

    public static class MathHelper
    {
        public static float Distance(float fValue1, float fValue2)
        {
            return Math.Abs(fValue1 - fValue2);
        }
    }

    public enum PlayerIndex { One, Two, Three, Four }

    public class GameTime
    {
    }
}

namespace Microsoft.Xna.Framework.Audio
{
}

namespace Microsoft.Xna.Framework.Media
{
}
