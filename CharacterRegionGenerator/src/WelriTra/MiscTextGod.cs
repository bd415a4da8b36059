/*
 * Stores miscellaneous texts for one language as named collections of named entries, and saves or
 * loads the whole tree through one binary stream. MiscTextGod.Read must run first. It stores the
 * format iteration in the static iLoadedIteration, which MiscText.Read then checks to decide which
 * leading fields an entry has. Write always emits the current iteration's layout, so older files
 * are saved back in the newer format.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace WelriTra
{
    public class MiscTextGod
    {
        public MiscTextGod()
        {
        }
        public const string CurrentVersion = "0.571a";
        /// <summary>
        /// Written first by Write. The Read methods compare the stored number against thresholds 2,
        /// 3 and 5.
        /// </summary>
        public const int iCurrentIteration = 5;
        /// <summary>
        /// Static, so it is shared by every load and stays set after Read returns.
        /// </summary>
        static public int iLoadedIteration = -1; // don't write to this unless reading from a file loaded from disk!
        public Dictionary<string, MiscTextCollection> dsxTextCollections = new Dictionary<string, MiscTextCollection>();
        public string sLanguage = "english";
        /// <summary>
        /// Read only from iteration 2 on; older files keep the CurrentVersion default.
        /// </summary>
        public string sVersion = CurrentVersion;
        public void Write(BinaryWriter bw)
        {
            bw.Write(iCurrentIteration);
            // Writes the constant rather than sVersion, so a loaded version string is replaced on
            // save.
            bw.Write(CurrentVersion);
            bw.Write(sLanguage);
            bw.Write(dsxTextCollections.Count);
            foreach (KeyValuePair<string, MiscTextCollection> kvp in dsxTextCollections)
            {
                bw.Write(kvp.Key);
                kvp.Value.Write(bw);
            }
        }
        static public MiscTextGod Read(BinaryReader br)
        {
            // Must be assigned before the collections are read so that the nested MiscText.Read
            // calls see this file's iteration.
            iLoadedIteration = br.ReadInt32();
            MiscTextGod mtg = new MiscTextGod();
            if (iLoadedIteration >= 2)
            {
                mtg.sVersion = br.ReadString();
            }
            mtg.sLanguage = br.ReadString();
            int iCount = br.ReadInt32();
            for (int iText = 0; iText < iCount; ++iText)
            {
                string sCollectionName = br.ReadString();
                // The indexer overwrites, so a repeated collection name keeps the last one read.
                mtg.dsxTextCollections[sCollectionName] = MiscTextCollection.Read(br);
            }
            return mtg;
        }
    }
    public class MiscTextCollection
    {
        /// <summary>
        /// Sorted, so Write emits entries in key order under the default string comparer.
        /// </summary>
        public SortedDictionary<string, MiscText> dsxTexts = new SortedDictionary<string, MiscText>();
        public void Write(BinaryWriter bw)
        {
            bw.Write(dsxTexts.Count);
            foreach (KeyValuePair<string, MiscText> kvp in dsxTexts)
            {
                bw.Write(kvp.Key);
                kvp.Value.Write(bw);
            }
        }
        static public MiscTextCollection Read(BinaryReader br)
        {
            MiscTextCollection mtc = new MiscTextCollection();
            int iCount = br.ReadInt32();
            for (int iText = 0; iText < iCount; ++iText)
            {
                string sMiscName = br.ReadString();
                // As with collections, a repeated entry name overwrites the earlier one instead of
                // throwing.
                mtc.dsxTexts[sMiscName] = MiscText.Read(br);
            }
            return mtc;
        }
    }
    public class MiscText
    {
        public int iMaxWidth = 10;
        public int iMaxHeight = 10;
        public bool bColorAvailable;
        public FontManager.FontType enFontType;
        public string sNotes = "";
        /// <summary>
        /// Defaults to the current version, which is also what entries from files before iteration
        /// 5 keep after loading.
        /// </summary>
        public string sLatestEditIteration = MiscTextGod.CurrentVersion;
        public string sUnparsedFullLine = "";

        public void Write(BinaryWriter bw)
        {
            bw.Write(sLatestEditIteration);
            bw.Write(sUnparsedFullLine);
            bw.Write(iMaxWidth);
            bw.Write(iMaxHeight);
            bw.Write(bColorAvailable);
            bw.Write((int)enFontType);
            bw.Write(sNotes);
        }
        static public MiscText Read(BinaryReader br)
        {
            MiscText mt = new MiscText();
            // Iterations 3 and 4 hold an int here that is read and discarded. Iteration 5 and
            // later hold the edit version string. Earlier files have neither field, so for example
            // an iteration-4 entry skips 4 bytes before the full line.
            if (MiscTextGod.iLoadedIteration >= 3 && MiscTextGod.iLoadedIteration < 5)
                br.ReadInt32();
            else if (MiscTextGod.iLoadedIteration >= 5)
            {
                mt.sLatestEditIteration = br.ReadString();
            }
            mt.sUnparsedFullLine = br.ReadString();
            mt.iMaxWidth = br.ReadInt32();
            mt.iMaxHeight = br.ReadInt32();
            mt.bColorAvailable = br.ReadBoolean();
            mt.enFontType = (FontManager.FontType)br.ReadInt32();
            mt.sNotes = br.ReadString();
            return mt;
        }
        /// <summary>
        /// Copies every field one by one; all are value types or immutable strings.
        /// </summary>
        public MiscText Copy()
        {
            MiscText mt = new MiscText();
            mt.sLatestEditIteration = sLatestEditIteration;
            mt.sUnparsedFullLine = sUnparsedFullLine;
            mt.iMaxWidth = iMaxWidth;
            mt.iMaxHeight = iMaxHeight;
            mt.bColorAvailable = bColorAvailable;
            mt.enFontType = enFontType;
            mt.sNotes = sNotes;
            return mt;
        }
    }
}
