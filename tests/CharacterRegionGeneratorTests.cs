/*
 * Tests for the character region generator. Each test builds its input files in a folder of its
 * own, using the data classes' own Write methods, and fills the form's two path boxes with them.
 * It then runs the form's CreateFile and checks two things: the message boxes shown and the lines
 * written to regions.txt. The list checks take the first five lines as the fixed base region and
 * the last as the closing tag. The single-character regions in between are compared in any order.
 */
extern alias CharacterRegionGenerator;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;
using Crg = CharacterRegionGenerator::CharacterRegionGenerator;
using CrgData = CharacterRegionGenerator::WelriTra;

namespace TranslationSuite.Tests
{
    public class CharacterRegionGeneratorTests : IDisposable
    {
        /// <summary>
        /// The name holds a new GUID, so no two test instances share files. The constructor creates
        /// the folder and Dispose deletes it with everything in it.
        /// </summary>
        readonly string sFolder = Path.Combine(Path.GetTempPath(), "crg-" + Guid.NewGuid().ToString("N"));

        public CharacterRegionGeneratorTests()
        {
            Directory.CreateDirectory(sFolder);
        }

        public void Dispose()
        {
            Directory.Delete(sFolder, true);
        }

        /// <summary>
        /// Writes a leading Int32 and then whatever xWrite writes, as the two input files hold.
        /// </summary>
        string WriteFile(string sName, Action<BinaryWriter> xWrite)
        {
            string sPath = Path.Combine(sFolder, sName);
            using (BinaryWriter bw = new BinaryWriter(File.Create(sPath)))
            {
                // Every input file begins with this Int32 1, including the two hand-built files in
                // the iteration tests.
                bw.Write(1);
                xWrite(bw);
            }
            return sPath;
        }

        string Dialogues(params string[] asLines)
        {
            CrgData.Dialogue xDialogue = new CrgData.Dialogue();
            foreach (string sLine in asLines)
                xDialogue.lxDialogueLines.Add(new CrgData.DialogueLine { sUnparsedFullLine = sLine, sUnparsedBaseLine = "unused base" });
            CrgData.DialogueCollection xCollection = new CrgData.DialogueCollection();
            xCollection.dsxDialogues["Intro"] = xDialogue;
            CrgData.DialogueGod xGod = new CrgData.DialogueGod();
            xGod.dsxDialogueCollections["Town"] = xCollection;
            return WriteFile("texts.dlf", xGod.Write);
        }

        string MiscTexts(params string[] asTexts)
        {
            CrgData.MiscTextCollection xCollection = new CrgData.MiscTextCollection();
            for (int i = 0; i < asTexts.Length; i++)
                xCollection.dsxTexts["Text" + i] = new CrgData.MiscText { sUnparsedFullLine = asTexts[i], sNotes = "unused note" };
            CrgData.MiscTextGod xGod = new CrgData.MiscTextGod();
            xGod.dsxTextCollections["Items"] = xCollection;
            return WriteFile("texts.vtf", xGod.Write);
        }

        /// <summary>
        /// Puts the two paths in the boxes and runs the code behind Create Regions; returns the
        /// message boxes shown and the list written, or null when nothing was written.
        /// </summary>
        List<string> CreateRegions(string sDialoguePath, string sMiscPath, out string[] asList)
        {
            string sOut = Path.Combine(sFolder, "regions.txt");
            List<string> lsShown;
            using (Crg.Form1 xForm = new Crg.Form1())
            {
                Forms.Get<TextBox>(xForm, "txtDialoguePath").Text = sDialoguePath;
                Forms.Get<TextBox>(xForm, "txtMiscPath").Text = sMiscPath;
                lsShown = Forms.Answering(() => Forms.Call(xForm, "CreateFile", sOut));
            }
            // A missing output file gives a null list rather than an exception, which is what the
            // load-failure test checks for.
            asList = File.Exists(sOut) ? File.ReadAllLines(sOut) : null;
            return lsShown;
        }

        static string Region(char c)
        {
            // Each code is written as four upper-case hex digits. For example, 'é' is 233, giving
            // "00E9" and the line with &#x00E9; as both start and end.
            string sHex = ((int)c).ToString("X4");
            return "<CharacterRegion><Start>&#x" + sHex + ";</Start><End>&#x" + sHex + ";</End></CharacterRegion>";
        }

        [Fact]
        public void CreateRegions_ListsTheBaseRegionAndEachCharacterOnce()
        {
            string[] asList;
            List<string> lsShown = CreateRegions(Dialogues("abba", "Café"), MiscTexts("cab"), out asList);

            Assert.Empty(lsShown);
            // The base region from 32 to 255 uses decimal references. The character regions that
            // follow use hexadecimal ones.
            string[] asExpected = new[] { "<CharacterRegions>", "<CharacterRegion>", "<Start>&#32;</Start>", "<End>&#255;</End>", "</CharacterRegion>" };
            Assert.Equal(asExpected, asList.Take(5));
            Assert.Equal("</CharacterRegions>", asList.Last());
            List<string> lsCharRegions = asList.Skip(5).Take(asList.Length - 6).ToList();
            // Both sides are sorted, so the order the generator writes characters in does not
            // matter, but a repeated character would. "abba" and "cab" must each add 'a' and 'b'
            // only once, while 'C' and 'c' count as different characters.
            Assert.Equal(new[] { 'a', 'b', 'C', 'f', 'é', 'c' }.Select(Region).OrderBy(s => s), lsCharRegions.OrderBy(s => s));
            // 'é' lies inside the 32 to 255 base region, yet it still gets its own line.
            Assert.Contains("<CharacterRegion><Start>&#x00E9;</Start><End>&#x00E9;</End></CharacterRegion>", lsCharRegions);
        }

        [Fact]
        public void CreateRegions_WritesNothingWhenAFileCannotBeLoaded()
        {
            string[] asList;
            string sMissing = Path.Combine(sFolder, "missing");

            // A path that cannot be loaded shows one message naming that input and writes no list
            // at all, whichever of the two inputs fails.
            Assert.Equal(new[] { "Error loading Dialogues!" }, CreateRegions(sMissing, MiscTexts("a"), out asList));
            Assert.Null(asList);

            Assert.Equal(new[] { "Error loading MiscTexts!" }, CreateRegions(Dialogues("a"), sMissing, out asList));
            Assert.Null(asList);
        }

        [Fact]
        public void CreateRegions_SkipsTheDialoguesOfANewerIteration()
        {
            // The iteration number is one past the current one, followed by a version string. The
            // generator must report the newer-version message, drop the dialogues and still write
            // the list.
            string sNewer = WriteFile("newer.dlf", bw => { bw.Write(CrgData.DialogueGod.iCurrentIteration + 1); bw.Write("0.9"); });
            string[] asList;

            List<string> lsShown = CreateRegions(sNewer, MiscTexts("z"), out asList);

            Assert.Single(lsShown);
            Assert.StartsWith("The data file you are trying to load was created using a newer version", lsShown[0]);
            // Only 'z', from the misc texts, is left between the five opening lines and the
            // closing tag.
            Assert.Equal(new[] { Region('z') }, asList.Skip(5).Take(asList.Length - 6));
        }

        [Fact]
        public void CreateRegions_SkipsTheInt32SlotOfAMiscTextFileOfIteration4()
        {
            string sOld = WriteFile("old.vtf", bw =>
            {
                bw.Write(4);
                bw.Write("0.5a");
                bw.Write("english");
                bw.Write(1);
                bw.Write("Items");
                bw.Write(1);
                bw.Write("Sword");
                // This is the Int32 slot the test name refers to. The test passes only if no
                // message is shown and the list holds just the letters of "Sword".
                bw.Write(12345);
                bw.Write("Sword");
                bw.Write(100);
                bw.Write(20);
                bw.Write(false);
                bw.Write(1);
                bw.Write("");
            });
            string[] asList;

            // Dialogues() with no lines gives a file that loads but adds no characters.
            Assert.Empty(CreateRegions(Dialogues(), sOld, out asList));
            // Each letter appears once, even though "Sword" is written twice in the file.
            Assert.Equal("Sword".Distinct().Select(Region).OrderBy(s => s), asList.Skip(5).Take(asList.Length - 6).OrderBy(s => s));
        }
    }
}
