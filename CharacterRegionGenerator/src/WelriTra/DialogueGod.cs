/*
 * Saves and loads a three-level tree of dialogue data (named collections, each holding named
 * dialogues, each holding a list of lines) as one binary stream. Each level's Write emits a count
 * and then its children, and the matching static Read consumes exactly the same fields in the same
 * order, so the two sides must change together. DialogueGod.Read must start a load because it sets
 * the shared static iLoadedIteration, which Dialogue.Read checks to decide whether an older file
 * has an extra string. Copy on Dialogue and DialogueLine build new lists so edits to a copy do not
 * touch the source lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;

namespace WelriTra
{
    /// <summary>
    /// the dialogue manager, let's call him the dialoguegod
    /// </summary>
    public class DialogueGod
    {
        /// <summary>
        /// Format number stamped at the head of every save; Read rejects any file whose stamped
        /// number is larger than this.
        /// </summary>
        public static int iCurrentIteration = 1;
        /// <summary>
        /// Shared by all readers: set by DialogueGod.Read and checked later by Dialogue.Read, so it
        /// holds the format of the file being loaded; it stays -1 until the first load.
        /// </summary>
        public static int iLoadedIteration = -1;

        /// <summary>
        /// Keyed by collection name; on save the entries go out in the dictionary's enumeration
        /// order, and on load they are added back in stream order.
        /// </summary>
        public Dictionary<string, DialogueCollection> dsxDialogueCollections = new Dictionary<string, DialogueCollection>();
        public string sLanguage = "english";
        public string sVersion = "unsaved";

        /// <summary>
        /// saves the edit file
        /// </summary>
        /// <param name="bw"></param>
        public void Write(BinaryWriter bw)
        {
            // Always writes iCurrentIteration (1), so every new save has the version field and the
            // per-dialogue edit iteration, which Read expects when the stamp is 1 or more.
            bw.Write(iCurrentIteration);
            bw.Write(sVersion);
            bw.Write(sLanguage);
            bw.Write(this.dsxDialogueCollections.Count );
            foreach (KeyValuePair<string, DialogueCollection> kvpCollection in this.dsxDialogueCollections)
            {
                bw.Write(kvpCollection.Key);
                kvpCollection.Value.Write(bw);
            }
        }

        /// <summary>
        /// loads the edit data
        /// </summary>
        /// <param name="br"></param>
        /// <returns></returns>
        public static DialogueGod Read(BinaryReader br)
        {
            DialogueGod sxData = new DialogueGod();
            // Sets the static before any nested Read runs, so every Dialogue.Read in this load
            // sees this file's format.
            iLoadedIteration = br.ReadInt32();

            if (iLoadedIteration > iCurrentIteration)
            {
                MessageBox.Show("The data file you are trying to load was created using a newer version of the translation software.\n\nPlease update the translation suite in order to load the newest localization files!", "Incompatible versions!");
                // The returned object keeps its defaults and has no collections, and the reader is
                // left just past the stamp integer, so the rest of the stream is unread.
                return sxData;
            }

            // A stamp of 0 marks the older layout with no version string; for example, a 0-stamped
            // file leaves sVersion as "unsaved" and reads the language next.
            if (iLoadedIteration >= 1)
            {
                sxData.sVersion = br.ReadString();
            }

            sxData.sLanguage = br.ReadString();
            int iCollectionCount = br.ReadInt32();
            for (int i = 0; i < iCollectionCount; i++)
            {
                string sKey = br.ReadString();
                // Uses the indexer, so if the stream holds the same key twice the later collection
                // replaces the earlier one and no exception is raised.
                sxData.dsxDialogueCollections[sKey] = DialogueCollection.Read(br);
            }

            return sxData;
        }
    }

    /// <summary>
    /// collection of dialogues
    /// </summary>
    public class DialogueCollection
    {
        public Dictionary<string, Dialogue> dsxDialogues = new Dictionary<string, Dialogue>();

        /// <summary>
        /// saves the edit set
        /// </summary>
        /// <param name="bw"></param>
        public void Write(BinaryWriter bw)
        {
            // Count goes first so Read knows how many key and dialogue pairs follow; an empty
            // collection writes just 0.
            bw.Write(this.dsxDialogues.Count);
            foreach (KeyValuePair<string, Dialogue> kvpDialogue in this.dsxDialogues)
            {
                bw.Write(kvpDialogue.Key);
                kvpDialogue.Value.Write(bw);
            }
        }

        /// <summary>
        /// loads the edit set
        /// </summary>
        /// <param name="br"></param>
        /// <returns></returns>
        public static DialogueCollection Read(BinaryReader br)
        {
            DialogueCollection sxData = new DialogueCollection();
            int iCount = br.ReadInt32();
            for (int i = 0; i < iCount; i++)
            {
                string sEditID = br.ReadString();
                // As in DialogueGod.Read, a repeated edit ID keeps only the last dialogue read for
                // it.
                sxData.dsxDialogues[sEditID] = Dialogue.Read(br);
            }

            return sxData;
        }
    }

    /// <summary>
    /// represents an actual dialogue scene
    /// </summary>
    public class Dialogue
    {
        public List<DialogueLine> lxDialogueLines = new List<DialogueLine>();
        public string sLatestEditIteration = "0.000a";

        /// <summary>
        /// Saves the dialogue
        /// </summary>
        /// <param name="bw"></param>
        public void Write(BinaryWriter bw)
        {
            bw.Write(this.sLatestEditIteration);
            bw.Write(this.lxDialogueLines.Count);
            for (int i = 0; i < this.lxDialogueLines.Count; i++)
            {
                this.lxDialogueLines[i].Write(bw);
            }
        }

        /// <summary>
        /// loads a dialogue
        /// </summary>
        /// <param name="br"></param>
        /// <returns></returns>
        public static Dialogue Read(BinaryReader br)
        {
            Dialogue sxData = new Dialogue();
            // Relies on DialogueGod.Read having set iLoadedIteration; if this is called without
            // it, the value is still -1 and the edit iteration string is not read, leaving the
            // default "0.000a".
            if (DialogueGod.iLoadedIteration >= 1) sxData.sLatestEditIteration = br.ReadString();
            int iCount = br.ReadInt32();
            for (int i = 0; i < iCount; i++)
            {
                sxData.lxDialogueLines.Add(DialogueLine.Read(br));
            }
            return sxData;
        }

        /// <summary>
        /// copies all the data of a dialogue
        /// </summary>
        /// <returns></returns>
        public Dialogue Copy()
        {
            Dialogue sxDialogue = new Dialogue();
            sxDialogue.sLatestEditIteration = this.sLatestEditIteration;

            // Each line is copied with DialogueLine.Copy, so the new dialogue gets its own line
            // objects, not shared references.
            for (int i = 0; i < this.lxDialogueLines.Count; i++)
            {
                sxDialogue.lxDialogueLines.Add(this.lxDialogueLines[i].Copy());
            }

            return sxDialogue;
        }

        /// <summary>
        /// Returns the culture-sensitive String.Compare result (negative, zero or positive) on the
        /// raw text, not on numbers; for example, "0.000a" against "0.001a" is negative because '0'
        /// sorts before '1' at the first differing character.
        /// </summary>
        public static int CompareVersions(string sV1, string sV2)
        {
            return String.Compare(sV1, sV2);
        }
    }

    /// <summary>
    /// a single dialogue line
    /// </summary>
    public class DialogueLine
    {
        public string sUnparsedBaseLine = "";
        public string sUnparsedFullLine = "";

        public string sSpeaker = "";
        public string sMood = "";
        public string sNotes = "";

        public List<string> lsPreScripts = new List<string>();
        public List<string> lsOnScripts = new List<string>();
        public List<string> lsPostScripts = new List<string>();

        public List<ConditionalPart> lxConditionals = new List<ConditionalPart>();

        public string GetConditionalKey(ConditionalPart xPart)
        {
            return xPart.sKey;
        }

        /// <summary>
        /// Linear search returning the index of the first part whose sKey equals the given key, or
        /// -1 when none match or the list is empty.
        /// </summary>
        public int GetIndexOfConditionalPart(string sKey)
        {
            for (int i = 0; i < this.lxConditionals.Count; i++)
            {
                if (this.lxConditionals[i].sKey == sKey) return i;
            }
            return -1;
        }

        /// <summary>
        /// Field order here is the record layout: speaker, mood, base line, full line, notes, then
        /// three count-prefixed script lists and the conditionals. Read must follow the same order,
        /// and a null string field would make BinaryWriter.Write throw.
        /// </summary>
        public void Write(BinaryWriter bw)
        {
            bw.Write(sSpeaker);
            bw.Write(sMood);
            bw.Write(sUnparsedBaseLine);
            bw.Write(sUnparsedFullLine);
            bw.Write(sNotes);
            bw.Write(lsPreScripts.Count);
            for (int i = 0; i < lsPreScripts.Count; i++)
            {
                bw.Write(lsPreScripts[i]);
            }
            bw.Write(lsOnScripts.Count);
            for (int i = 0; i < lsOnScripts.Count; i++)
            {
                bw.Write(lsOnScripts[i]);
            }
            bw.Write(lsPostScripts.Count);
            for (int i = 0; i < lsPostScripts.Count; i++)
            {
                bw.Write(lsPostScripts[i]);
            }
            bw.Write(lxConditionals.Count);
            for (int i = 0; i < lxConditionals.Count; i++)
            {
                lxConditionals[i].Write(bw);
            }
        }

        /// <summary>
        /// Mirrors Write field by field; each count tells how many entries follow, so a count of 0
        /// adds nothing and leaves the list empty.
        /// </summary>
        public static DialogueLine Read(BinaryReader br)
        {
            DialogueLine sxData = new DialogueLine();
            sxData.sSpeaker = br.ReadString();
            sxData.sMood = br.ReadString();
            sxData.sUnparsedBaseLine = br.ReadString();
            sxData.sUnparsedFullLine = br.ReadString();
            sxData.sNotes = br.ReadString();
            int iPreScriptCount = br.ReadInt32();
            for (int i = 0; i < iPreScriptCount; i++)
            {
                sxData.lsPreScripts.Add(br.ReadString());
            }
            int iOnScriptCount = br.ReadInt32();
            for (int i = 0; i < iOnScriptCount; i++)
            {
                sxData.lsOnScripts.Add(br.ReadString());
            }
            int iPostScriptCount = br.ReadInt32();
            for (int i = 0; i < iPostScriptCount; i++)
            {
                sxData.lsPostScripts.Add(br.ReadString());
            }
            int iConditionalCount = br.ReadInt32();
            for (int i = 0; i < iConditionalCount; i++)
            {
                sxData.lxConditionals.Add(ConditionalPart.Read(br));
            }
            return sxData;
        }

        /// <summary>
        /// Strings are immutable, so copying the references is enough. The script lists are rebuilt
        /// so adding or removing scripts on the copy leaves the source alone.
        /// </summary>
        public DialogueLine Copy()
        {
            DialogueLine sxNLine = new DialogueLine();
            sxNLine.sSpeaker = this.sSpeaker;
            sxNLine.sMood = this.sMood;
            sxNLine.sUnparsedBaseLine = this.sUnparsedBaseLine;
            sxNLine.sUnparsedFullLine = this.sUnparsedFullLine;
            sxNLine.sNotes = this.sNotes;
            for (int i = 0; i < this.lsPreScripts.Count; i++)
            {
                sxNLine.lsPreScripts.Add(this.lsPreScripts[i]);
            }
            for (int i = 0; i < this.lsOnScripts.Count; i++)
            {
                sxNLine.lsOnScripts.Add(this.lsOnScripts[i]);
            }
            for (int i = 0; i < this.lsPostScripts.Count; i++)
            {
                sxNLine.lsPostScripts.Add(this.lsPostScripts[i]);
            }
            // Each conditional goes through ConditionalPart.Copy, not a shared reference, so the
            // copy's list holds the objects that method returns.
            for (int i = 0; i < this.lxConditionals.Count; i++)
            {
                sxNLine.lxConditionals.Add(this.lxConditionals[i].Copy());
            }
            return sxNLine;
        }
    }
}
