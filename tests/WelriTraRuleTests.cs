/*
 * Checks the rules that sit beneath the window's jobs. One group is the editor's colour markup
 * round trip and ParseString's resolving of references and button tags and its wrapping. Another
 * is how TextBatch splits text into coloured strips with line offsets. The last is which entries
 * the project loader drops and the asterisk marks on untranslated IDs. Most tests run inside a
 * fresh program through WelriTraProgram.Run, while the TextBatch test loads a font through a
 * ContentManager and builds the batch without the window.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Graphics;
using WelriTra;
using Xunit;

namespace TranslationSuite.Tests
{
    /// <summary>
    /// The rules that WelriTra's jobs rest on: the editor's colour markup, the preview's parsing and
    /// colour strips, the project loader's drop rule and the untranslated marks.
    /// </summary>
    public class WelriTraRuleTests
    {
        [Fact]
        public void ColourMarkup_SurvivesTheRoundTripThroughTheEditorForEveryName()
        {
            WelriTraProgram.Run(xForm =>
            {
                // Each palette name wraps the middle of a line, and lines with two tags, a tag at
                // the end and an unclosed tag follow. Filling the editor from each line and
                // rebuilding the markup with MosMosBase must give that same line back.
                string[] asNames = { "enemy", "item", "location", "name", "goodnews", "button", "ph1", "ph2" };
                List<string> lsLines = asNames.Select(s => "a{c=" + s + "}bc{/}d").ToList();
                lsLines.Add("{c=name}Ann{/} and {c=location}Bay{/}");
                lsLines.Add("end in {c=item}x{/}");
                lsLines.Add("{c=item}no closing tag");
                foreach (string sLine in lsLines)
                {
                    xForm.FillRichTextFromUnparsed(xForm.Editor(), sLine);
                    xForm.MosMosBase();
                    Assert.Equal(sLine, xForm.xCurrentDialogue_Target.sUnparsedFullLine);
                }

                // The older names read as the palette colour that has them, and are written back
                // under its name.
                xForm.FillRichTextFromUnparsed(xForm.Editor(), "{c=red}a{/}{c=monster}b{/}{c=green}c{/}{c=blue}d{/}{c=unknown}e{/}");
                // Red and monster become enemy, and their two adjacent runs merge into one. Green
                // becomes goodnews and blue becomes item, while the unknown name loses its tag.
                xForm.MosMosBase();
                Assert.Equal("{c=enemy}ab{/}{c=goodnews}c{/}{c=item}d{/}e", xForm.xCurrentDialogue_Target.sUnparsedFullLine);
            });
        }

        [Fact]
        public void ParseString_ResolvesReferencesAndButtonsThenWrapsAtTheWidth()
        {
            WelriTraProgram.Run(xForm =>
            {
                Game1 xGame = xForm.theGame;
                // The translated PotionName replaces the English one in references, while the
                // untranslated AppleName falls back to English with its markup kept.
                xForm.xLocalGod.dsxTextCollections["Items"].dsxTexts["PotionName"] = new MiscText { sUnparsedFullLine = "Heiltrank" };

                Assert.Equal("Heiltrank or {c=item}Apple{/}", xGame.ParseString("[$LItems|PotionName] or [$LItems|AppleName]", 640));
                // An unknown ID or an unknown category each give (BAD ID).
                Assert.Equal("(BAD ID), (BAD ID)", xGame.ParseString("[$LItems|Pear], [$LFood|AppleName]", 640));
                // The English ShopGreeting comes out with the apple's name and the button filled
                // in.
                Assert.Equal("Welcome! Fresh {c=item}Apple{/} today. Press (button) to buy.", xGame.ParseString("[$LMenu|ShopGreeting]", 640));
                // XBUTTON and Q10BUTTON both become (button), while ZBUTTON is left as written.
                Assert.Equal("(button)(button) [ZBUTTON]", xGame.ParseString("[XBUTTON][Q10BUTTON] [ZBUTTON]", 640));
                // A reference with no ID part, and a bar outside brackets, are left as text.
                Assert.Equal("[$LItems] or x|y", xGame.ParseString("[$LItems] or x|y", 640));

                // The width is that of "aaa bbb ", so the third word cannot fit. The break comes
                // after the space that ends the line, and markup takes no width. A word wider than
                // the limit gets a line of its own with a break after it.
                int iWidth = (int)xGame.font.MeasureString("aaa bbb ").X;
                Assert.Equal("aaa bbb \nccc", xGame.ParseString("aaa bbb ccc", iWidth));
                Assert.Equal("{c=item}aaa{/} bbb \nccc", xGame.ParseString("{c=item}aaa{/} bbb ccc", iWidth));
                Assert.Equal("aaa \nbbbbbbbbbbbbbbbbbbbbbbbb\n", xGame.ParseString("aaa bbbbbbbbbbbbbbbbbbbbbbbb", iWidth));
                // A pause tag left open is measured as text.
                Assert.Equal("a[pb c", xGame.ParseString("a[pb c", iWidth));
            });
        }

        [Fact]
        public void TextBatch_SplitsTheTextIntoColouredStripsAtTheirLineOffsets()
        {
            SpriteFont xFont = new ContentManager(null, "Content").Load<SpriteFont>("roman/Reg7");
            int iLine = xFont.LineSpacing;

            // The newline inside the name run splits it, so "b" and "c" become separate strips.
            // "c" is marked as coming from a line break and placed at x 0, one line down.
            TextBatch xBatch = new TextBatch(xFont, "a{c=name}b\nc{/}d", Color.White);

            Color cName = new Color(77, 206, 254);
            Assert.Equal(new[] { "a", "b", "c", "d" }, xBatch.lxProcessedTexts.Select(x => x.sText));
            Assert.Equal(new[] { Color.White, cName, cName, Color.White }, xBatch.lxProcessedTexts.Select(x => x.cColor));
            Assert.Equal(new[] { false, true, false, false }, xBatch.lxProcessedTexts.Select(x => x.bFromLineBreak));
            Assert.Equal(new[] { new Vector2(0, 0), new Vector2((int)xFont.MeasureString("a").X, 0), new Vector2(0, iLine), new Vector2((int)xFont.MeasureString("c").X, iLine) },
                xBatch.lxProcessedTexts.Select(x => x.v2Offset));
            // The clean text drops markup and the newline, while the total length, 5, still counts
            // the newline. The height is two lines, and the width is the wider of "ab" and "cd".
            Assert.Equal("abcd", xBatch.sCleanText);
            Assert.Equal(5, xBatch.GetTotalLength());
            Assert.Equal(2 * iLine, xBatch.iTextHeight);
            int iAWidth = (int)xFont.MeasureString("a").X;
            int iLineWidth = iAWidth + (int)xFont.MeasureString("b").X;
            Assert.Equal(System.Math.Max(iLineWidth, (int)xFont.MeasureString("c").X + (int)xFont.MeasureString("d").X), xBatch.iTextWidth);

            // Centring moves each line as a whole.
            xBatch.MakeTextCentered(200);
            // Centring within 200 puts the first line at 100 minus half its width. "b" stays
            // iAWidth to the right of "a".
            Assert.Equal(new[] { (int)(100 - iLineWidth / 2f), (int)(100 - iLineWidth / 2f) + iAWidth }, xBatch.lxProcessedTexts.Take(2).Select(x => (int)x.v2Offset.X));

            // An unknown name inside a red run does not reset the colour, so "y" stays red until
            // the closing tag.
            Assert.Equal(new[] { Color.Red, Color.Red, Color.White }, new TextBatch(xFont, "{c=red}x{c=unknown}y{/}z", Color.White).lxProcessedTexts.Select(x => x.cColor));
        }

        [Fact]
        public void LoadProject_DropsWhatTheEnglishNoLongerHasOrHasChangedSince()
        {
            // AppleName carries the current edit version, BreadName an older one and PotionName a
            // newer one. Pear is not in the English Items, and Gone is a category the English
            // lacks.
            string sPath = Path.Combine(Path.GetTempPath(), "welritra-" + System.Guid.NewGuid().ToString("N") + ".vtf");
            MiscTextGod xProject = new MiscTextGod();
            MiscTextCollection xItems = new MiscTextCollection();
            xItems.dsxTexts["AppleName"] = new MiscText { sUnparsedFullLine = "Apfel", sLatestEditIteration = "0.571a" };
            xItems.dsxTexts["BreadName"] = new MiscText { sUnparsedFullLine = "Brot", sLatestEditIteration = "0.550a" };
            xItems.dsxTexts["PotionName"] = new MiscText { sUnparsedFullLine = "Trank", sLatestEditIteration = "0.600a" };
            xItems.dsxTexts["Pear"] = new MiscText { sUnparsedFullLine = "Birne" };
            xProject.dsxTextCollections["Items"] = xItems;
            xProject.dsxTextCollections["Gone"] = new MiscTextCollection();
            xProject.dsxTextCollections["Gone"].dsxTexts["Old"] = new MiscText();
            using (BinaryWriter bw = new BinaryWriter(File.Create(sPath)))
            {
                bw.Write(1);
                xProject.Write(bw);
            }
            try
            {
                WelriTraProgram.Run(xForm =>
                {
                    // Loading drops three entries (BreadName, Pear and Old) and reports the count.
                    // PotionName is kept, the English Menu appears empty, and Gone stays as an
                    // empty category.
                    List<string> lsShown = Forms.Answering(() => Forms.Call(xForm, "LoadEverything", sPath));

                    Assert.Equal(new[] { "Due to critical changes to some texts, \nthe program has removed 3 strings from the translation!\n\nThey can be found using the Next Unsaved button." }, lsShown);
                    Assert.Equal(new[] { "AppleName", "PotionName" }, xForm.xLocalGod.dsxTextCollections["Items"].dsxTexts.Keys);
                    Assert.Empty(xForm.xLocalGod.dsxTextCollections["Menu"].dsxTexts);
                    Assert.Empty(xForm.xLocalGod.dsxTextCollections["Gone"].dsxTexts);
                });
            }
            finally
            {
                File.Delete(sPath);
            }
        }

        [Fact]
        public void DeleteCategory_EmptiesItsTranslationsAndLeavesItUsable()
        {
            WelriTraProgram.Run(xForm =>
            {
                xForm.Type("Apfel");
                xForm.Press("btnSaveDialogue");

                // Two Yes answers confirm the deletion. The handler is called with a null sender.
                Forms.Answering(() => Forms.Call(xForm, "btnDeleteRegion_Click", null, System.EventArgs.Empty), DialogResult.Yes, DialogResult.Yes);

                Assert.Empty(xForm.xLocalGod.dsxTextCollections["Items"].dsxTexts);
                // Switching away and back rebinds Items, whose first ID is marked untranslated
                // again.
                xForm.Choose("cmbRegionID", "Menu");
                xForm.Choose("cmbRegionID", "Items");
                Assert.Equal("*AppleName", xForm.Get<ComboBox>("cmbDialogueID").Items[0]);
            });
        }

        [Fact]
        public void RebindDialogueIDs_MarksTheUntranslatedIDsAndKeepsTheCurrentOne()
        {
            WelriTraProgram.Run(xForm =>
            {
                // Entries that exist in the translation, even empty ones, lose the asterisk.
                xForm.xLocalGod.dsxTextCollections["Items"].dsxTexts["PotionName"] = new MiscText();
                xForm.xLocalGod.dsxTextCollections["Items"].dsxTexts["AppleName"] = new MiscText();

                xForm.RebindDialogueIDs();

                ComboBox cmbDialogueID = xForm.Get<ComboBox>("cmbDialogueID");
                Assert.Equal(new[] { "AppleName", "*BreadName", "*PotionDesc", "PotionName" }, cmbDialogueID.Items.Cast<string>());
                // Rebinding keeps AppleName selected, now shown without its mark.
                Assert.Equal("AppleName", cmbDialogueID.Text);
            });
        }
    }
}
