/*
 * Splits text marked with brace tags into coloured strips and draws them with a shadow. TextBatch
 * parses once in its constructor: text between tags becomes strips with their own pixel offsets,
 * and newlines start new rows. The widest line and the last row give the block's size, which
 * Render uses for alignment. TextBatch2 instead keeps every strip at one origin, padding each
 * coloured piece with blanks so it lines up with a final main-colour strip. In both,
 * OverridePosition caps how many characters Render draws until CancelOverride, and icons in
 * lxProcessedIcons are drawn after the text, placed in character cells.
 */
using System.Collections.Generic;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Graphics;

namespace WelriTra
{

    public class TextBatch
    {
        public List<TextItem> lxProcessedTexts = new List<TextItem>();
        public List<IconItem> lxProcessedIcons = new List<IconItem>();
        public string sOriginalText; // This is the sOriginalText including the formatting characters
        public string sCleanText; // This is the sCleanText, the text without the formatting characters
        /// <summary>
        /// Character cap used by Render while the override is on. It counts characters of the
        /// tag-free text with each newline as one, the same units as GetTotalLength.
        /// </summary>
        private int iTextPosition = 0;
        /// <summary>
        /// Off by default, so Render draws the whole text until OverridePosition is called.
        /// </summary>
        private bool bUsePositionOverride = false;
        /// <summary>
        /// Drawn one pixel right and down under each strip; Render multiplies it by the alpha
        /// passed in.
        /// </summary>
        public Color cShadow = Color.Black * 0.4f;
        /// <summary>
        /// Width of the widest line in pixels after construction, or the box width given to
        /// MakeTextCentered; Render's alignment reads this and iTextHeight.
        /// </summary>
        public int iTextWidth = 0;
        public int iTextHeight = 0;

        /// <summary>
        /// Set once by the constructor; every offset and size is measured with this font.
        /// </summary>
        private SpriteFont fontToUse;

        /// <summary>
        /// Always true when no override is on, so an uncapped batch counts as finished. With a cap
        /// it is true once the cap reaches GetTotalLength, e.g. 5 for "ab\ncd".
        /// </summary>
        public bool IsPositionAtEnd()
        {
            if (!bUsePositionOverride || iTextPosition >= GetTotalLength())
                return true;
            return false;
        }

        /// <summary>
        /// Adds each strip's length plus one for each strip that a newline ended. For "ab\ncd" the
        /// strips are "ab" (line break) and "cd", giving 2 + 1 + 2 = 5.
        /// </summary>
        public int GetTotalLength()
        {
            int iLength = 0;
            foreach (TextItem item in lxProcessedTexts)
            {
                iLength += item.sText.Length;
                if (item.bFromLineBreak) // This is to account for the newline not being in the text of the subsequent strip
                    iLength += 1;
            }

            return iLength;
        }

        /// <summary>
        /// Stays in force across Render calls until CancelOverride. The position is in
        /// GetTotalLength units, so a value past the end draws everything.
        /// </summary>
        public void OverridePosition(int position)
        {
            bUsePositionOverride = true;
            iTextPosition = position;
        }

        public void CancelOverride()
        {
            bUsePositionOverride = false;
        }

        /// <summary>
        /// Compares with the text exactly as passed to the constructor, tags included.
        /// </summary>
        public bool IsSourceText(string p_sNewText)
        {
            return p_sNewText == sOriginalText;
        }

        /// <summary>
        /// Gives where drawing stands after sText: X is the width of the part after the last
        /// newline, and Y is the newline count times the font's line spacing. For "ab\ncd" that is
        /// (width of "cd", 1 × LineSpacing); a trailing newline gives X = 0.
        /// </summary>
        public Vector2 GetOffset(string sText)
        {
            int iIndex = sText.LastIndexOf("\n");

            string sPartAfterLastReturn = sText;
            if (iIndex >= 0)
            {
                if (iIndex >= sText.Length -1)
                    sPartAfterLastReturn = "";
                else
                    sPartAfterLastReturn = sText.Substring(iIndex + 1);
            }

            return new Vector2(fontToUse.MeasureString(sPartAfterLastReturn).X, String_FindAndCount(sText, "\n") * fontToUse.LineSpacing);
        }

        /// <summary>
        /// Counts non-overlapping matches, searching again from just past each one; "a\nb\n" with
        /// "\n" gives 2.
        /// </summary>
        public int String_FindAndCount(string sToSearh, string sToFind)
        {
            int iIndex = sToSearh.IndexOf(sToFind);
            int iCount = 0;

            while (iIndex > -1)
            {
                iCount++;
                // A match on the last character ends the search, since nothing can follow it.
                if (iIndex >= sToSearh.Length - 1)
                    break;
                iIndex = sToSearh.IndexOf(sToFind, iIndex + sToFind.Length);
            }

            return iCount;
        }

        /// <summary>
        /// Only X changes, so each line is centred as a whole and its strips keep their Y and their
        /// places in the line. For example a width of 200 and a line 80 wide give its first strip
        /// X = 100 - 40 = 60, and a strip 30 into that line X = 90.
        /// </summary>
        public void MakeTextCentered(int iWidth)
        {
            // Integer halving: a width of 201 gives a middle of 100.
            int iMiddlePosition = iWidth / 2;
            // From here on Render's alignment works from this box width, not the text's own width.
            iTextWidth = iWidth;

            // The last strip of a line ends it, so its right edge is the line's width.
            Dictionary<float, float> dffLineWidths = new Dictionary<float, float>();
            foreach (TextItem item in lxProcessedTexts)
                dffLineWidths[item.v2Offset.Y] = item.v2Offset.X + fontToUse.MeasureString(item.sText).X;

            float fOffset;
            // Needs a second pass, because a line's width is only known after its last strip has
            // been seen; the new X is cut to whole pixels.
            foreach (TextItem item in lxProcessedTexts)
            {
                fOffset = iMiddlePosition - dffLineWidths[item.v2Offset.Y] / 2 + item.v2Offset.X;
                item.v2Offset.X = (int)fOffset;
            }
        }

        /// <summary>
        /// Adds sAdd from v2Offset as one strip per line. Each piece before a newline is stored
        /// flagged as ended by a line break, without the newline, and the next piece starts at X =
        /// 0 one LineSpacing lower. The last piece is stored unflagged, and its measured width, cut
        /// to whole pixels, is added to X, so the returned offset is where the next strip starts.
        /// "a\n\nb" gives "a", an empty strip for the blank line, then "b".
        /// </summary>
        private void AddTextStrip(string sAdd, Color cColor, Vector2 v2Offset, out Vector2 v2OffsetOut)
        {
            int iIndex = sAdd.IndexOf("\n");

            while (iIndex >= 0)
            {
                lxProcessedTexts.Add(new TextItem(sAdd.Substring(0, iIndex), cColor, v2Offset, true));
                sAdd = sAdd.Remove(0, iIndex + 1);

                v2Offset.Y = v2Offset.Y + fontToUse.LineSpacing;
                v2Offset.X = 0;

                iIndex = sAdd.IndexOf("\n");
            }
            // Added even when empty, e.g. when sAdd ended with a newline, so the strip marks the
            // start of the new row.
            lxProcessedTexts.Add(new TextItem(sAdd, cColor, v2Offset));
            v2Offset.X = v2Offset.X + (int)(fontToUse.MeasureString(sAdd).X);

            v2OffsetOut = v2Offset;
        }

        /// <summary>
        /// Consumes the text tag by tag, where a tag is "{", one type character, a value and "}".
        /// The text before each tag is added in the colour in force, a "c" tag changes that colour,
        /// and "{/}" returns to p_cMainColor. For "Hi {c=red}Bob{/}!" this gives "Hi " in the main
        /// colour at X 0, "Bob" in red right after it, then "!" in the main colour.
        /// </summary>
        public TextBatch(SpriteFont font, string p_sSourceText, Color p_cMainColor, params float[] p_afValues)
        {
            fontToUse = font;

            string sBackupText = p_sSourceText;
            string sWorkingText = sBackupText; // we're going to hack this one up
            sOriginalText = p_sSourceText;
            // The loop ends only at the break below, once no "{" or no "}" remains.
            bool bKeepGoing = true;

            Vector2 v2RunningOffset = Vector2.Zero;

            Color cCurrentColor = p_cMainColor;

            while (bKeepGoing)
            {
                int iStart = sWorkingText.IndexOf("{");
                int iEnd = sWorkingText.IndexOf("}");

                // Leftover text, stray braces included, becomes the final strip below as plain
                // text.
                if (iStart == -1 || iEnd == -1)
                    break;

                string sPreMatch = "";
                if (iStart > 0)
                    sPreMatch = sWorkingText.Substring(0, iStart);

                if (sPreMatch != "")
                {
                    AddTextStrip(sPreMatch, cCurrentColor, v2RunningOffset, out v2RunningOffset);
                }

                // For "{c=red}" sType is "c" and sValue is "=red"; for "{/}" sValue is empty.
                string sType = sWorkingText.Substring(iStart + 1, 1);
                string sValue = sWorkingText.Substring(iStart + 2, iEnd - iStart - 2);

                // The tag is removed before the text ahead of it, because removing that text first
                // would shift iStart and iEnd.
                sWorkingText = sWorkingText.Remove(iStart, iEnd - iStart + 1);

                if (sPreMatch != "")
                    sWorkingText = sWorkingText.Remove(0, sPreMatch.Length);

                // Unknown "c" values and other tag types leave the colour as it is; the tag is
                // still dropped.
                if (sType == "c")
                {
                    if (sValue == "=red")
                    {
                        cCurrentColor = Color.Red;
                    }
                    else if (sValue == "=blue")
                    {
                        cCurrentColor = Color.Blue;
                    }
                    // light blue
                    else if (sValue == "=name")
                    {
                        cCurrentColor = new Color(77, 206, 254);
                    }
                    // light purple
                    else if (sValue == "=location")
                    {
                        cCurrentColor = new Color(186, 126, 220);
                    }
                    else if (sValue == "=enemy" || sValue == "=monster")
                    {
                        cCurrentColor = new Color(245, 139, 139);
                    }
                    // yellow 
                    else if (sValue == "=goodnews")
                    {
                        cCurrentColor = new Color(242, 232, 116);
                    }
                    // yellow 
                    else if (sValue == "=item")
                    {
                        cCurrentColor = new Color(242, 232, 116);
                    }
                    else if (sValue == "=button")
                    {
                        cCurrentColor = new Color(77, 206, 254);
                    }
                    else if (sValue == "=green")
                    {
                        cCurrentColor = new Color(28, 224, 47);
                    }
                }
                else if (sType == "/")
                    cCurrentColor = p_cMainColor;
            }

            // Leftover text becomes the last strip. An empty remainder is still added when no
            // strips exist, so there is at least one strip for the height below, e.g. for "" or
            // "{c=red}" alone.
            if (sWorkingText != "" || lxProcessedTexts.Count == 0)
                AddTextStrip(sWorkingText, cCurrentColor, v2RunningOffset, out v2RunningOffset);

            sCleanText = "";
            // sCleanText joins the strips with the newlines left out. The width is that of the
            // widest line: the right edge of a strip, its X offset plus its measured width.
            for (int i = 0; i < lxProcessedTexts.Count; i++)
            {
                sCleanText += lxProcessedTexts[i].sText;

                // Get maximum width
                int iEndPosition = (int)lxProcessedTexts[i].v2Offset.X + (int)fontToUse.MeasureString(lxProcessedTexts[i].sText).X;
                if (iEndPosition > iTextWidth)
                    iTextWidth = iEndPosition;
            }


            // Height is the last strip's Y offset plus its measured height, so it reaches down
            // through the last row. A last strip 20 high at Y 20 gives 40.
            iTextHeight = (int)fontToUse.MeasureString(lxProcessedTexts[lxProcessedTexts.Count - 1].sText).Y + (int)(lxProcessedTexts[lxProcessedTexts.Count - 1].v2Offset.Y);

            // The tagged source is never shorter than GetTotalLength, so this starting value
            // counts as the end.
            iTextPosition = sBackupText.Length;
        }

        /// <summary>
        /// Draws each strip in its own colour.
        /// </summary>
        public void Render(SpriteBatch spriteBatch, SpriteFont p_font, Vector2 p_v2Position, float p_fAlpha, TextAlignment p_enAlignment, float p_fScale)
        {
            Render(spriteBatch, p_font, p_v2Position, p_fAlpha, p_enAlignment, p_fScale, Color.White, false);
        }

        /// <summary>
        /// Draws every strip in p_cOverrideColor instead of the strip colours; the shadow keeps
        /// cShadow.
        /// </summary>
        public void Render(SpriteBatch spriteBatch, SpriteFont p_font, Vector2 p_v2Position, float p_fAlpha, TextAlignment p_enAlignment, float p_fScale, Color p_cOverrideColor)
        {
            Render(spriteBatch, p_font, p_v2Position, p_fAlpha, p_enAlignment, p_fScale, p_cOverrideColor, true);
        }

        private void Render(SpriteBatch spriteBatch, SpriteFont p_font, Vector2 p_v2Position, float p_fAlpha, TextAlignment p_enAlignment, float p_fScale, Color p_cOverrideColor, bool p_bUseOverride)
        {
            // The font passed in is replaced by the batch's own, since every offset and size was
            // measured with it.
            p_font = fontToUse;

            Vector2 v2Align = Vector2.Zero;

            // The alignment point becomes the DrawString origin, so that point of the block lands
            // at p_v2Position. Center on a block 120 wide and 40 high gives (60, 20), putting its
            // middle there.
            switch (p_enAlignment)
            {
                case TextAlignment.TopLeft:
                    break;
                case TextAlignment.TopMid:
                    v2Align = new Vector2(iTextWidth / 2f, 0);
                    break;
                case TextAlignment.TopRight:
                    v2Align = new Vector2(iTextWidth, 0);
                    break;
                case TextAlignment.MidLeft:
                    v2Align = new Vector2(0, iTextHeight / 2f);
                    break;
                case TextAlignment.Center:
                    v2Align = new Vector2(iTextWidth / 2f, iTextHeight / 2f);
                    break;
                case TextAlignment.MidRight:
                    v2Align = new Vector2(iTextWidth, iTextHeight / 2f);
                    break;
                case TextAlignment.BotRight:
                    v2Align = new Vector2(iTextWidth, iTextHeight);
                    break;
                case TextAlignment.BotMid:
                    v2Align = new Vector2(iTextWidth / 2f, iTextHeight);
                    break;
                case TextAlignment.BotLeft:
                    v2Align = new Vector2(0, iTextHeight);
                    break;
            }

            v2Align = Utility.Vector2_ToInts(v2Align);

            // Characters passed so far, in GetTotalLength units.
            int iCurrentStringPosition = 0;

            for (int i = 0; i < lxProcessedTexts.Count; i++)
            {
                TextItem item = lxProcessedTexts[i];

                string sTemp = item.sText;

                // Cuts the strip that holds the cap. With strips "ab" (line break) and "cd" and a
                // position of 4, "ab" is drawn whole, the count reaches 3 with the newline, and
                // "cd" is cut to 4 - 3 = 1 character, "c".
                if (bUsePositionOverride)
                {
                    if (iTextPosition < iCurrentStringPosition + sTemp.Length)
                        sTemp = sTemp.Substring(0, iTextPosition - iCurrentStringPosition);
                }


                // The shadow goes first, so the coloured text is drawn over it.
                spriteBatch.DrawString(p_font, sTemp, Utility.Vector2_ToInts(item.v2Offset + p_v2Position) + new Vector2(1, 1), cShadow * p_fAlpha, 0, v2Align, p_fScale, SpriteEffects.None, 0f);
                if (!p_bUseOverride)
                   spriteBatch.DrawString(p_font, sTemp, Utility.Vector2_ToInts(item.v2Offset + p_v2Position), item.cColor * p_fAlpha, 0, v2Align, p_fScale, SpriteEffects.None, 0f);
                else
                    spriteBatch.DrawString(p_font, sTemp, Utility.Vector2_ToInts(item.v2Offset + p_v2Position), p_cOverrideColor * p_fAlpha, 0, v2Align, p_fScale, SpriteEffects.None, 0f);

                iCurrentStringPosition += sTemp.Length;

                if (item.bFromLineBreak) // This is to account for the newline not being in the text of the subsequent strip
                    iCurrentStringPosition += 1;

                // Once the cap is reached no later strip is drawn; a cap that falls on a newline
                // stops right after the line it ends.
                if (bUsePositionOverride && iCurrentStringPosition >= iTextPosition)
                    break;
            }

            // Icons are drawn whole, whatever the cap.
            foreach (IconItem item in lxProcessedIcons)
            {
                // Icon cells are widths of "a" across and halves of a line's measured height down.
                // The texture height in the origin puts the icon's bottom-left corner at that
                // point, and item.v2Offset, being part of the origin, moves it the opposite way.
                float fMiddle = p_font.MeasureString("\n").Y / 2;
                Vector2 v2PixelOffset = Utility.Vector2_ToInts(new Vector2(item.v2Pos.X * p_font.MeasureString("a").X, item.v2Pos.Y * fMiddle));
                spriteBatch.Draw(item.txIcon, v2PixelOffset + p_v2Position, null, Color.White * p_fAlpha, 0, v2Align + new Vector2(0, (float)item.txIcon.Height) + item.v2Offset, p_fScale, SpriteEffects.None, 0f);
            }
        }

        /// <summary>
        /// Tag-free text with the newlines left out.
        /// </summary>
        public string GetCleanText()
        {
            return sCleanText;
        }

        /// <summary>
        /// One run of one colour on one row; v2Offset is relative to the block's top-left corner.
        /// </summary>
        public class TextItem
        {
            public Vector2 v2Offset;
            public string sText;
            public Color cColor;
            /// <summary>
            /// Set when a newline ended this strip; the newline is not in sText but counts as one
            /// character for positions.
            /// </summary>
            public bool bFromLineBreak;

            public TextItem(string p_sText, Color p_cColor, Vector2 v2Offset, bool bFromLineBreak)
                : this(p_sText, p_cColor, v2Offset)
            {
                this.bFromLineBreak = bFromLineBreak;
            }

            public TextItem(string p_sText, Color p_cColor, Vector2 v2Offset)
                : this(p_sText, p_cColor)
            {
                this.v2Offset = v2Offset;
            }

            public TextItem(string p_sText, Color p_cColor)
            {
                sText = p_sText;
                cColor = p_cColor;
            }
        }

        public class IconItem
        {
            public Texture2D txIcon;
            /// <summary>
            /// Column and row in cells, which Render turns into pixels.
            /// </summary>
            public Point v2Pos;
            public Vector2 v2Offset;

            public IconItem(Texture2D txIcon, Point v2Pos, Vector2 v2Offset)
            {
                this.txIcon = txIcon;
                this.v2Pos = v2Pos;
                this.v2Offset = v2Offset;
            }
        }

        public enum TextAlignment { TopLeft, TopMid, TopRight, MidLeft, Center, MidRight, BotLeft, BotMid, BotRight };
    }
}

namespace WelriTra
{

    // Class used to separate a string into pieces so multiple colors can be rendered in the same string blitting operation
    public class TextBatch2
    {
        /// <summary>
        /// Every strip is drawn at the same origin: the last strip is the main-colour text, and the
        /// earlier ones are coloured overlays.
        /// </summary>
        public List<TextItem> lxProcessedTexts = new List<TextItem>();
        public List<IconItem> lxProcessedIcons = new List<IconItem>();
        /// <summary>
        /// One cap applies to every strip alike, since the overlays are padded to the last strip's
        /// columns.
        /// </summary>
        private int iTextPosition = 0;
        private bool bUsePositionOverride = false;
        public Color cShadow = Color.Black * 0.4f;

        // Used to verify this matches the text it was constructed with
        private string sOriginalText;

        private SpriteFont fontToUse;

        /// <summary>
        /// Measured against the last strip, the main text, which is as long as the text gets;
        /// without an override it is always true.
        /// </summary>
        public bool IsPositionAtEnd()
        {
            if (!bUsePositionOverride || iTextPosition >= lxProcessedTexts[lxProcessedTexts.Count - 1].sText.Length)
                return true;
            return false;
        }

        public void OverridePosition(int position)
        {
            bUsePositionOverride = true;
            iTextPosition = position;
        }

        public void CancelOverride()
        {
            bUsePositionOverride = false;
        }

        public bool IsSourceText(string p_sNewText)
        {
            return p_sNewText == sOriginalText;
        }

        /// <summary>
        /// For each tagged run, adds an overlay of blanks for the text before the tag followed by
        /// the tagged text, in that tag's colour. It then blanks the run in the working text. Only
        /// runs closed by a "{/}" are handled, and each overlay's colour starts from p_cMainColor.
        /// For "Hi {c=red}Bob{/}!" the overlay is "   Bob" in red, with three blanks standing for
        /// "Hi ".
        /// </summary>
        public TextBatch2(SpriteFont font, string p_sSourceText, Color p_cMainColor, params float[] p_afValues)
        {
            fontToUse = font;

            string sWorkingText = p_sSourceText; // we're going to hack this one up
            sOriginalText = p_sSourceText;
            bool bKeepGoing = true;

            while (bKeepGoing)
            {
                int iStart = sWorkingText.IndexOf("{");
                int iEnd = sWorkingText.IndexOf("}");


                // Stops when no tag pair or no "{/}" is left; the rest, tags included, becomes the
                // main strip.
                if (iStart == -1 || iEnd == -1 || sWorkingText.IndexOf("{/}") == -1)
                    break;

                int iRunningOffset = iEnd + 1;

                // The next "{" after the opening tag is taken as the start of the three-character
                // closing tag. In the example iEnd is 9, so sClip runs from 10 to 13, "Bob".
                int iNextStart = sWorkingText.IndexOf("{", iEnd);

                int iTagLength = iEnd - iStart;

                string sType = sWorkingText.Substring(iStart + 1, 1);
                string sValue = sWorkingText.Substring(iStart + 2, iEnd - iStart - 2);
                string sClip = sWorkingText.Substring(iRunningOffset, iNextStart - iRunningOffset);

                // sOrigText only supplies the characters before the tag for the padding below;
                // removals at or after iStart leave those in place.
                string sOrigText = sWorkingText.Remove(iNextStart, 3);
                sOrigText = sOrigText.Remove(iStart, iEnd - iStart);

                Color cCurrentColor = p_cMainColor;


                if (sType == "c")
                {
                    if (sValue == "=red")
                    {
                        cCurrentColor = Color.Red;
                    }
                    else if (sValue == "=blue")
                    {
                        cCurrentColor = Color.Blue;
                    }
                    // light blue
                    else if (sValue == "=name")
                    {
                        cCurrentColor = new Color(77, 206, 254);
                    }
                    // light purple
                    else if (sValue == "=location")
                    {
                        cCurrentColor = new Color(186, 126, 220);
                    }
                    else if (sValue == "=enemy" || sValue == "=monster")
                    {
                        cCurrentColor = new Color(245, 139, 139);
                    }
                    // yellow 
                    else if (sValue == "=goodnews")
                    {
                        cCurrentColor = new Color(242, 232, 116);
                    }
                    // yellow 
                    else if (sValue == "=item")
                    {
                        cCurrentColor = new Color(242, 232, 116);
                    }
                    else if (sValue == "=button")
                    {
                        cCurrentColor = new Color(77, 206, 254);
                    }
                    else if (sValue == "=green")
                    {
                        cCurrentColor = new Color(28, 224, 47);
                    }
                }

                string sFillTag = "";

                // The bound works out to iStart: (iEnd + 1) - (iEnd - iStart) - 1. Each earlier
                // character becomes a blank, with newlines kept, so the overlay's rows match the
                // main text. Columns match only as far as a blank is as wide as the character it
                // stands for.
                for (int i = 0; i < iRunningOffset - iTagLength - 1; i++)
                {
                    if (sOrigText.Substring(i, 1) != "\n") // don't add spaces if it"s a linebreak char
                        sFillTag += " ";
                    else
                        sFillTag += "\n";
                }

                // An "i" tag adds the padding only, with no text.
                if (sType == "i")
                {
                }
                else
                    sFillTag += sClip;

                string sFixedText = "";

                int iAdd = 0;

                // One blank per tagged character, with newlines kept, to stand in for the run in
                // the main text.
                for (int i = iRunningOffset; i < iNextStart; i++)
                {
                    if (sClip.Substring(iAdd, 1) != "\n")
                        sFixedText += " ";
                    else
                        sFixedText += "\n";

                    iAdd++;
                }

                // Hands ReplaceFirst the span from the opening tag through the end of "{/}",
                // together with the blanks above.
                sWorkingText = StringExtension.ReplaceFirst(sWorkingText, sWorkingText.Substring(iStart, iNextStart - iStart + 3), sFixedText);

                lxProcessedTexts.Add(new TextItem(sFillTag, cCurrentColor));
            }



            // Whatever is left, in the main colour, is the last strip; GetLastString, the
            // alignment and IsPositionAtEnd all read it.
            lxProcessedTexts.Add(new TextItem(sWorkingText, p_cMainColor));

            // Starts at the main text's length, which is its end.
            iTextPosition = sWorkingText.Length;
        }

        public void Render(SpriteBatch spriteBatch, SpriteFont p_font, Vector2 p_v2Position, float p_fAlpha, TextAlignment p_enAlignment, float p_fScale)
        {
            Render(spriteBatch, p_font, p_v2Position, p_fAlpha, p_enAlignment, p_fScale, Color.White, false);
        }

        public void Render(SpriteBatch spriteBatch, SpriteFont p_font, Vector2 p_v2Position, float p_fAlpha, TextAlignment p_enAlignment, float p_fScale, Color p_cOverrideColor)
        {
            Render(spriteBatch, p_font, p_v2Position, p_fAlpha, p_enAlignment, p_fScale, p_cOverrideColor, true);
        }

        private void Render(SpriteBatch spriteBatch, SpriteFont p_font, Vector2 p_v2Position, float p_fAlpha, TextAlignment p_enAlignment, float p_fScale, Color p_cOverrideColor, bool p_bUseOverride)
        {
            Vector2 v2Align = Vector2.Zero;
            // The block's size comes from measuring the last strip, the main text with its blanks.
            // Unlike TextBatch, the font passed in is used.
            string sLastString = lxProcessedTexts[lxProcessedTexts.Count - 1].sText;

            switch (p_enAlignment)
            {
                case TextAlignment.TopLeft:
                    break;
                case TextAlignment.TopMid:
                    v2Align = new Vector2(p_font.MeasureString(sLastString).X / 2, 0);
                    break;
                case TextAlignment.TopRight:
                    v2Align = new Vector2(p_font.MeasureString(sLastString).X, 0);
                    break;
                case TextAlignment.MidLeft:
                    v2Align = new Vector2(0, p_font.MeasureString(sLastString).Y / 2);
                    break;
                case TextAlignment.Center:
                    v2Align = new Vector2(p_font.MeasureString(sLastString).X / 2, p_font.MeasureString(sLastString).Y / 2);
                    break;
                case TextAlignment.MidRight:
                    v2Align = new Vector2(p_font.MeasureString(sLastString).X, p_font.MeasureString(sLastString).Y / 2);
                    break;
                case TextAlignment.BotRight:
                    v2Align = new Vector2(p_font.MeasureString(sLastString).X, p_font.MeasureString(sLastString).Y);
                    break;
                case TextAlignment.BotMid:
                    v2Align = new Vector2(p_font.MeasureString(sLastString).X / 2, p_font.MeasureString(sLastString).Y);
                    break;
                case TextAlignment.BotLeft:
                    v2Align = new Vector2(0, p_font.MeasureString(sLastString).Y);
                    break;
            }

            v2Align = Utility.Vector2_ToInts(v2Align);

            // Every strip is drawn at p_v2Position with no offset; the padding puts each overlay
            // in place. The cap cuts each strip to its first iTextPosition characters, so at 4 "
            // Bob" draws as "   B".
            foreach (TextItem item in lxProcessedTexts)
            {
                string sTemp = item.sText;
                if (bUsePositionOverride)
                {

                    if (iTextPosition < sTemp.Length)
                        sTemp = sTemp.Substring(0, iTextPosition);
                }

                // Each overlay gets its own shadow under it.
                spriteBatch.DrawString(p_font, sTemp, p_v2Position + new Vector2(1, 1), cShadow * p_fAlpha, 0, v2Align, p_fScale, SpriteEffects.None, 0f);
                if (!p_bUseOverride)
                    spriteBatch.DrawString(p_font, sTemp, p_v2Position, item.cColor * p_fAlpha, 0, v2Align, p_fScale, SpriteEffects.None, 0f);
                else
                    spriteBatch.DrawString(p_font, sTemp, p_v2Position, p_cOverrideColor * p_fAlpha, 0, v2Align, p_fScale, SpriteEffects.None, 0f);
            }

            // Icon rows are halves of a line's measured height, columns widths of "a".
            float fMiddle = p_font.MeasureString("\n").Y / 2;

            foreach (IconItem item in lxProcessedIcons)
            {
                Vector2 v2PixelOffset = Utility.Vector2_ToInts(new Vector2(item.v2Pos.X * p_font.MeasureString("a").X, item.v2Pos.Y * fMiddle));
                spriteBatch.Draw(item.txIcon, v2PixelOffset + p_v2Position, null, Color.White * p_fAlpha, 0, v2Align + new Vector2(0, (float)item.txIcon.Height) + item.v2Offset, p_fScale, SpriteEffects.None, 0f);
            }
        }

        public string GetLastString()
        {
            return lxProcessedTexts[lxProcessedTexts.Count - 1].sText;
        }

        public class TextItem
        {
            public Vector2 v2Offset;
            public string sText;
            public Color cColor;

            public TextItem(string p_sText, Color p_cColor, Vector2 v2Offset)
                : this(p_sText, p_cColor)
            {
                this.v2Offset = v2Offset;
            }

            public TextItem(string p_sText, Color p_cColor)
            {
                sText = p_sText;
                cColor = p_cColor;
            }
        }

        public class IconItem
        {
            public Texture2D txIcon;
            public Point v2Pos;
            public Vector2 v2Offset;

            public IconItem(Texture2D txIcon, Point v2Pos, Vector2 v2Offset)
            {
                this.txIcon = txIcon;
                this.v2Pos = v2Pos;
                this.v2Offset = v2Offset;
            }
        }

        public enum TextAlignment { TopLeft, TopMid, TopRight, MidLeft, Center, MidRight, BotLeft, BotMid, BotRight };
    }
}
