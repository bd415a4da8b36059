/*
 * A form takes a dialogue file path and a misc-text file path, then on Create asks for an output
 * path and calls CreateFile. CreateFile loads both binary files, gathers every distinct character
 * from their unparsed lines, and writes a list of character regions in XML form. The browse
 * buttons only fill the text boxes. CreateFile reads the paths from the boxes at the moment it
 * runs, so typed paths work as well.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;
using WelriTra;

namespace CharacterRegionGenerator
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Only sets the text box, and an empty filter-matched choice is not possible, so a
        /// cancelled dialog leaves the previous path in place.
        /// </summary>
        private void btnOpenDialogue_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "Dialogue File(*.dlf)|*.dlf";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                txtDialoguePath.Text = ofd.FileName;
            }
        }

        private void btnOpenMisctext_Click(object sender, EventArgs e)
        {
            OpenFileDialog ofd = new OpenFileDialog();
            ofd.Filter = "MiscText File(*.vtf)|*.vtf";

            if (ofd.ShowDialog() == DialogResult.OK)
            {
                txtMiscPath.Text = ofd.FileName;
            }
        }

        /// <summary>
        /// Cancelling the save dialog skips all loading and writing.
        /// </summary>
        private void btnCreate_Click(object sender, EventArgs e)
        {
            SaveFileDialog sfd = new SaveFileDialog();
            sfd.Filter = "Text File(*.txt)|*.txt";

            if (sfd.ShowDialog() == DialogResult.OK)
            {
                CreateFile(sfd.FileName);
            }
        }

        /// <summary>
        /// The steps run in order: dialogue load, misc-text load, character collection, then
        /// output. A failed load shows a message and returns before the output file is created.
        /// </summary>
        private void CreateFile(String sPath)
        {
            DialogueGod dg;
            try
            {
                using (FileStream input = new FileStream(txtDialoguePath.Text, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader br = new BinaryReader(input))
                    {
                        // The leading 32-bit value is read and discarded, so DialogueGod.Read
                        // starts on the data after it.
                        br.ReadInt32();
                        dg = DialogueGod.Read(br);
                        br.Close();
                    }
                }
            }
            catch
            {
                // Any exception lands here, such as an empty or missing path or a read error
                // inside DialogueGod.Read.
                MessageBox.Show("Error loading Dialogues!");
                return;
            }

            MiscTextGod mtg;
            try
            {
                using (FileStream input = new FileStream(txtMiscPath.Text, FileMode.Open, FileAccess.Read))
                {
                    using (BinaryReader br = new BinaryReader(input))
                    {
                        br.ReadInt32();
                        mtg = MiscTextGod.Read(br);
                        br.Close();
                    }
                }
            }
            catch
            {
                MessageBox.Show("Error loading MiscTexts!");
                return;
            }

            // The set keeps each character once, however many lines contain it. Its enumeration
            // order, which is not sorted, decides the order of the output regions.
            HashSet<char> hsNeededChars = new HashSet<char>();
            foreach (DialogueCollection dc in dg.dsxDialogueCollections.Values)
            {
                foreach (Dialogue d in dc.dsxDialogues.Values)
                {
                    foreach (DialogueLine dl in d.lxDialogueLines)
                    {
                        for (int i = 0; i < dl.sUnparsedFullLine.Length; i++)
                            hsNeededChars.Add(dl.sUnparsedFullLine[i]);
                    }
                }
            }
            foreach (MiscTextCollection mtc in mtg.dsxTextCollections.Values)
            {
                foreach (MiscText mt in mtc.dsxTexts.Values)
                {
                    for (int i = 0; i < mt.sUnparsedFullLine.Length; i++)
                        hsNeededChars.Add(mt.sUnparsedFullLine[i]);
                }
            }

            // Opening the writer this way overwrites any existing file at sPath.
            StreamWriter sw = new StreamWriter(sPath);
            sw.WriteLine("<CharacterRegions>");
            sw.WriteLine("<CharacterRegion>");
            // Codes 32 through 255 are always emitted as one base region. Collected characters in
            // that range are also listed singly below.
            sw.WriteLine("<Start>&#32;</Start>");
            sw.WriteLine("<End>&#255;</End>");
            sw.WriteLine("</CharacterRegion>");
            foreach (char c in hsNeededChars)
            {
                // Each collected character becomes a one-character region in four-digit hex, e.g.
                // 'é' (233) gives &#x00E9;.
                sw.WriteLine(String.Format("<CharacterRegion><Start>&#x{0:X4};</Start><End>&#x{0:X4};</End></CharacterRegion>", (int)c));
            }
            sw.WriteLine("</CharacterRegions>");
            // Closing flushes the buffered lines to disk.
            sw.Close();
        }
    }
}
