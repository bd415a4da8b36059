using System;
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace WelriTra
{
    /// <summary>
    /// Static helpers for masks, bit tests, vector math, key labels and pixel-width text wrapping.
    /// </summary>
    public class Utility
    {
        #region Int methods

        /// <summary>
        /// Both ends are inclusive: 5 is within 1..5.
        /// </summary>
        public static bool IsWithinRange(int iValue, int iMin, int iMax)
        {
            if (iValue >= iMin && iValue <= iMax) return true;
            else return false;
        }

        public static bool IsWithinRange(float iValue, float iMin, float iMax)
        {
            if (iValue >= iMin && iValue <= iMax) return true;
            else return false;
        }

        /// <summary>
        /// Layers are 1-based, so layer 1 sets bit 0 and layer 3 sets bit 2; layers 1 and 3 give 5.
        /// Only the first eight layers count, and a layer of 0 or below shifts by a negative count,
        /// which C# masks to the low five bits.
        /// </summary>
        public static int CreateIntMask(params int[] iLayers)
        {
            int iMask = 0;
            for (int i = 0; i < iLayers.Length && i < 8; i++)
            {
                int j = 1 << (iLayers[i] - 1);
                iMask |= j;
            }
            return iMask;
        }

        

        #endregion

        #region Boolean/Byte methods

        /// <summary>
        /// Element i sets bit i, so (true, false, true) gives 5. Elements past the eighth are
        /// ignored, and an empty call gives 0.
        /// </summary>
        public static byte CreateByteMask(params bool[] baTrueBytes)
        {
            byte iMask = 0;

            for (int i = 0; i < baTrueBytes.Length && i < 8; i++)
            {
                if (baTrueBytes[i])
                {
                    byte bitmask = (byte)(1 << i);

                    iMask |= bitmask;
                }
            }
            return iMask;
        }

        /// <summary>
        /// bitIndex 0 is the lowest bit, matching CreateByteMask. An index of 8 or more casts to a
        /// zero mask and always gives false.
        /// </summary>
        public static bool GetBitFromByte(byte by, int bitIndex)
        {
            byte bitmask = (byte)(1 << (bitIndex));

            return ((by & bitmask) != 0);
        }

        /// <summary>
        /// Inverse of CreateByteMask: element i holds bit i, so 5 gives true, false, true, then
        /// five false.
        /// </summary>
        public static bool[] GetBitsFromByte(byte by)
        {
            bool[] baReturn = new bool[8];

            for (int i = 0; i < 8; i++)
            {
                byte bitmask = (byte)(1 << i);

                baReturn[i] = ((by & bitmask) != 0);
            }

            return baReturn;
        }

        #endregion

        #region List methods
        /// <summary>
        /// The loop body is empty, so the result is always an empty list.
        /// </summary>
        public static List<long> GetAllPlayersExcept(long[] laArray, params long[] laExceptedPlayers)
        {
            List<long> laListToReturn = new List<long>();

            foreach (long l in laArray)
            {

            }

            return laListToReturn;
        }
        #endregion

        #region Physics methods

        /// <summary>
        /// 
        /// Checks if two circles (certain objects can overload the perimeter variable) defined by Vector2 positions and float radiuses
        /// overlap.
        /// 
        /// </summary>
        public static bool CheckCircularCollisionAgainstPosition(Vector2 pos1, Vector2 pos2, float radius1, float radius2)
        {
            float fDistanceX = pos1.X - pos2.X;
            float fDistanceY = pos1.Y - pos2.Y;

            float fRadiusSum = radius1 + radius2;

            // Squared distances are compared, so no square root is taken. Circles that only touch,
            // with distance equal to the radius sum, do not count as overlapping.
            if ((fDistanceX * fDistanceX) + (fDistanceY * fDistanceY) < fRadiusSum * fRadiusSum)
                return true;
            else
                return false;
        }


        #endregion

        #region Vector methods

        public static float Vector2ToRadians(Vector2 v2Dir)
        {
            // X and Y are passed in swapped order, so (0, 1) gives 0 and (1, 0) gives pi/2. The
            // angle is measured from +Y toward +X, not the usual angle from +X.
            return (float)Math.Atan2(v2Dir.X, v2Dir.Y);
        }
        
        /// <summary>
        /// Rounds to whole numbers but keeps the float type. Math.Round uses banker's rounding, so
        /// 2.5 becomes 2 and 3.5 becomes 4.
        /// </summary>
        public static Vector2 Vector2_ToInts(Vector2 vector2)
        {
            vector2.X = (int)(Math.Round(vector2.X));
            vector2.Y = (int)(Math.Round(vector2.Y));

            return vector2;
        }

        /// <summary>
        /// A zero vector from two 0.5 draws would normalize to NaN components.
        /// </summary>
        public static Vector2 RandomizeVector2Direction(Random rand)
        {
            //Normalizing the vectors so that when moving in diagonals, the resulting vector has a length equal to the speed, not a length equal to 1.4 times the speed.
            return Vector2.Normalize(new Vector2(((float)rand.NextDouble() * 2) - 1, ((float)rand.NextDouble() * 2) - 1));
        }

        /// <summary>
        /// The point is moved so the origin is at zero, rotated about Z, then moved back.
        /// </summary>
        public static Vector2 RotateVector2AroundPoint(Vector2 v2OriginPoint, Vector2 v2VectorToRotate, float fRotation)
        {
            Vector2 RotationVector = v2VectorToRotate - v2OriginPoint;
            Vector2 ReturnVector = Vector2.Transform(RotationVector, Matrix.CreateRotationZ(fRotation));

            return ReturnVector + v2OriginPoint;
        }

        public static Vector2 RotateDirectionVector(Vector2 v2DirectionToRotate, float fRotation)
        {
            return Vector2.Transform(v2DirectionToRotate, Matrix.CreateRotationZ(fRotation));
        }


        /// <summary>
        /// Vector2 FindClosestStraightLine(Vector2 v2Origin, Vector2 v2Target)
        /// ----
        /// 
        /// Returns the closes straight line between two points. Use this to check whether you can see a target while its standing in a straight line 
        /// horizontally or vertically.
        /// 
        /// Pythag may be more accurate, but it's good for most purposes I guess.
        /// 
        /// </summary>
        public static Vector2 FindClosestStraightLine(Vector2 v2Origin, Vector2 v2Target)
        {
            Vector2 vecReturn;

            if (MathHelper.Distance(v2Origin.Y, v2Target.Y) < MathHelper.Distance(v2Origin.X, v2Target.X))
            {
                // The vertical distance is shorter
                vecReturn = new Vector2(0, v2Target.Y - v2Origin.Y);
            }
            else
            {
                // The horizontal distance is shorter
                vecReturn = new Vector2(v2Target.X - v2Origin.X, 0);
            }

            return vecReturn;
        }

        /// <summary>
        /// After normalizing, the checks run in a fixed order, so a diagonal goes to the first
        /// match. (0.707, -0.707) gives 1 (right), not 0. A zero vector normalizes to NaN, fails
        /// every test and gives 4. The codes match AnimationDirectionToVector2: 0 up, 1 right, 2
        /// down, 3 left.
        /// </summary>
        public static byte ConvertV2DirectionToClosestByteDirection(Vector2 v2Dir)
        {
            v2Dir.Normalize();

            if (v2Dir.X >= 0.5f)
                return 1;
            else if (v2Dir.Y <= -0.5f)
                return 0;
            else if (v2Dir.X <= -0.5f)
                return 3;
            else if (v2Dir.Y >= 0.5f)
                return 2;
            else
                return 4;

        }

        /// <summary>
        /// Vector2 AnimationDirectionToVector2(int iAnimationDir)
        /// -----
        /// iAnimationDir = 0 >>> Animation Direction Up
        /// iAnimationDir = 1 >>> Animation Direction Right
        /// iAnimationDir = 2 >>> Animation Direction Down
        /// iAnimationDir = 3 >>> Animation Direction Left
        /// 
        /// Animation directions are currently set up OUTSIDE of this function. For the accepted directions, peep the 
        /// cell above.
        /// 
        /// </summary>
        public static Vector2 AnimationDirectionToVector2(int iAnimationDir)
        {
            // Any value other than 0, 1 or 2 falls through to Left, including 4 from
            // ConvertV2DirectionToClosestByteDirection.
            if (iAnimationDir == 0)
            {
                //Up
                return new Vector2(0, -1);
            }
            else if (iAnimationDir == 1)
            {
                //Right
                return new Vector2(1, 0);
            }
            else if (iAnimationDir == 2)
            {
                //Down
                return new Vector2(0, 1);
            }
            else
            {
                //Left
                return new Vector2(-1, 0);
            }
        }


        /// <summary>
        /// Point Vector2ToPoint(Vector2 v2Vector)
        /// ---
        /// Converts Vector2 position variables to integer-based Point datatype.
        /// 
        /// Good when wanting to take snapshots of positions of sprites during gameplay.
        /// 
        /// </summary>
        public static Point Vector2ToPoint(Vector2 v2Vector)
        {
            // The cast truncates toward zero, so -0.5 becomes 0 and 1.9 becomes 1.
            return new Point((int)v2Vector.X, (int)v2Vector.Y);
        }

        /// <summary>
        /// Vector2 PointToVector2(Point xPoint)
        /// ----
        /// Converts integer-based Point datatype to Vector2 position variables.
        /// 
        /// Good when wanting to take snapshots of positions of sprites during gameplay.
        /// 
        /// </summary>
        public static Vector2 PointToVector2(Point xPoint)
        {
            return new Vector2(xPoint.X, xPoint.Y);
        }


        #endregion

        #region String methods

        /// <summary>
        /// Labels are kept to at most three characters. Long names without a case here are cut, so
        /// Escape becomes "Esc".
        /// </summary>
        public static string String_ConvertFromKeyEnum(Keys enKey)
        {
            string s = enKey.ToString();
            
            //CONVERT SOME STRINGS THAT ARE WAY TOO LONG
            switch (enKey)
            {
                case Keys.LeftControl:
                    s = "LCt";
                    break;
                case Keys.RightControl:
                    s = "RCt";
                    break;
                case Keys.LeftShift:
                    s = "LSh";
                    break;
                case Keys.RightShift:
                    s = "RSh";
                    break;
                case Keys.Space:
                    s = "SPC";
                    break;
                case Keys.NumPad0:
                    s = "N0";
                    break;
                case Keys.NumPad1:
                    s = "N1";
                    break;
                case Keys.NumPad2:
                    s = "N2";
                    break;
                case Keys.NumPad3:
                    s = "N3";
                    break;
                case Keys.NumPad4:
                    s = "N4";
                    break;
                case Keys.NumPad5:
                    s = "N5";
                    break;
                case Keys.NumPad6:
                    s = "N6";
                    break;
                case Keys.NumPad7:
                    s = "N7";
                    break;
                case Keys.NumPad8:
                    s = "N8";
                    break;
                case Keys.NumPad9:
                    s = "N9";
                    break;
            }

            // This also cuts enum names with no mapping, so two different keys can end up with the
            // same label.
            if (s.Length > 3)
                s = s.Substring(0, 3);

            return s;
        }


        /// <summary>
        /// String String_CutToSize(string p_sString, int p_iMaxLength, SpriteFont p_xFont)
        /// ----
        /// This function can be used to make a string automatically cut itself to a specified length.
        /// In other words, itll move the words to the next line if they are too long.
        /// 
        /// An example could be where you're making the textbox and you want to make sure the text is never too long.
        /// 
        /// bParse = should we keep the special " " format (like [p0] "colors" for the text in the textbox)
        /// 
        /// </summary>
        public static string String_CutToSize(string p_sString, int p_iMaxLength, SpriteFont p_xFont)
        {
            return String_CutToSize(p_sString, p_iMaxLength, p_xFont, true);
        }
        /// <summary>
        /// Takes one word at a time, counting its trailing space. When bParse is set, markup is
        /// measured without its width but copied into the output. iLastEvenLengthIndex is the input
        /// index just after the last word that fit. When a word overflows, the line is flushed and
        /// the index rewinds so that word starts the next line.
        /// </summary>
        public static string String_CutToSize(string p_sString, int p_iMaxLength, SpriteFont p_xFont, bool bParse)
        {
            int iLastEvenLengthIndex = 0;
            int iIndex = 0;
            string sReturnString = "";
            string sAddedString = "";

            string sCutString = "";
            string sCutAddedString = "";
            string sParsedCutString = "";

            // An empty input skips the loop and returns "".
            while (iIndex < p_sString.Length)
            {
                string sNewTextPart = p_sString.Substring(iIndex);

                int i2SpaceFirst = sNewTextPart.IndexOf(" ");

                string s;

                if (i2SpaceFirst == -1)
                    s = sNewTextPart;
                else
                    s = sNewTextPart.Substring(0, (i2SpaceFirst + 1));
                string sCutS = s;
                if (bParse)
                {
                    // "{/}" is removed first so the brace stripping below only sees an opening
                    // tag.
                    sCutS = sCutS.Replace("{/}", "");

                    // Only the first {...} pair in a word is removed from the measured copy.
                    int i = sCutS.IndexOf('{');
                    int j;
                    if (i >= 0)
                    {
                        j = sCutS.IndexOf('}');
                        if (j >= 0)
                            sCutS = sCutS.Remove(i, j - i + 1);
                    }

                    i = sCutS.IndexOf("[p");
                    // This search runs before the i >= 0 check. If "[p" is missing, i is -1, so
                    // the search starts at 0. A "[p" with no later "]" is measured as it is.
                    int i2 = sCutS.IndexOf("]", i + 1);
                    if (i >= 0 && i2 >= 0)
                    {
                        sCutS = sCutS.Remove(i, i2 - i + 1);
                    }
                }

                sAddedString = sCutString + s;
                sCutAddedString = sParsedCutString + sCutS;
                

                iIndex += s.Length;

                if (p_xFont.MeasureString(sCutAddedString).X > p_iMaxLength)
                {
                    bool bLongWord = false;
                    // A single word wider than the limit cannot fit on any line, so it is written
                    // on its own line instead of rewinding forever. Words before it on the line
                    // are flushed first, and the word is read again on a fresh line.
                    if (sCutString == "" && p_xFont.MeasureString(sCutS).X > p_iMaxLength)
                    {
                        bLongWord = true;
                    }

                    if (bLongWord)
                    {
                        // The word is appended as written, so it keeps its markup.
                        sReturnString = sReturnString + sCutString + s + "\n";

                        sCutString = "";
                        sAddedString = "";
                        sParsedCutString = "";
                        
                        iLastEvenLengthIndex = iIndex;
                    }
                    else
                    {
                        sReturnString = sReturnString + sCutString + "\n";

                        sCutString = "";
                        sParsedCutString = "";
                        
                        // The rewind means the overflowing word is read again and measured on a
                        // fresh line.
                        iIndex = iLastEvenLengthIndex;
                    }
                }
                else
                {
                    sCutString = sAddedString;
                    sParsedCutString = sCutAddedString;
                    
                    iLastEvenLengthIndex = iIndex;
                }
            }

            // sAddedString is the last accumulated line plus the last word, and it is never
            // measured against the limit.
            return sReturnString + sAddedString;
        }
        #endregion
    }
}
