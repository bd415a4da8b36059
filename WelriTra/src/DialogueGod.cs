/*
 * Holds the root of the dialogue data and reads and writes it as one binary stream: a language, a
 * version string, and named DialogueCollections that each hold named Dialogues. Write starts with
 * the static iCurrentIteration. Read first stores the file's value in the static iLoadedIteration,
 * which Dialogue.Read consults later, so the value is shared by all readers and stays set after
 * loading. A file newer than iCurrentIteration is refused with a message box, and an empty default
 * object is returned.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using System.Windows.Forms;

namespace WelriTra
{
    public class DialogueGod
    {
		/// <summary>
		/// The value is -1 until a file is read, and afterwards it holds the last loaded file's
		/// iteration.
		/// </summary>
		public static int iLoadedIteration = -1;

        public static int iCurrentIteration = 1;

        /// <summary>
        /// Keys are written in enumeration order. Read assigns through the indexer, so a repeated
        /// key in a file keeps only its last collection.
        /// </summary>
        public Dictionary<string, DialogueCollection> dsxDialogueCollections = new Dictionary<string, DialogueCollection>();

        public string sLanguage = "english";
        public string sVersion = "unsaved";

        public void Write(BinaryWriter bw)
        {
			bw.Write(iCurrentIteration);
            bw.Write(sVersion);
            bw.Write(sLanguage);

            bw.Write(dsxDialogueCollections.Count);
            foreach (KeyValuePair<string, DialogueCollection> kvpair in dsxDialogueCollections)
            {
                bw.Write(kvpair.Key);
                kvpair.Value.Write(bw);
            }
        }

        public static DialogueGod Read(BinaryReader br)
        {
			iLoadedIteration = br.ReadInt32();
            DialogueGod xToReturn = new DialogueGod();

            // The method returns here without reading the rest of the stream, leaving the stream
            // partly read.
            if (iLoadedIteration > iCurrentIteration)
            {
				MessageBox.Show("The data file you are trying to load was created using a newer version of the translation software.\n\nPlease update the translation suite in order to load the newest localization files!", "Incompatible versions!");
				return xToReturn;
            }
            else
            {
                // Iteration 0 files have no version string, so sVersion keeps "unsaved".
                if (iLoadedIteration >= 1)
                {
                    xToReturn.sVersion = br.ReadString();
                }

                xToReturn.sLanguage = br.ReadString();

                int iCount = br.ReadInt32();
                for (int i = 0; i < iCount; i++)
                {
                    string sKey = br.ReadString();

                    xToReturn.dsxDialogueCollections[sKey] = DialogueCollection.Read(br);
                }

                return xToReturn;
            }
        }
    }

    /// <summary>
    /// Uses the same layout as the collection map above, one level down: a count, then a key and a
    /// Dialogue for each entry.
    /// </summary>
    public class DialogueCollection
    {
        public Dictionary<string, Dialogue> dsxDialogues = new Dictionary<string, Dialogue>();

        public void Write(BinaryWriter bw)
        {
            bw.Write(dsxDialogues.Count);
            foreach (KeyValuePair<string, Dialogue> kvpair in dsxDialogues)
            {
                bw.Write(kvpair.Key);
                kvpair.Value.Write(bw);
            }
        }

        public static DialogueCollection Read(BinaryReader br)
        {
            DialogueCollection xToReturn = new DialogueCollection();

            int iCount = br.ReadInt32();
            for (int i = 0; i < iCount; i++)
            {
                string sKey = br.ReadString();

                xToReturn.dsxDialogues[sKey] = Dialogue.Read(br);
            }

            return xToReturn;
        }

    }

}
