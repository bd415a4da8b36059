/*
 * Drives WelriTra's main window through whole user jobs, each test starting a fresh program with
 * WelriTraProgram.Run and acting on the form inside its game loop. Steps go through the form
 * helpers (Choose, Type, Press, SelectText). Where a step is a private handler, the test calls it
 * with Forms.Call as the event would. The checks then read the editor, the two TextBatch previews
 * on theGame, the saved MiscText entries and the Info text. Message boxes raised by a step are
 * answered through Forms.Answering, and any box left unanswered makes Run fail the test. Tests
 * that write project files use unique temp paths and delete them in finally.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using WelriTra;
using Xunit;
using XnaColor = Microsoft.Xna.Framework.Color;

namespace TranslationSuite.Tests
{
    /// <summary>
    /// One test a job of WelriTra's window, on the English sample beside the exe: Items
    /// (AppleName, BreadName, PotionDesc, PotionName) and Menu (Continue, QuitPrompt,
    /// ShopGreeting).
    /// </summary>
    public class WelriTraJobTests
    {
        /// <summary>
        /// Returns the combo box's entries as display strings, so expected ID lists, with the
        /// asterisk on untranslated IDs, can be compared as plain arrays.
        /// </summary>
        static string[] Items(ComboBox xCombo)
        {
            return xCombo.Items.Cast<object>().Select(x => x.ToString()).ToArray();
        }

        [Fact]
        public void ChooseText_LoadsTheEnglishEntryWithItsConstraintsAndNotes()
        {
            WelriTraProgram.Run(xForm =>
            {
                // Choosing Menu rebinds the ID list. None of its three IDs is translated yet, so
                // each carries the asterisk, the first one is selected and region progress reads 0
                // / 3.
                xForm.Choose("cmbRegionID", "Menu");
                ComboBox cmbDialogueID = xForm.Get<ComboBox>("cmbDialogueID");
                Assert.Equal(new[] { "*Continue", "*QuitPrompt", "*ShopGreeting" }, Items(cmbDialogueID));
                Assert.Equal("*Continue", cmbDialogueID.Text);
                Assert.Contains("Region Progress: 0 / 3", xForm.Info());

                // The limits, font type and colour flag shown come from the English QuitPrompt
                // entry. With no translation, the editor and the target preview are empty while
                // the source preview holds the English text.
                xForm.Choose("cmbDialogueID", "*QuitPrompt");
                Assert.Equal(200, xForm.Get<NumericUpDown>("numMaxWidth").Value);
                Assert.Equal(60, xForm.Get<NumericUpDown>("numMaxHeight").Value);
                Assert.Equal("Bold7 Spacing1", xForm.Get<ComboBox>("cmbFontType").Text);
                Assert.True(xForm.Get<CheckBox>("chkColorized").Checked);
                Assert.Equal("", xForm.Editor().Text);
                Assert.Equal("Quit to the title screen? Progress since the last save is lost!", xForm.theGame.xSourceBatch.sCleanText);
                Assert.Equal("", xForm.theGame.xThisBatch.sCleanText);

                // Typing the ID without its asterisk and sending Return to the private KeyDown
                // handler still loads ShopGreeting, with its notes and its own font type.
                cmbDialogueID.Focus();
                cmbDialogueID.Text = "ShopGreeting";
                Forms.Call(xForm, "cmbDialogueID_KeyDown", cmbDialogueID, new KeyEventArgs(Keys.Return));
                Assert.Equal("Said by the grocer; the apple's name is filled in.", xForm.Get<RichTextBox>("txtNotes").Text);
                Assert.Equal("Reg7", xForm.Get<ComboBox>("cmbFontType").Text);
            });
        }

        [Fact]
        public void Write_ShowsTheTranslationResolvedAndWrappedAsItIsTyped()
        {
            WelriTraProgram.Run(xForm =>
            {
                // Nothing is translated, so the reference resolves to the English PotionName,
                // "Health Potion", and the button tag becomes "(button)".
                xForm.Type("Eat [$LItems|PotionName] on [ACTIONBUTTON]");

                // A red Save Text button is the mark of typing that is not yet saved.
                Assert.Equal(Color.Red, xForm.Get<Button>("btnSaveDialogue").ForeColor);
                TextBatch xPreview = xForm.theGame.xThisBatch;
                Assert.Equal("Eat Health Potion on (button)", xPreview.sCleanText);
                // The wrapped original text holds line breaks. Each line, with trailing spaces
                // dropped, must measure no wider than 100 in the game's font.
                Assert.Contains("\n", xPreview.sOriginalText);
                Assert.All(xPreview.sOriginalText.Split('\n'), sLine => Assert.True(xForm.theGame.font.MeasureString(sLine.TrimEnd()).X <= 100));

                // With focus away from the editor, setting its text leaves the preview as it was.
                // Only the Render menu item rebuilds it from the new text.
                xForm.Get<Button>("DefaultColor").Focus();
                xForm.Editor().Text = "Later";
                Assert.Equal("Eat Health Potion on (button)", xForm.theGame.xThisBatch.sCleanText);
                xForm.Get<ToolStripMenuItem>("renderToolStripMenuItem").PerformClick();
                Assert.Equal("Later", xForm.theGame.xThisBatch.sCleanText);
            });
        }

        [Fact]
        public void Colour_MarksTheSelectionAndColoursThePreview()
        {
            WelriTraProgram.Run(xForm =>
            {
                // "Apple" (offset 4, length 5) is coloured before "Red" (0, 3). The markup still
                // lists the tags in text order, so the order of presses does not matter.
                xForm.Type("Red Apple");
                xForm.SelectText(4, 5);
                xForm.Press("ItemColor");
                xForm.SelectText(0, 3);
                xForm.Press("EnemyColor");

                Assert.Equal("{c=enemy}Red{/} {c=item}Apple{/}", xForm.xCurrentDialogue_Target.sUnparsedFullLine);
                Assert.Equal(formMain.cItem, xForm.ColourAt(4));
                // The preview splits into a strip at each colour change. The space between the two
                // coloured words takes the default white.
                List<TextBatch.TextItem> lxStrips = xForm.theGame.xThisBatch.lxProcessedTexts;
                Assert.Equal(new[] { "Red", " ", "Apple" }, lxStrips.Select(x => x.sText));
                Assert.Equal(new[] { new XnaColor(245, 139, 139), XnaColor.White, new XnaColor(242, 232, 116) }, lxStrips.Select(x => x.cColor));

                // Colouring the whole line with the default colour removes every tag from the
                // markup.
                xForm.SelectText(0, 9);
                xForm.Press("DefaultColor");
                Assert.Equal("Red Apple", xForm.xCurrentDialogue_Target.sUnparsedFullLine);
            });
        }

        [Fact]
        public void CopyEnglish_PutsTheEnglishTextWithItsColoursInTheEditor()
        {
            WelriTraProgram.Run(xForm =>
            {
                xForm.Choose("cmbDialogueID", "*PotionDesc");
                // ConvertFrom copies the English line into the editor with its markup shown as
                // colour. Offset 34 is the "O" of "Old Mill" ("Restores 50 health. Brewed at the "
                // is 34 characters long), so that character carries the location colour.
                xForm.Press("ConvertFrom");
                Assert.Equal("Restores 50 health. Brewed at the Old Mill.", xForm.Editor().Text);
                Assert.Equal(formMain.cLocation, xForm.ColourAt(34));
                Assert.Equal("Restores 50 health. Brewed at the {c=location}Old Mill{/}.", xForm.xCurrentDialogue_Target.sUnparsedFullLine);

                // With auto-copy checked, choosing an untranslated ID fills the editor and the
                // preview with its English text at once.
                xForm.Get<CheckBox>("chkAutoCopy").Checked = true;
                xForm.Choose("cmbDialogueID", "*PotionName");
                Assert.Equal("Health Potion", xForm.Editor().Text);
                Assert.Equal("Health Potion", xForm.theGame.xThisBatch.sCleanText);
            });
        }

        [Fact]
        public void Placeholders_ColourTheTextAndKeepTheirColoursThroughSaveAndReload()
        {
            WelriTraProgram.Run(xForm =>
            {
                // The PlcHolderColor2 button paints cPlaceHolder2, which the markup writes as ph1.
                // PlcHolderColor1 does the reverse. The test pins this pairing in both directions,
                // so that it holds after a reload.
                xForm.Type("ab");
                xForm.SelectText(0, 1);
                xForm.Press("PlcHolderColor2");
                xForm.SelectText(1, 1);
                xForm.Press("PlcHolderColor1");
                Assert.Equal("{c=ph1}a{/}{c=ph2}b{/}", xForm.xCurrentDialogue_Target.sUnparsedFullLine);
                xForm.Press("btnSaveDialogue");

                // Moving to another ID and back reloads AppleName from its saved markup. The
                // colours checked next therefore come from parsing that markup, not from the
                // editor's earlier state.
                xForm.Choose("cmbDialogueID", "*BreadName");
                xForm.Choose("cmbDialogueID", "AppleName");
                Assert.Equal(formMain.cPlaceHolder2, xForm.ColourAt(0));
                Assert.Equal(formMain.cPlaceHolder1, xForm.ColourAt(1));
                // Saving the reloaded editor must give the same markup, so both tags survive the
                // round trip.
                xForm.Press("btnSaveDialogue");
                Assert.Equal("{c=ph1}a{/}{c=ph2}b{/}", xForm.Saved("Items", "AppleName").sUnparsedFullLine);
            });
        }

        [Fact]
        public void SaveText_StoresACopyWithTheEnglishConstraintsAndCountsItOnce()
        {
            WelriTraProgram.Run(xForm =>
            {
                xForm.Choose("cmbDialogueID", "*PotionDesc");
                xForm.Type("Heilt 50.");
                xForm.Press("btnSaveDialogue");

                // The saved entry takes its width, height, font type, colour flag, notes and edit
                // version from the English PotionDesc. Only the text comes from the editor.
                MiscText xSaved = xForm.Saved("Items", "PotionDesc");
                Assert.Equal("Heilt 50.", xSaved.sUnparsedFullLine);
                Assert.Equal(new object[] { 160, 40, FontManager.FontType.Reg7Spacing1, true, "Shown under the potion's name in shops.", "0.571a" },
                    new object[] { xSaved.iMaxWidth, xSaved.iMaxHeight, xSaved.enFontType, xSaved.bColorAvailable, xSaved.sNotes, xSaved.sLatestEditIteration });
                // After saving, the ID loses its asterisk. The project is marked as changed but
                // not yet written (red Save All), and the entry itself as saved (black Save Text).
                Assert.Equal("PotionDesc", xForm.Get<ComboBox>("cmbDialogueID").Text);
                Assert.Equal(Color.Red, xForm.Get<Button>("btnSaveAll").ForeColor);
                Assert.Equal(Color.Black, xForm.Get<Button>("btnSaveDialogue").ForeColor);
                // Progress counts 7 IDs in all, 4 of them in Items.
                Assert.Contains("Total Progress: 1 / 7", xForm.Info());
                Assert.Contains("Region Progress: 1 / 4", xForm.Info());

                // Further typing stays out of the saved entry until Save Text is used from the
                // menu. Saving an entry that is already counted does not raise the total.
                xForm.Type(" Mehr.");
                Assert.Equal("Heilt 50.", xForm.Saved("Items", "PotionDesc").sUnparsedFullLine);
                xForm.Get<ToolStripMenuItem>("saveTextToolStripMenuItem").PerformClick();
                Assert.Equal("Heilt 50. Mehr.", xForm.Saved("Items", "PotionDesc").sUnparsedFullLine);
                Assert.Contains("Total Progress: 1 / 7", xForm.Info());
            });
        }

        [Fact]
        public void NextUnsaved_GoesThroughEveryCategoryThenSaysNoneIsLeft()
        {
            WelriTraProgram.Run(xForm =>
            {
                // Before anything is saved or loaded from the translation it does nothing.
                xForm.Press("btnNextUnsaved");
                Assert.Equal("AppleName", xForm.sCurrentDialogue);

                // Each round saves the current entry, then presses Next Unsaved, so after 7 rounds
                // every ID has been saved once. The message boxes raised along the way are
                // collected in order.
                List<string> lsVisited = new List<string>();
                List<string> lsShown = new List<string>();
                for (int i = 0; i < 7; i++)
                {
                    xForm.Press("btnSaveDialogue");
                    lsShown.AddRange(Forms.Answering(() => xForm.Press("btnNextUnsaved")));
                    lsVisited.Add(xForm.sCurrentRegion + "/" + xForm.Get<ComboBox>("cmbDialogueID").Text);
                }

                // The search goes through the IDs of a region in order, then moves to the next
                // region and reports the change. Once the last ID is saved, nothing is found, so
                // the selection stays on ShopGreeting, now without its asterisk.
                Assert.Equal(new[] { "Items/*BreadName", "Items/*PotionDesc", "Items/*PotionName", "Menu/*Continue", "Menu/*QuitPrompt", "Menu/*ShopGreeting", "Menu/ShopGreeting" }, lsVisited);
                Assert.Equal(new[] { "Region changed to: Menu", "No unsaved dialogue was found!" }, lsShown);
            });
        }

        [Fact]
        public void InsertReference_PutsTheReferenceAtTheCaretUnlessItNamesTheTextItself()
        {
            WelriTraProgram.Run(xForm =>
            {
                GroupBox grpInsertReference = xForm.Get<GroupBox>("grpInsertReference");
                // "Buy" gets the item colour, then "now" (offset 4, length 3) is selected. The
                // inserted reference replaces that selection and keeps the colour tag before it.
                xForm.Type("Buy now.");
                xForm.SelectText(0, 3);
                xForm.Press("ItemColor");
                xForm.SelectText(4, 3);
                xForm.Press("btnInsertReference");
                Assert.True(grpInsertReference.Visible);
                // The category list holds the collections as KeyValuePair items, so their keys are
                // compared.
                Assert.Equal(new[] { "Items", "Menu" }, xForm.Get<ComboBox>("cmbInsertRefCat").Items.Cast<KeyValuePair<string, MiscTextCollection>>().Select(x => x.Key));
                xForm.Choose("cmbInsertRefCat", "Menu");
                Assert.Equal(new[] { "Continue", "QuitPrompt", "ShopGreeting" }, Items(xForm.Get<ComboBox>("cmbInsertRefID")));
                xForm.Press("btnDoInsert");

                Assert.False(grpInsertReference.Visible);
                Assert.Equal("Buy [$LMenu|Continue].", xForm.Editor().Text);
                Assert.Equal("{c=item}Buy{/} [$LMenu|Continue].", xForm.xCurrentDialogue_Target.sUnparsedFullLine);
                // The preview resolves the new reference to the English Continue text.
                Assert.Equal("Buy Continue.", xForm.theGame.xThisBatch.sCleanText);

                // A reference to AppleName, the ID being edited, is not inserted; the text stays
                // as it was, but the panel still closes.
                xForm.Press("btnInsertReference");
                xForm.Choose("cmbInsertRefCat", "Items");
                xForm.Choose("cmbInsertRefID", "AppleName");
                xForm.Press("btnDoInsert");
                Assert.Equal("Buy [$LMenu|Continue].", xForm.Editor().Text);
                Assert.False(grpInsertReference.Visible);

                xForm.Press("btnInsertReference");
                xForm.Press("btnCancelInsertReference");
                Assert.False(grpInsertReference.Visible);
            });
        }

        [Fact]
        public void Project_SaveWritesTheTranslationAndLoadReadsItBack()
        {
            // A unique name in the temp folder keeps runs apart. The finally block deletes both
            // files even when Run fails.
            string sPath = Path.Combine(Path.GetTempPath(), "welritra-" + System.Guid.NewGuid().ToString("N") + ".vtf");
            string sPartPath = sPath + ".part.vtf";
            try
            {
                WelriTraProgram.Run(xForm =>
                {
                    xForm.Type("Apfel");
                    xForm.Press("btnSaveDialogue");
                    SaveFileDialog xSave = xForm.Get<SaveFileDialog>("saveFileDialog1");
                    xSave.FileName = sPath;
                    // The dialog's FileOk handler is called with the chosen path, as if the user
                    // had confirmed the dialog.
                    Forms.Call(xForm, "saveFileDialog1_FileOk", xSave, new CancelEventArgs());
                    Assert.Equal(Color.Black, xForm.Get<Button>("btnSaveAll").ForeColor);
                    // The file holds an Int32 1 followed by the MiscTextGod as Write puts it out.
                    // The version written must equal that of the English source.
                    using (BinaryReader br = new BinaryReader(File.OpenRead(sPath)))
                    {
                        Assert.Equal(1, br.ReadInt32());
                        MiscTextGod xWritten = MiscTextGod.Read(br);
                        Assert.Equal(xForm.xSourceGod.sVersion, xWritten.sVersion);
                        Assert.Equal("Apfel", xWritten.dsxTextCollections["Items"].dsxTexts["AppleName"].sUnparsedFullLine);
                    }

                    // Answering No to the load prompt leaves the newer saved text, Apfelbaum, in
                    // place.
                    xForm.Type("baum");
                    xForm.Press("btnSaveDialogue");
                    Assert.Equal(new[] { "Are you sure you wish to load? All unsaved progress will be lost!" }, Forms.Answering(() => xForm.Press("btnLoadAll"), DialogResult.No));
                    Assert.Equal("Apfelbaum", xForm.Saved("Items", "AppleName").sUnparsedFullLine);

                    OpenFileDialog xOpen = xForm.Get<OpenFileDialog>("openFileDialog1");
                    xOpen.FileName = sPath;
                    // Loading replaces the whole project. AppleName goes back to Apfel, both
                    // categories exist, and Save All is no longer marked.
                    Forms.Call(xForm, "openFileDialog1_FileOk", xOpen, new CancelEventArgs());
                    Assert.Equal("Apfel", xForm.Saved("Items", "AppleName").sUnparsedFullLine);
                    Assert.Equal(new[] { "Items", "Menu" }, xForm.xLocalGod.dsxTextCollections.Keys.OrderBy(s => s));
                    Assert.Equal(Color.Black, xForm.Get<Button>("btnSaveAll").ForeColor);
                    Assert.StartsWith("Current Version: 0.571a (0.571a loaded)\nTotal Progress: 1 / 7", xForm.Info());

                    // A project without the selected AppleName still updates Info.
                    MiscTextGod xPart = new MiscTextGod();
                    // The partial project holds copies of three English entries, two in Items and
                    // one in Menu. Progress therefore reads 3 / 7 (42.857, shown as 42.86%) and 2
                    // / 4 for Items (50%).
                    foreach (string[] asEntry in new[] { new[] { "Items", "BreadName" }, new[] { "Items", "PotionName" }, new[] { "Menu", "Continue" } })
                    {
                        if (!xPart.dsxTextCollections.ContainsKey(asEntry[0]))
                            xPart.dsxTextCollections[asEntry[0]] = new MiscTextCollection();
                        xPart.dsxTextCollections[asEntry[0]].dsxTexts[asEntry[1]] = xForm.xSourceGod.dsxTextCollections[asEntry[0]].dsxTexts[asEntry[1]].Copy();
                    }
                    using (BinaryWriter bw = new BinaryWriter(File.Create(sPartPath)))
                    {
                        bw.Write(1);
                        xPart.Write(bw);
                    }
                    xOpen.FileName = sPartPath;
                    Forms.Call(xForm, "openFileDialog1_FileOk", xOpen, new CancelEventArgs());
                    Assert.Equal("Current Version: 0.571a (0.571a loaded)\nTotal Progress: 3 / 7 (42.86%)\nRegion Progress: 2 / 4 (50%)", xForm.Info());
                });
            }
            finally
            {
                File.Delete(sPath);
                File.Delete(sPartPath);
            }
        }

        [Fact]
        public void Type_ReloadsTheFontsOfTheTypeAndRebuildsBothPreviews()
        {
            WelriTraProgram.Run(xForm =>
            {
                // The font and source preview from before the change are kept, to show that both
                // get replaced.
                Microsoft.Xna.Framework.Graphics.SpriteFont xRoman = FontManager.Reg7;
                TextBatch xSourceBefore = xForm.theGame.xSourceBatch;

                // Choosing another language reloads FontManager's fonts and points the game's font
                // at the new Reg7. It also rebuilds the source preview with the same text.
                xForm.Choose("cmbLanguage", "cyrillic");

                Assert.Equal("cyrillic", xForm.xLocalGod.sLanguage);
                Assert.NotSame(xRoman, FontManager.Reg7);
                Assert.Same(FontManager.Reg7, xForm.theGame.font);
                Assert.NotSame(xSourceBefore, xForm.theGame.xSourceBatch);
                Assert.Equal(xSourceBefore.sOriginalText, xForm.theGame.xSourceBatch.sOriginalText);
            });
        }

        [Fact]
        public void UnsavedWork_IsOfferedForSavingOnMovingAndOnClosing()
        {
            WelriTraProgram.Run(xForm =>
            {
                xForm.Type("Apfel");
                // Leaving an ID with unsaved typing asks whether to save. Yes saves AppleName
                // before BreadName loads, so progress reads 1 / 7 (14.29%) and 1 / 4 for Items
                // (25%).
                List<string> lsShown = Forms.Answering(() => xForm.Choose("cmbDialogueID", "*BreadName"), DialogResult.Yes);

                Assert.Equal(new[] { "There are unsaved changes to this dialogue.\n\nDo you want to save?" }, lsShown);
                Assert.Equal("Apfel", xForm.Saved("Items", "AppleName").sUnparsedFullLine);
                Assert.Null(xForm.Saved("Items", "BreadName"));
                Assert.Equal("Bread", xForm.xCurrentDialogue_Source.sUnparsedFullLine);
                Assert.Contains("Total Progress: 1 / 7 (14.29%)\nRegion Progress: 1 / 4 (25%)", xForm.Info());

                // Saving AppleName a second time changes its text but not the count.
                xForm.Choose("cmbDialogueID", "AppleName");
                xForm.Type("baum");
                Forms.Answering(() => xForm.Choose("cmbDialogueID", "*BreadName"), DialogResult.Yes);
                Assert.Equal("Apfelbaum", xForm.Saved("Items", "AppleName").sUnparsedFullLine);
                Assert.Contains("Total Progress: 1 / 7", xForm.Info());

                // Answering No to the exit prompt cancels the close, so the window stays visible.
                lsShown = Forms.Answering(() => xForm.Close(), DialogResult.No);
                Assert.Equal(new[] { "If you exit now you'll lose unsaved progress! Are you sure you wish to exit?" }, lsShown);
                Assert.True(xForm.Visible);
            });
        }
    }
}
