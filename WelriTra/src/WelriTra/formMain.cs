/*
 * An editor for translating a game's misc text. It loads an English reference set (xSourceGod)
 * from defaultEnglish.vtf, and the user edits one line at a time in sourceTextBox using colored
 * runs. Results go into a second set (xLocalGod), which is saved and loaded as .vtf files.
 * MosMosBase turns each edit into {c=name}…{/} markup, mirrors it in targetTextBox and passes it
 * to theGame through SetMosMos; FillRichTextFromUnparsed turns markup back into colored text. The
 * region and ID combos drive loading, a '*' prefix marks IDs that have no local entry, and red
 * text on the two Save buttons flags unsaved changes to the line and to the project.
 */
using WelriTra.Localization;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;




namespace WelriTra
{
    public partial class formMain : Form
    {
        /// <summary>
        /// Exposes the native window handle of the pctSurface picture box to callers outside the
        /// form.
        /// </summary>
        public nint getDrawSurface()
        {
            return pctSurface.Handle;
        }

        /// <summary>
        /// Shuts theGame down when the window closes, so theGame must be assigned by then.
        /// </summary>
        protected override void OnFormClosed(FormClosedEventArgs e)
        {
            theGame.Exit();
        }

        /// <summary>
        /// Not assigned anywhere in this file. Many handlers call it without a null check, so it
        /// has to be set before the user can interact.
        /// </summary>
        public Game1 theGame;

        /// <summary>
        /// The English reference set read by InitLoad; its categories and keys define which IDs
        /// exist to translate.
        /// </summary>
        public MiscTextGod xSourceGod = new MiscTextGod();
        /// <summary>
        /// The translation being built. InitLoad and LoadEverything give it a collection for every
        /// source category, and lookups throughout rely on that.
        /// </summary>
        public MiscTextGod xLocalGod = new MiscTextGod();

        /// <summary>
        /// The category and ID of the line currently in the editor. sCurrentDialogue can also carry
        /// a "§" suffix taken from txtAddID.
        /// </summary>
        public string sCurrentRegion = "";
        public string sCurrentDialogue = "";
        public string sCurrentDialogueID = "";

        /// <summary>
        /// Set before the region changes, so an unsaved line can still be saved under the region it
        /// came from.
        /// </summary>
        public string sPreviousRegion = "";
        public string sPreviousDialogue = "";
        public string sPreviousDialogueID = "";

        /// <summary>
        /// The line being edited, which MosMosBase rewrites from the editor. The _Source field is a
        /// copy of the matching English entry that supplies constraints, notes, font and edit
        /// iteration.
        /// </summary>
        public MiscText xCurrentDialogue_Target;
        public MiscText xCurrentDialogue_Source;

        /// <summary>
        /// True once the current line exists in xLocalGod; btnSort_Click does nothing while it is
        /// false.
        /// </summary>
        public bool bCurrentDialogueIsPartOfSet = false;

        /// <summary>
        /// These static colors are matched by GetColorAsMosName and produced by
        /// FillRichTextFromUnparsed, so changing one alters both directions. Black is the uncolored
        /// default that MosMosBase never tags.
        /// </summary>
        public static Color cDefault = Color.Black;
        public static Color cEnemy = Color.Red;
        public static Color cItem = Color.Blue;
        public static Color cLocation = Color.Purple;
        public static Color cName = Color.Teal;

        public static Color cGoodnews = Color.LightBlue;
        public static Color cButton = Color.Green;
        public static Color cPlaceHolder2 = Color.Yellow;
        public static Color cPlaceHolder1 = Color.Orange;

        /// <summary>
        /// Re-entrancy guard for RebindDialogueIDs: rebuilding the ID list can fire combo events
        /// that lead back into it.
        /// </summary>
        private bool bAbortRebind = false;
        /// <summary>
        /// Stays false until InitLoad finishes, which keeps the reference-category handler from
        /// filling the ID list while data binding is still being set up.
        /// </summary>
        private bool bInitLoadComplete = false;

        /// <summary>
        /// Running counts shown by UpdateInfo. They are adjusted by save and delete and fully
        /// recomputed on load or region change.
        /// </summary>
        private int iTotalStrings = 0;
        private int iTotalTranslatedStrings = 0;
        private int iRegionStrings = 0;
        private int iRegionTranslatedStrings = 0;

        /// <summary>
        /// bTextChangedGuard stops sourceTextBox_TextChanged from re-entering itself.
        /// bDialogueIndexGuard lets btnSort_Click change the ID combo without running the selection
        /// handler.
        /// </summary>
        private bool bTextChangedGuard = false;
        private bool bDialogueIndexGuard = false;

        public formMain()
        {
            InitializeComponent();

            // Seeds one local category so the region combo has something to bind to before the
            // English file is read. InitLoad later replaces it.
            xLocalGod.dsxTextCollections["Items"] = new MiscTextCollection();
            sCurrentRegion = "Items";
            sCurrentDialogue = "AppleName";

            cmbRegionID.DataSource = new BindingSource(xLocalGod.dsxTextCollections, null);
            cmbRegionID.DisplayMember = "Key";
            cmbRegionID.ValueMember = "Key";


            // Relative path, so the folder is created under the process's current directory, while
            // the dialogs point at the startup path.
            if (!Directory.Exists("SaveData"))
                Directory.CreateDirectory("SaveData");
            openFileDialog1.InitialDirectory = Application.StartupPath + "\\" + "SaveData";
            saveFileDialog1.InitialDirectory = Application.StartupPath + "\\" + "SaveData";

            string s = Environment.GetFolderPath(Environment.SpecialFolder.Personal);

            // Makes sure the game's Languages folder exists under the user's Documents folder when
            // that path resolves.
            if (s != "")
            {
                Directory.CreateDirectory(s + "/Secrets of Grindea/Languages");
            }

            // These exact strings are compared in btnSaveDialogue_Click, btnLoadDialogue_Click and
            // cmbFontType_SelectedIndexChanged, so renaming one here means renaming it in all
            // three.
            cmbFontType.Items.Add("Reg7");
            cmbFontType.Text = "Reg7";
            cmbFontType.Items.Add("Reg7 Spacing1");
            cmbFontType.Items.Add("Bold8 Spacing1");
            cmbFontType.Items.Add("Bold7 Spacing1");
            cmbFontType.Items.Add("Bold10");

            cmbLanguage.Items.Add("roman");
            cmbLanguage.Items.Add("cyrillic");
            // Selecting an item here can raise cmbLanguage_SelectedIndexChanged before theGame
            // exists, which is why that handler checks for null.
            cmbLanguage.Text = "roman";

        }

        /// <summary>
        /// Rebuilds the ID combo from the English keys of the selected region, putting '*' in front
        /// of each key that has no local entry (e.g. "AppleName" untranslated becomes
        /// "*AppleName"). Both sets must contain the region named by cmbRegionID.Text.
        /// </summary>
        public void RebindDialogueIDs()
        {
            if (bAbortRebind)
                return;

            bAbortRebind = true;

            string sPrevString = RemoveAsterisks(cmbDialogueID.Text);
            cmbDialogueID.Items.Clear();

            bool bFirstEntryPassed = false;
            // While the user is working the region combo, the first key of the new region becomes
            // the selection. Otherwise the previously shown ID, with its '*' removed, is put back.
            if (!cmbRegionID.Focused)
                bFirstEntryPassed = true;
            foreach (KeyValuePair<string, MiscText> xSet in xSourceGod.dsxTextCollections[cmbRegionID.Text].dsxTexts)
            {

                string sKey = xSet.Key;
                if (!xLocalGod.dsxTextCollections[cmbRegionID.Text].dsxTexts.ContainsKey(sKey))
                    sKey = '*' + sKey;
                cmbDialogueID.Items.Add(sKey);

                if (!bFirstEntryPassed)
                {
                    bFirstEntryPassed = true;
                    sPrevString = sKey; //Just make the first one the default
                }
            }
            // The combo's text is rewritten from the key list, so an ID that gains a local entry
            // loses its '*' here.
            cmbDialogueID.Text = sPrevString;

            bAbortRebind = false;
        }

        /// <summary>
        /// InitLoad ends in btnLoadDialogue_Click, which calls theGame, so this has to run after
        /// theGame is ready.
        /// </summary>
        public void PostGameInit()
        {
            InitLoad();
        }

        /// <summary>
        /// Reads the English reference, binds both category combos to it, creates an empty local
        /// collection for each category, counts all strings and loads the first ID of the current
        /// region.
        /// </summary>
        public void InitLoad()
        {
            string path = Application.StartupPath + '/' + "defaultEnglish.vtf";
            BinaryReader reader = new BinaryReader(new FileStream(path, FileMode.Open));

            // The file begins with an int header that is read and discarded here. SaveEverything
            // writes 1 there, and LoadEverything keeps the value in MiscTextGod.iLoadedIteration.
            reader.ReadInt32(); //throwaway right now... can be used for patches

            xSourceGod = MiscTextGod.Read(reader);

            reader.Close();

            RebindDialogueIDs();


            cmbRegionID.DataSource = new BindingSource(xSourceGod.dsxTextCollections, null);
            cmbRegionID.DisplayMember = "Key";
            cmbRegionID.ValueMember = "Key";

            cmbInsertRefCat.DataSource = new BindingSource(xSourceGod.dsxTextCollections, null);
            cmbInsertRefCat.DisplayMember = "Key";
            cmbInsertRefCat.ValueMember = "Key";


            btnSaveDialogue.ForeColor = Color.Black;



            iTotalStrings = 0;
            // Replacing every local collection with an empty one is what gives each source
            // category a local counterpart. It also discards whatever the constructor seeded.
            foreach (string sSet in xSourceGod.dsxTextCollections.Keys)
            {
                iTotalStrings += xSourceGod.dsxTextCollections[sSet].dsxTexts.Count;
                xLocalGod.dsxTextCollections[sSet] = new MiscTextCollection();
            }


            // Takes only the first key and stars it, because nothing has been translated yet at
            // this point.
            foreach (string sDialogue in xSourceGod.dsxTextCollections[cmbRegionID.Text].dsxTexts.Keys)
            {
                cmbDialogueID.Text = '*' + sDialogue; //Initialize at the first entry of the region
                break;
            }

            btnLoadDialogue_Click(null, null);

            UpdateInfo();

            // Starts the reference picker on the same category as the editor.
            cmbInsertRefCat.Text = cmbRegionID.Text;
            InsertReference_Fill();

            bInitLoadComplete = true;

        }

        /// <summary>
        /// Integers are cast to double before dividing, so 3 of 8 gives 37.5% rather than 0. A zero
        /// denominator gives NaN or Infinity rather than an exception.
        /// </summary>
        public void UpdateInfo()
        {
            double dTotal = (double)iTotalTranslatedStrings / iTotalStrings;
            double dRegion = (double)iRegionTranslatedStrings / iRegionStrings;
            dTotal *= 100;
            dRegion *= 100;

            lblInfo.Text = "Current Version: " + xSourceGod.sVersion + " (" + xLocalGod.sVersion + " loaded)\nTotal Progress: " + iTotalTranslatedStrings + " / " + iTotalStrings + " (" + Math.Round(dTotal, 2) + "%)\nRegion Progress: " + iRegionTranslatedStrings + " / " + iRegionStrings + " (" + Math.Round(dRegion, 2) + "%)";
        }
        /// <summary>
        /// Inverse of the color switch in FillRichTextFromUnparsed. cPlaceHolder2 maps to "ph1" and
        /// cPlaceHolder1 to "ph2", matching that switch so the round trip keeps the color. Any
        /// color not listed becomes "enemy".
        /// </summary>
        public string GetColorAsMosName(Color c)
        {
            if (c == cEnemy)
                return "enemy";
            else if (c == cItem)
                return "item";
            else if (c == cLocation)
                return "location";
            else if (c == cName)
                return "name";
            else if (c == cGoodnews)
                return "goodnews";
            else if (c == cButton)
                return "button";
            else if (c == cPlaceHolder2)
                return "ph1";
            else if (c == cPlaceHolder1)
                return "ph2";
            else
                return "enemy";
        }



        /// <summary>
        /// sourceTextBox is the editor for the translated line, so this loads the target's markup
        /// into it as colored text.
        /// </summary>
        public void LoadNewDialogueLine(MiscText xLine)
        {
            xCurrentDialogue_Target = xLine;
            FillRichTextFromUnparsed(sourceTextBox, xLine.sUnparsedFullLine);

        }

        /// <summary>
        /// Rebuilds the target's markup from the editor and copies it into targetTextBox. Most
        /// callers then pass targetTextBox.Text to theGame.SetMosMos.
        /// </summary>
        public void MosMos()
        {
            MosMosBase();

            targetTextBox.Clear();
            string sAnswer = xCurrentDialogue_Target.sUnparsedFullLine;


            xCurrentDialogue_Target.sUnparsedFullLine = sAnswer;
            targetTextBox.Text = sAnswer;
        }

        /// <summary>
        /// With color off, the plain editor text becomes the line. With color on, the editor is
        /// scanned one character at a time and each change of color emits markup.
        /// </summary>
        public void MosMosBase()
        {
            if (!chkColorized.Checked)
            {
                xCurrentDialogue_Target.sUnparsedFullLine = sourceTextBox.Text;
            }
            else
            {

                bool bSourceTextBoxWasFocused = sourceTextBox.Focused;
                Color ColorNow = Color.Black;
                Color ColorLastTime = Color.Black;
                //SOmebody may have clicked the buttons, in case unfocus... but we NEED this damn focus for the text conversion effect!
                if (bSourceTextBoxWasFocused)
                    DefaultColor.Focus();



                string sFinal = "";

                int iSavedIndex = sourceTextBox.SelectionStart;
                int iSavedLength = sourceTextBox.SelectionLength;

                // Each character is selected to read its color. A tag closes when a colored run
                // ends and opens when a non-black run starts; for example, black "a" followed by
                // enemy-red "bc" gives "a{c=enemy}bc{/}".
                for (int i = 0; i < sourceTextBox.Text.Length; i++)
                {
                    sourceTextBox.SelectionStart = i;
                    sourceTextBox.SelectionLength = 1;
                    ColorNow = sourceTextBox.SelectionColor;

                    if (ColorNow != ColorLastTime)
                    {
                        if (ColorLastTime == Color.Black)
                        {
                        }
                        else
                        {
                            sFinal += "{/}";
                        }

                        if (ColorNow != Color.Black)
                        {
                            sFinal += "{c=" + GetColorAsMosName(ColorNow) + "}";
                        }


                    }

                    ColorLastTime = ColorNow;
                    sFinal += sourceTextBox.SelectedText;
                }

                // Closes a colored run that reaches the end of the text.
                if (ColorLastTime != Color.Black)
                {
                    sFinal += "{/}";

                }

                xCurrentDialogue_Target.sUnparsedFullLine = sFinal;
                // Puts back the user's caret and selection, which the scan overwrote.
                sourceTextBox.SelectionStart = iSavedIndex;
                sourceTextBox.SelectionLength = iSavedLength;

                if (bSourceTextBoxWasFocused)
                    sourceTextBox.Focus();
            }

        }
        private void sourceTextBox_TextChanged(object sender, EventArgs e)
        {

            // Only edits made while the editor has focus are acted on. Programmatic fills, such as
            // LoadNewDialogueLine, do not mark the line dirty.
            if (!chkAutoShow.Checked)
                return;

            if (!sourceTextBox.Focused)
                return;

            if (bTextChangedGuard)
                return;
            bTextChangedGuard = true;

            MosMos();

            theGame.SetMosMos(targetTextBox.Text);
            if (theGame != null)
                theGame.SetRutSize((int)numMaxWidth.Value, (int)numMaxHeight.Value, chkColorized.Checked);


            // A red Save caption is the line's dirty flag; CheckUponChangedDialogue reads it when
            // the user moves to another ID.
            btnSaveDialogue.ForeColor = Color.Red;

            // An edit that leaves both the markup and the editor empty counts as no change.
            if (xCurrentDialogue_Target.sUnparsedFullLine == "" && sourceTextBox.Text == "")
                        btnSaveDialogue.ForeColor = Color.Black;

            bTextChangedGuard = false;
        }


        private void Enemy_Click(object sender, EventArgs e)
        {
            // Colors the current selection, then rebuilds the markup so the stored line and
            // preview pick up the new run.
            sourceTextBox.SelectionColor = cEnemy;
            MosMos();
            theGame.SetMosMos(targetTextBox.Text);
        }

        private void Default_Click(object sender, EventArgs e)
        {
            sourceTextBox.SelectionColor = Color.Black;
            MosMos();
            theGame.SetMosMos(targetTextBox.Text);
        }

        private void Item_Click(object sender, EventArgs e)
        {
            sourceTextBox.SelectionColor = cItem;
            MosMos();
            theGame.SetMosMos(targetTextBox.Text);
        }

        private void Location_Click(object sender, EventArgs e)
        {
            sourceTextBox.SelectionColor = cLocation;
            MosMos();
            theGame.SetMosMos(targetTextBox.Text);
        }

        /// <summary>
        /// Only rebuilds the markup and preview. Nothing is written to xLocalGod.
        /// </summary>
        private void Convert_Click(object sender, EventArgs e)
        {
            ClickSave();
        }

        /// <summary>
        /// Splits on commas, keeping empty pieces between commas but dropping a trailing empty
        /// piece: "a,,b" gives ["a","","b"] and "a,b," gives ["a","b"].
        /// </summary>
        private List<string> CreateScriptList(string s)
        {
            List<string> ReturnString = new List<string>();

            for (int i = s.IndexOf(','); i >= 0; i = s.IndexOf(','))
            {
                int iSplitPoint = i;
                string s2 = s.Substring(0, i);

                ReturnString.Add(s2);

                s = s.Substring(iSplitPoint + 1);
            }

            if (s != "")
                ReturnString.Add(s);


            return ReturnString;
        }

        /// <summary>
        /// Joins with commas and no trailing separator, so ["a","b"] becomes "a,b".
        /// </summary>
        private string CreateScriptString(List<string> ls)
        {
            string ReturnString = "";

            for (int i = 0; i < ls.Count; i++)
            {
                ReturnString += ls[i];
                if (i < ls.Count-1)
                    ReturnString += ",";
            }

            return ReturnString;
        }

        /// <summary>
        /// Despite its name, this only brings xCurrentDialogue_Target and the preview in line with
        /// the editor. The callers store the line afterwards.
        /// </summary>
        private void ClickSave()
        {
            MosMos();

            theGame.SetMosMos(targetTextBox.Text);
        }

        private void GoodnewsColor_Click(object sender, EventArgs e)
        {
            sourceTextBox.SelectionColor = cGoodnews;
            MosMos();
            theGame.SetMosMos(targetTextBox.Text);
        }

        private void NameColor_Click(object sender, EventArgs e)
        {
            sourceTextBox.SelectionColor = cName;
            MosMos();
            theGame.SetMosMos(targetTextBox.Text);
        }

        private void ButtonColor_Click(object sender, EventArgs e)
        {
            sourceTextBox.SelectionColor = cButton;
            MosMos();
            theGame.SetMosMos(targetTextBox.Text);
        }

        private void PlcHolderColor2_Click(object sender, EventArgs e)
        {
            sourceTextBox.SelectionColor = cPlaceHolder2;
            MosMos();
            theGame.SetMosMos(targetTextBox.Text);
        }

        private void PlcHolderColor1_Click(object sender, EventArgs e)
        {
            sourceTextBox.SelectionColor = cPlaceHolder1;
            MosMos();
            theGame.SetMosMos(targetTextBox.Text);
        }

        /// <summary>
        /// Loads the English line into the editor with its colors, so the translator starts from
        /// the reference text.
        /// </summary>
        private void ConvertFrom_Click(object sender, EventArgs e)
        {
            FillRichTextFromUnparsed(sourceTextBox, xCurrentDialogue_Source.sUnparsedFullLine);

            MosMos();
            theGame.SetMosMos(targetTextBox.Text);
        }

        private void UpdatePortrait()
        {
        }

        /// <summary>
        /// Replaces the target with a fresh MiscText, empties the editor from it and refreshes the
        /// preview.
        /// </summary>
        private void ClearDialogue()
        {
            xCurrentDialogue_Target = new MiscText();
            LoadNewDialogueLine(xCurrentDialogue_Target);
            MosMos();
            theGame.SetMosMos(targetTextBox.Text);
        }
        private void btnDeleteDialogue_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete the dialogue?!!!", "WHAT?!", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                // Removes by the combo's text. A starred ID has no local entry, so Remove returns
                // false and the counters are left alone.
                if (xLocalGod.dsxTextCollections[sCurrentRegion].dsxTexts.Remove(cmbDialogueID.Text))
                {
                    iTotalTranslatedStrings--;
                    iRegionTranslatedStrings--;
                }
                ClearDialogue();
                RebindDialogueIDs();
                UpdateInfo();
            }
        }

        /// <summary>
        /// Refuses to empty the only category or one that is not there. The category is emptied, not
        /// removed, because every source category must have a local collection (see InitLoad). The
        /// first key then becomes current.
        /// </summary>
        private void btnDeleteRegion_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show("Are you sure you want to delete the ENTIRE REGION?!!!", "WHAAAAT?!", MessageBoxButtons.YesNo) == DialogResult.Yes)
            {
                if (MessageBox.Show("Holy shit, are you SERIAL?! An entire REGION?!!! WHAHAHAHATT?!!", "OMG RLYYYYY?!", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    if (xLocalGod.dsxTextCollections.Count <= 1 || !xLocalGod.dsxTextCollections.ContainsKey(cmbRegionID.Text))
                        return;
                    // The region counter is recomputed by the cmbRegionID_SelectedIndexChanged
                    // call at the end of this handler.
                    iTotalTranslatedStrings -= xLocalGod.dsxTextCollections[cmbRegionID.Text].dsxTexts.Count;
                    xLocalGod.dsxTextCollections[cmbRegionID.Text] = new MiscTextCollection();
                    // Takes the first key the dictionary enumerates as the new current region.
                    foreach (string s in xLocalGod.dsxTextCollections.Keys)
                    {
                        sCurrentRegion = s;
                        break;
                    }
                    cmbRegionID.Text = sCurrentRegion;
                    ClearDialogue();
                    RebindDialogueIDs();
                    cmbRegionID_SelectedIndexChanged(null, null);
                }
            }
        }

        private void btnSaveDialogue_Click(object sender, EventArgs e)
        {

            // Nothing is stored without both a category and an ID.
            if (cmbRegionID.Text == "" || cmbDialogueID.Text == "")
                return;

            // Marks the whole project as unsaved; onFormClose and btnLoadAll_Click check this red
            // caption.
            btnSaveAll.ForeColor = Color.Red;
            ClickSave();

            btnSaveDialogue.ForeColor = Color.Black;

            if (!xLocalGod.dsxTextCollections.ContainsKey(cmbRegionID.Text))
            {
                xLocalGod.dsxTextCollections.Add(cmbRegionID.Text, new MiscTextCollection());
            }


            // Counters grow only when the ID is new to the local set; overwriting an existing
            // translation leaves them unchanged.
            if (!xLocalGod.dsxTextCollections[cmbRegionID.Text].dsxTexts.ContainsKey(RemoveAsterisks(cmbDialogueID.Text)))
            {
                iTotalTranslatedStrings++;
                iRegionTranslatedStrings++;
            }

            xCurrentDialogue_Target.iMaxHeight = (int)numMaxHeight.Value;
            xCurrentDialogue_Target.iMaxWidth = (int)numMaxWidth.Value;
            // Notes and edit iteration come from the English entry. LoadEverything later drops a
            // translation whose stored iteration is older than the source's.
            xCurrentDialogue_Target.sNotes = xCurrentDialogue_Source.sNotes;

            FontManager.FontType enFont = FontManager.FontType.Reg7;
            // Any caption not in the list falls back to Reg7.
            if (cmbFontType.Text == "Reg7")
                enFont = FontManager.FontType.Reg7;
            else if (cmbFontType.Text == "Reg7 Spacing1")
                enFont = FontManager.FontType.Reg7Spacing1;
            else if (cmbFontType.Text == "Bold8 Spacing1")
                enFont = FontManager.FontType.Bold8Spacing1;
            else if (cmbFontType.Text == "Bold7 Spacing1")
                enFont = FontManager.FontType.Bold7Spacing1;
            else if (cmbFontType.Text == "Bold10")
                enFont = FontManager.FontType.Bold10;
            xCurrentDialogue_Target.enFontType = enFont;
            xCurrentDialogue_Target.bColorAvailable = chkColorized.Checked;

            xCurrentDialogue_Target.sLatestEditIteration = xCurrentDialogue_Source.sLatestEditIteration;

            // Stores a Copy() under the ID without its '*', rather than the object the editor
            // keeps modifying.
            xLocalGod.dsxTextCollections[cmbRegionID.Text].dsxTexts[RemoveAsterisks(cmbDialogueID.Text)] = xCurrentDialogue_Target.Copy();

            RebindDialogueIDs();

            bCurrentDialogueIsPartOfSet = true;

            UpdateInfo();
        }

        private void btnLoadDialogue_Click(object sender, EventArgs e)
        {
            // Quietly ignores an ID or region that is not in the English set, which includes IDs
            // the user typed.
            if (cmbRegionID.Text == "" || cmbDialogueID.Text == "" || !xSourceGod.dsxTextCollections.ContainsKey(cmbRegionID.Text) || !xSourceGod.dsxTextCollections[cmbRegionID.Text].dsxTexts.ContainsKey(RemoveAsterisks(cmbDialogueID.Text)))
                return;


            sCurrentRegion = cmbRegionID.Text;
            sCurrentDialogue = RemoveAsterisks(cmbDialogueID.Text);
            // txtAddID is hidden in the designer and cleared on every ID change, so the suffix is
            // normally empty.
            if(txtAddID.Text != "")
                sCurrentDialogue += "§"+txtAddID.Text;

            // Uses the existing translation when there is one; otherwise starts a blank line that
            // is not yet part of the set.
            if (xLocalGod.dsxTextCollections[cmbRegionID.Text].dsxTexts.ContainsKey( RemoveAsterisks(cmbDialogueID.Text)))
            {
                xCurrentDialogue_Target = xLocalGod.dsxTextCollections[cmbRegionID.Text].dsxTexts[RemoveAsterisks(cmbDialogueID.Text)].Copy();
                bCurrentDialogueIsPartOfSet = true;
            }
            else
            {
                xCurrentDialogue_Target = new MiscText();
                bCurrentDialogueIsPartOfSet = false;
            }
            xCurrentDialogue_Source = xSourceGod.dsxTextCollections[cmbRegionID.Text].dsxTexts[RemoveAsterisks(cmbDialogueID.Text)].Copy();

            LoadNewDialogueLine(xCurrentDialogue_Target);
            // This rebuild uses whatever chkColorized held for the previous line. Setting the
            // checkbox below raises CheckedChanged, which rebuilds again if the value changes.
            MosMos();

            theGame.SetMosMos(xCurrentDialogue_Target.sUnparsedFullLine);

            btnSaveDialogue.ForeColor = Color.Black;

            // Constraints always come from the English entry, not the stored translation.
            // NumericUpDown throws if the value is outside 10–640 for width or 10–360 for height.
            numMaxWidth.Value = xCurrentDialogue_Source.iMaxWidth;
            numMaxHeight.Value = xCurrentDialogue_Source.iMaxHeight;

            // Stays as this placeholder when the English entry's font matches none of the known
            // types.
            string sFontType = "Fasta";

            if (xCurrentDialogue_Source.enFontType == FontManager.FontType.Reg7)
                sFontType = "Reg7";
            else if (xCurrentDialogue_Source.enFontType == FontManager.FontType.Reg7Spacing1)
                sFontType = "Reg7 Spacing1";
            else if (xCurrentDialogue_Source.enFontType == FontManager.FontType.Bold8Spacing1)
                sFontType = "Bold8 Spacing1";
            else if (xCurrentDialogue_Source.enFontType == FontManager.FontType.Bold7Spacing1)
                sFontType = "Bold7 Spacing1";
            else if (xCurrentDialogue_Source.enFontType == FontManager.FontType.Bold10)
                sFontType = "Bold10";

            cmbFontType.Text = sFontType;

  
            chkColorized.Checked = xCurrentDialogue_Source.bColorAvailable;

            txtNotes.Text = xCurrentDialogue_Source.sNotes;

            theGame.SourceMosMos(xCurrentDialogue_Source.sUnparsedFullLine);

        }

        /// <summary>
        /// Before switching, the current region is kept as the previous one so an unsaved line can
        /// still be saved to it. The region counters are then recomputed from both sets.
        /// </summary>
        private void cmbRegionID_SelectedIndexChanged(object sender, EventArgs e)
        {
            string sCleanCmbRegion = RemoveAsterisks(cmbRegionID.Text);
            if (xSourceGod.dsxTextCollections.ContainsKey(sCleanCmbRegion))
            {
                sPreviousRegion = sCurrentRegion;
                sCurrentRegion = sCleanCmbRegion;
                RebindDialogueIDs();

                iRegionStrings = xSourceGod.dsxTextCollections[sCleanCmbRegion].dsxTexts.Count;
                iRegionTranslatedStrings = xLocalGod.dsxTextCollections[sCleanCmbRegion].dsxTexts.Count;
            }

            UpdateInfo();
        }

        /// <summary>
        /// Removes every '*', so a key that contains '*' itself would not round-trip.
        /// </summary>
        private string RemoveAsterisks(string sSource)
        {
            return sSource.Replace("*", "");
        }

        public void UpdateNotes()
        {
            txtNotes.Text = xCurrentDialogue_Source.sNotes;
        }

        /// <summary>
        /// Works like the Save button but with an explicit region and ID. CheckUponChangedDialogue
        /// uses it to store the line that is being left.
        /// </summary>
        public void SaveLine(string sRegion, string sDialogue)
        {
            btnSaveAll.ForeColor = Color.Red;
            btnSaveDialogue.ForeColor = Color.Black;

            if (!xLocalGod.dsxTextCollections.ContainsKey(sRegion))
            {
                xLocalGod.dsxTextCollections.Add(sRegion, new MiscTextCollection());
            }

            if (!xLocalGod.dsxTextCollections[sRegion].dsxTexts.ContainsKey(sDialogue))
            {
                iTotalTranslatedStrings++;
                iRegionTranslatedStrings++;
            }

            xLocalGod.dsxTextCollections[sRegion].dsxTexts[sDialogue] = xCurrentDialogue_Target.Copy();

            RebindDialogueIDs();

            // Strips the '*' that the rebind may have restored to the combo text.
            cmbDialogueID.Text = RemoveAsterisks(cmbDialogueID.Text);

            UpdateInfo();

        }

        /// <summary>
        /// Asks whether to save when the line is dirty, and saves the old line under the region it
        /// was loaded from. For example, if the user moved from region A to B, sPreviousRegion is
        /// A. It returns true on every path, so callers always go on to load.
        /// </summary>
        private bool CheckUponChangedDialogue()
        {
            string sOldDialogueString = sCurrentDialogue;
            string sNewDialogueString = cmbDialogueID.Text;

            if (btnSaveDialogue.ForeColor != Color.Black)
            {
                if (MessageBox.Show("There are unsaved changes to this dialogue.\n\nDo you want to save?", "Save changes?", MessageBoxButtons.YesNo) == DialogResult.Yes)
                {
                    ClickSave();

                    string sUsedRegion = sCurrentRegion;
                    if (sCurrentRegion != sPreviousRegion)
                        sUsedRegion = sPreviousRegion;

                    SaveLine(sUsedRegion, sOldDialogueString);

                    // Puts back the newly chosen ID, which SaveLine's rebind and star-stripping
                    // would otherwise replace.
                    cmbDialogueID.Text = sNewDialogueString;
                }


            }


            return true;
        }

        private void cmbDialogueID_SelectedIndexChanged(object sender, EventArgs e)
        {
            // btnSort_Click sets this guard and then loads the line itself.
            if (bDialogueIndexGuard)
                return; //Must be coming from the mass-synch
            txtAddID.Text = "";
            sPreviousDialogueID = sCurrentDialogueID;
            sCurrentDialogueID = cmbDialogueID.Text;
            bool bProceedLoad = CheckUponChangedDialogue();

            // Once the dirty check is over, previous and current regions are brought back in line
            // so later saves target the current region.
            sPreviousRegion = sCurrentRegion;
            if (bProceedLoad)
            {
                btnLoadDialogue_Click(null, null);

                if (chkAutoCopy.Checked)
                {
                    // sCurrentDialogueID is the raw combo text, so an untranslated ID still
                    // carries its '*' and fails this lookup, which triggers the copy from English.
                    if (!xLocalGod.dsxTextCollections.ContainsKey(sCurrentRegion) || !xLocalGod.dsxTextCollections[sCurrentRegion].dsxTexts.ContainsKey(sCurrentDialogueID))
                    {
                        ConvertFrom_Click(null, null);
                    }
                }
            }
        }

        /// <summary>
        /// The actual write happens in saveFileDialog1_FileOk once a file is chosen.
        /// </summary>
        private void btnSaveAll_Click(object sender, EventArgs e)
        {
            saveFileDialog1.ShowDialog();
        }


        private void btnLoadAll_Click(object sender, EventArgs e)
        {

            // Asks for confirmation only when the project has unsaved changes.
            if (btnSaveAll.ForeColor == Color.Red)
                if (MessageBox.Show("Are you sure you wish to load? All unsaved progress will be lost!", "Unsaved progress!", MessageBoxButtons.YesNo) == DialogResult.No)
                    return;

            openFileDialog1.ShowDialog();
        }

        private void saveFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string sPath = saveFileDialog1.FileName;

            // Stamps the translation with the English version it was made against, which
            // UpdateInfo shows as the loaded version.
            xLocalGod.sVersion = xSourceGod.sVersion;

            SaveEverything(sPath);

            btnSaveAll.ForeColor = Color.Black;
            UpdateInfo();
        }

        private void openFileDialog1_FileOk(object sender, System.ComponentModel.CancelEventArgs e)
        {
            string sPath = openFileDialog1.FileName;

            LoadEverything(sPath);

            btnSaveAll.ForeColor = Color.Black;

            // After a load, the totals are recounted from the loaded data rather than adjusted.
            iTotalTranslatedStrings = 0;
            foreach (MiscTextCollection xSet in xLocalGod.dsxTextCollections.Values)
            {
                iTotalTranslatedStrings += xSet.dsxTexts.Count;
            }

            RebindDialogueIDs();

            iRegionStrings = xSourceGod.dsxTextCollections[cmbRegionID.Text].dsxTexts.Count;
            iRegionTranslatedStrings = xLocalGod.dsxTextCollections[cmbRegionID.Text].dsxTexts.Count;

            UpdateInfo();

            // Compares the combo text as it is, so a starred (untranslated) ID leaves the editor
            // unchanged.
            if (cmbRegionID.Text == "" || cmbDialogueID.Text == "" || !xLocalGod.dsxTextCollections.ContainsKey(cmbRegionID.Text) || !xLocalGod.dsxTextCollections[cmbRegionID.Text].dsxTexts.ContainsKey(cmbDialogueID.Text))
                return;

            
            LoadNewDialogueLine(xLocalGod.dsxTextCollections[cmbRegionID.Text].dsxTexts[cmbDialogueID.Text].Copy());

            MosMos();

            theGame.SetMosMos(targetTextBox.Text);
        }

        private void btnClearDialogue_Click(object sender, EventArgs e)
        {
            ClearDialogue();
        }

        private void changeForm_Click(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// The null check lets this run before theGame is assigned, for example when the control's
        /// value is set during setup.
        /// </summary>
        private void numMaxWidth_ValueChanged(object sender, EventArgs e)
        {
            if (theGame != null)
                theGame.SetRutSize((int)numMaxWidth.Value, (int)numMaxHeight.Value, chkColorized.Checked);
        }

        private void numMaxHeight_ValueChanged(object sender, EventArgs e)
        {
            if (theGame != null)
                theGame.SetRutSize((int)numMaxWidth.Value, (int)numMaxHeight.Value, chkColorized.Checked);
        }

        /// <summary>
        /// Switching color on or off changes how MosMosBase builds the markup, so the line is
        /// rebuilt and the preview size and color mode are updated.
        /// </summary>
        private void chkColorized_CheckedChanged(object sender, EventArgs e)
        {
            MosMos();
            theGame.SetMosMos(targetTextBox.Text);
            if (theGame != null)
                theGame.SetRutSize((int)numMaxWidth.Value, (int)numMaxHeight.Value, chkColorized.Checked);
        }

        private void renderToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ClickSave();
        }

        /// <summary>
        /// Tells theGame which font to preview; captions not in the list send nothing.
        /// </summary>
        private void cmbFontType_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (theGame != null)
            {

                if (cmbFontType.Text == "Reg7")
                    theGame.ChangeFont(FontManager.FontType.Reg7);
                else
                    if (cmbFontType.Text == "Reg7 Spacing1")
                        theGame.ChangeFont(FontManager.FontType.Reg7Spacing1);
                    else
                        if (cmbFontType.Text == "Bold8 Spacing1")
                            theGame.ChangeFont(FontManager.FontType.Bold8Spacing1);
                        else
                            if (cmbFontType.Text == "Bold7 Spacing1")
                                theGame.ChangeFont(FontManager.FontType.Bold7Spacing1);
                            else
                                if (cmbFontType.Text == "Bold10")
                                    theGame.ChangeFont(FontManager.FontType.Bold10);
            }
        }

        private void onFormClose(object sender, System.Windows.Forms.FormClosingEventArgs e) 
        {

            // Asks for confirmation only when the project has unsaved changes; answering No
            // cancels the close.
            if (btnSaveAll.ForeColor == Color.Red)
            {
                DialogResult result = MessageBox.Show("If you exit now you'll lose unsaved progress! Are you sure you wish to exit?", "Unsaved progress!", MessageBoxButtons.YesNo);
                if (result == DialogResult.No)
                    e.Cancel = true;
            }

        }


        /// <summary>
        /// Jumps to the first untranslated ID in the current region, in English enumeration order.
        /// If there is none, it scans every region from the start. It does nothing until the
        /// current line has been saved into the set.
        /// </summary>
        private void btnSort_Click(object sender, EventArgs e)
        {
            if (!bCurrentDialogueIsPartOfSet)
                return;

            string sToRegion = "";
            string sToDialogue = "";
            string sStartRegion = sCurrentRegion;

            foreach (string sDialogue in xSourceGod.dsxTextCollections[sCurrentRegion].dsxTexts.Keys)
            {
                if (!xLocalGod.dsxTextCollections[sCurrentRegion].dsxTexts.ContainsKey(sDialogue))
                {
                    sToRegion = sCurrentRegion;
                    sToDialogue = sDialogue;
                    break;
                }
            }
            if (sToRegion == "")
            {
                foreach (KeyValuePair<string, MiscTextCollection> xSet in xSourceGod.dsxTextCollections)
                {
                    foreach (string sDialogue in xSet.Value.dsxTexts.Keys)
                    {
                        if (!xLocalGod.dsxTextCollections[xSet.Key].dsxTexts.ContainsKey(sDialogue))
                        {
                            sToRegion = xSet.Key;
                            sToDialogue = sDialogue;
                            break;
                        }
                    }
                    if (sToRegion != "")
                        break;
                }
            }

            if (sToRegion != "" && sToDialogue != "")
            {
                if (CheckUponChangedDialogue())
                {
                    if (sToRegion != sCurrentRegion)
                        MessageBox.Show("Region changed to: " + sToRegion);
                    // The guard keeps the combo's selection handler from loading while both combos
                    // are being changed, so the load below happens only once, with the new region
                    // and ID.
                    bDialogueIndexGuard = true;
                    cmbRegionID.Text = sToRegion;
                    cmbDialogueID.Text = "*" + sToDialogue;
                    bDialogueIndexGuard = false;

                    sCurrentRegion = sToRegion;
                    sCurrentDialogue = sToDialogue;

                    btnLoadDialogue_Click(null, null);

                    if (chkAutoCopy.Checked)
                    {
                        // sCurrentDialogue has no '*' here, so this checks the real local key
                        // before copying the English text.
                        if (!xLocalGod.dsxTextCollections.ContainsKey(sCurrentRegion) || !xLocalGod.dsxTextCollections[sCurrentRegion].dsxTexts.ContainsKey(sCurrentDialogue))
                        {
                            ConvertFrom_Click(null, null);
                        }
                    }
                }
            }
            else
                MessageBox.Show("No unsaved dialogue was found!");
        }

        /// <summary>
        /// Stores the chosen script name in the translation and has theGame load the fonts for it.
        /// </summary>
        private void cmbLanguage_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (theGame == null) 
                return;


            xLocalGod.sLanguage = cmbLanguage.Text;

            theGame.LoadFont(cmbLanguage.Text);


        }

        private void button5_Click(object sender, EventArgs e)
        {
            MessageBox.Show("The data file you are trying to load was created using a newer version of the translation software.\n\nPlease update the translation suite in order to load the newest localization files!", "Incompatible versions!");
        }

        #region InsertReference
        private void btnInsertReference_Click(object sender, EventArgs e)
        {
            grpInsertReference.Visible = true;
        }

        private void btnDoInsert_Click(object sender, EventArgs e)
        {

            // Does nothing when the chosen reference points at the line being edited.
            if (cmbInsertRefCat.Text != sCurrentRegion || cmbInsertRefID.Text != sCurrentDialogue)
            {
                int iInsertPoint = sourceTextBox.SelectionStart;
                if (sourceTextBox.SelectionLength > 0)
                {
                    sourceTextBox.SelectedText = "";
                    sourceTextBox.SelectionLength = 0;
                }

                // Replaces any selection with a "[$L<category>|<id>]" reference at the caret, then
                // rebuilds the markup.
                sourceTextBox.SelectedText = "[$L" + cmbInsertRefCat.Text + "|" + cmbInsertRefID.Text + "]";

                MosMos();

                theGame.SetMosMos(targetTextBox.Text);
            }

            grpInsertReference.Visible = false;
        }

        /// <summary>
        /// Looks in the translation first and falls back to English, so a reference shows
        /// translated text once it exists. A category or ID found in neither returns "(BAD ID)".
        /// </summary>
        public string GetStringFromEntry(string sCategory, string sID) 
        {
            if (xLocalGod.dsxTextCollections.ContainsKey(sCategory) && xLocalGod.dsxTextCollections[sCategory].dsxTexts.ContainsKey(sID))
            {
                return xLocalGod.dsxTextCollections[sCategory].dsxTexts[sID].sUnparsedFullLine;
            }
            else if(xSourceGod.dsxTextCollections.ContainsKey(sCategory) && xSourceGod.dsxTextCollections[sCategory].dsxTexts.ContainsKey(sID))
            {
                return xSourceGod.dsxTextCollections[sCategory].dsxTexts[sID].sUnparsedFullLine;
            }

            return "(BAD ID)";
        }

        private void btnCancelInsertReference_Click(object sender, EventArgs e)
        {
           grpInsertReference.Visible = false;
        }

        private void cmbInsertRefCat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // InitLoad fills the list itself after binding, so changes raised during binding are
            // ignored.
            if(bInitLoadComplete)
                InsertReference_Fill();
        }

        /// <summary>
        /// Lists the English IDs of the chosen category and preselects the first one.
        /// </summary>
        private void InsertReference_Fill()
        {
            cmbInsertRefID.Items.Clear();
            cmbInsertRefID.Text = "";

            // Throws if the combo's text is not an English category name.
            foreach (KeyValuePair<string, MiscText> xSet in xSourceGod.dsxTextCollections[cmbInsertRefCat.Text].dsxTexts)
            {

                string sKey = xSet.Key;
                cmbInsertRefID.Items.Add(sKey);

                if (cmbInsertRefID.Text == "")
                    cmbInsertRefID.Text = sKey; //Just make the first one the default
            }
        }

        private void cmbInsertRefID_SelectedIndexChanged(object sender, EventArgs e)
        {

        }
        #endregion

        private void cmbDialogueID_KeyDown(object sender, KeyEventArgs e)
        {
            // Pressing Enter loads an ID typed into the combo, which otherwise only loads on a
            // change of selection.
            if (e.KeyCode == Keys.Return)
            {
                cmbDialogueID_SelectedIndexChanged(null, null);
            }
        }

        #region INSERTREGION_IO
        /// <summary>
        /// Writes the int header 1 followed by the local set; LoadEverything reads both in the same
        /// order.
        /// </summary>
        void SaveEverything(string sPath)
        {
            FileStream fsOut = new FileStream(sPath, FileMode.Create, FileAccess.Write);
            BinaryWriter writer = new BinaryWriter(fsOut);


            writer.Write(1); //throwaway right now... can be used for patches

            xLocalGod.Write(writer);

          

            writer.Close();
        }

        /// <summary>
        /// Reads a translation file, makes sure every English category exists locally, then removes
        /// entries the English set no longer supports.
        /// </summary>
        void LoadEverything(string sPath)
        {
            FileStream fsIn = new FileStream(sPath, FileMode.Open, FileAccess.Read);
            using BinaryReader reader = new BinaryReader(fsIn);

            MiscTextGod.iLoadedIteration = reader.ReadInt32();

            xLocalGod = MiscTextGod.Read(reader);

            reader.Close();

            int iRemoved =0;
            List<string> lsToBeRemoved = new List<string>();
            foreach (KeyValuePair<string, MiscTextCollection> xSet in xSourceGod.dsxTextCollections)
            {
                if (!xLocalGod.dsxTextCollections.ContainsKey(xSet.Key))
                    xLocalGod.dsxTextCollections[xSet.Key] = new MiscTextCollection();
            }
            foreach (KeyValuePair<string, MiscTextCollection> xSet in xLocalGod.dsxTextCollections)
            {
                foreach (KeyValuePair<string, MiscText> xEntry in xSet.Value.dsxTexts)
                {
                    // An entry is removed when its category or ID is missing from English, or when
                    // Dialogue.CompareVersions reports that the English entry's edit iteration is
                    // newer than the translation's.
                    if (!xSourceGod.dsxTextCollections.ContainsKey(xSet.Key) || !xSourceGod.dsxTextCollections[xSet.Key].dsxTexts.ContainsKey(xEntry.Key) || Dialogue.CompareVersions(xSourceGod.dsxTextCollections[xSet.Key].dsxTexts[xEntry.Key].sLatestEditIteration, xEntry.Value.sLatestEditIteration) > 0)
                    {
                        lsToBeRemoved.Add(xEntry.Key);
                        iRemoved++;
                    }
                }

                // Removals are collected first and applied after the loop, because changing a
                // Dictionary while enumerating it throws.
                foreach (string sDialogueID in lsToBeRemoved)
                {
                    xSet.Value.dsxTexts.Remove(sDialogueID);
                }
                lsToBeRemoved.Clear();
            }
            // Removed IDs become untranslated again, so Next Unsaved will reach them.
            if (iRemoved > 0)
                MessageBox.Show("Due to critical changes to some texts, \nthe program has removed " + iRemoved + " string" + (iRemoved>1?"s":"") + " from the translation!\n\nThey can be found using the Next Unsaved button.");
        }
        #endregion

        #region DRAWTEXTBOX

        public MiscText ConvertInput()
        {
            return null;
        }

        /// <summary>
        /// Parses "{c=name}text{/}" markup into colored runs. For "Hi {c=item}Sword{/} now": "Hi "
        /// is appended in black, the tag is matched with indexStart 3, indexEnd 10 and indexEndEnd
        /// 16, "Sword" is appended in cItem, and iLastSubset becomes 8. After blanking,
        /// s.Substring(8) gives " now" in black.
        /// </summary>
        public void FillRichTextFromUnparsed(RichTextBox xRich, string sSource)
        {
            string s = sSource;

            bool bLoop = true;

            xRich.Clear();

            string sOriginalLine = s;
            sOriginalLine = theGame.String_ParseLibraryStrings(sOriginalLine);

            int iLastSubset = 0;
            while (bLoop)
            {
                int indexStart = s.IndexOf("{");
                int indexEnd = s.IndexOf("}");

                // Text without a complete "{…}" tag is appended in black as it stands.
                if (indexStart == -1 || indexEnd == -1)
                {
                    break;
                }
                int iMiddlePoint = indexEnd + 1;
                // The tagged text ends at the next "{" after the tag, which is taken to be the
                // closing "{/}". That three-character closer is why the code below removes 3
                // characters and replaces indexEndEnd - indexStart + 3 characters. A tag with no
                // "{" after it is left as plain text.
                int indexEndEnd = s.IndexOf("{", indexEnd);
                if (indexEndEnd == -1)
                {
                    break;
                }
                int iNextLength = indexEndEnd - iMiddlePoint;

                // acCommand is the letter after "{" and acCol is the rest of the tag up to "}", so
                // "{c=item}" gives "c" and "=item".
                string acCommand = s.Substring(indexStart + 1, 1);
                string acCol = s.Substring(indexStart + 2, indexEnd - indexStart - 2);

                String sText = s.Substring(iMiddlePoint, indexEndEnd - iMiddlePoint);

                // The plain text between the end of the previous tagged run and this tag.
                string sJustText = s.Substring(iLastSubset, indexStart - iLastSubset);

                // The tag is replaced by blanks the length of its text, so after blanking the next
                // plain segment begins at indexStart plus that length.
                iLastSubset = indexStart + iNextLength;

                Color ColorUse = Color.Black;

                // Only "c" tags are colored; an unknown name or command leaves the run black.
                if (acCommand == "c")
                {
                    if (acCol == "=red")
                    {
                        ColorUse = cEnemy;
                    }
                    else if (acCol == "=blue")
                    {
                        ColorUse = Color.Blue;
                    }
                    else if (acCol == "=name")
                    {
                        ColorUse = cName;
                    }
                    else if (acCol == "=location")
                    {
                        ColorUse = cLocation;
                    }

                    else if (acCol == "=enemy" || acCol == "=monster")
                    {
                        ColorUse = cEnemy;
                    }
                    else if (acCol == "=goodnews")
                    {
                        ColorUse = cGoodnews;
                    }
                    else if (acCol == "=item")
                    {
                        ColorUse = cItem;
                    }
                    else if (acCol == "=button")
                    {
                        ColorUse = cButton;
                    }
                    else if (acCol == "=green")
                    {
                        ColorUse = cGoodnews;
                    }
                    else if (acCol == "=ph1")
                    {
                        ColorUse = cPlaceHolder2;
                    }
                    else if (acCol == "=ph2")
                    {
                        ColorUse = cPlaceHolder1;
                    }
                }

                string sEmptySpace = "";
                int it2 = 0;

                // Newlines are kept in the blank filler so the line structure of s does not
                // change.
                for (int i = iMiddlePoint; i < indexEndEnd; i++)
                {
                    if (sText.Substring(it2, 1) != "\n")
                        sEmptySpace += " ";
                    else
                        sEmptySpace += "\n";

                    it2++;
                }

                //Replace the tagged part with blanks of the same length, so later positions stay the same
                s = s.ReplaceFirst(s.Substring(indexStart, indexEndEnd - indexStart + 3), sEmptySpace);

                
                xRich.AppendText(sJustText, Color.Black);
                xRich.AppendText(sText, ColorUse);


            }
            // Whatever follows the last tagged run is appended in black.
            string sAppend = s.Substring(iLastSubset);

            
            xRich.AppendText(sAppend, Color.Black);
        }
        #endregion
    }
}
