/*
 * Holds a dialogue as an ordered list of lines and serializes it to and from a binary stream. Each
 * line has a speaker, mood, notes, two raw text fields, three script lists and keyed conditional
 * parts. Write and Read mirror each other field by field, with each list preceded by its Int32
 * count, so a change to one order must be made in the other. Dialogue.Read checks the static
 * DialogueGod.iLoadedIteration, so it must run after DialogueGod.Read has set that value from the
 * file header. The Copy methods build new objects and new collections at every level, so editing a
 * copy's lists or dictionaries leaves the source unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace WelriTra 
{
    public class Dialogue
    {
        public List<DialogueLine> lxDialogueLines = new List<DialogueLine>();
        /// <summary>
        /// Write always stores this value first. Read replaces it only for files of iteration 1 or
        /// later, so older files keep the default "0.000a".
        /// </summary>
        public string sLatestEditIteration = "0.000a";

        public void Write(BinaryWriter bw)
        {
            // This string must stay ahead of the line count, because Read consumes it first
            // whenever the loaded iteration is 1 or more.
            bw.Write(sLatestEditIteration);

            bw.Write(lxDialogueLines.Count);
            for (int i = 0; i < lxDialogueLines.Count; i++)
            {
                lxDialogueLines[i].Write(bw);
            }
        }

        public static Dialogue Read(BinaryReader br)
        {
            Dialogue xToReturn = new Dialogue();

            // Files of iteration 0, or any read while the value is still -1, have no edit string
            // here. Reading one anyway would consume the bytes of the line count.
            if (DialogueGod.iLoadedIteration >= 1)
                xToReturn.sLatestEditIteration = br.ReadString();

            // A count of zero or less skips the loop and leaves the dialogue with no lines.
            int iLineCount = br.ReadInt32();
            for (int i = 0; i < iLineCount; i++)
            {
                xToReturn.lxDialogueLines.Add(DialogueLine.Read(br));
            }

            return xToReturn;
        }

        /// <summary>
        /// Each line is duplicated through DialogueLine.Copy, so the new dialogue shares no list or
        /// line objects with this one.
        /// </summary>
        public Dialogue Copy()
        {
            Dialogue xToReturn = new Dialogue();
            xToReturn.sLatestEditIteration = sLatestEditIteration;

            for (int i = 0; i < lxDialogueLines.Count; i++)
            {
                xToReturn.lxDialogueLines.Add(lxDialogueLines[i].Copy());
            }

            return xToReturn;
        }

        /// <summary>
        /// Compares the strings as text through string.Compare and returns a negative, zero or
        /// positive value; the parts are never parsed as numbers. For example, "0.100a" against
        /// "0.571a" is negative because '1' sorts before '5'.
        /// </summary>
        public static int CompareVersions(string sV1, string sV2)
        {
            return string.Compare(sV1, sV2);
        }

    }

    public class DialogueLine
    {
        /// <summary>
        /// Both raw text fields are written and read between mood and notes, base line first.
        /// </summary>
        public string sUnparsedBaseLine = "";
        public string sUnparsedFullLine = "";

        public string sSpeaker = "";
        public string sMood = "";

        public string sNotes = "";

        public List<string> lsPreScripts = new List<string>();
        public List<string> lsOnScripts = new List<string>();
        public List<string> lsPostScripts = new List<string>();

        /// <summary>
        /// Looked up by sKey through GetIndexOfConditionalPart. Nothing here prevents two parts
        /// from sharing a key.
        /// </summary>
        public List<ConditionalPart> lxConditionals = new List<ConditionalPart>();

        public string GetConditionalKey(ConditionalPart xPart)
        {
            return xPart.sKey;
        }

        /// <summary>
        /// Scans in list order and returns the index of the first part whose key is equal by ==. It
        /// returns -1 when nothing matches, which includes an empty list.
        /// </summary>
        public int GetIndexOfConditionalPart(string sKey)
        {
            for (int i = 0; i < lxConditionals.Count; i++)
            {
                if (lxConditionals[i].sKey == sKey)
                    return i;
            }


            return -1;
        }

        /// <summary>
        /// The field order here is the file layout: speaker, mood, base line, full line and notes,
        /// then three counted string lists, then the counted conditional parts. DialogueLine.Read
        /// must follow exactly the same order.
        /// </summary>
        public void Write(BinaryWriter bw)
        {
            bw.Write(sSpeaker);
            bw.Write(sMood);
            bw.Write(sUnparsedBaseLine);
            bw.Write(sUnparsedFullLine);
            bw.Write(sNotes);

            // Each list is written as its Int32 count followed by its items, so Read knows how
            // many strings to take before the next section.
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
        /// Unlike Dialogue.Read, this method has no iteration check, so every file iteration uses
        /// the same line layout.
        /// </summary>
        public static DialogueLine Read(BinaryReader br)
        {
            DialogueLine xToReturn = new DialogueLine();

            xToReturn.sSpeaker = br.ReadString();
            xToReturn.sMood = br.ReadString();
            xToReturn.sUnparsedBaseLine = br.ReadString();
            xToReturn.sUnparsedFullLine = br.ReadString();
            xToReturn.sNotes = br.ReadString();

            // iCount is reused for each of the four counted sections, in the same order Write
            // used.
            int iCount = br.ReadInt32();
            for (int i = 0; i < iCount; i++)
            {
                xToReturn.lsPreScripts.Add(br.ReadString());
            }
            
            iCount = br.ReadInt32();
            for (int i = 0; i < iCount; i++)
            {
                xToReturn.lsOnScripts.Add(br.ReadString());
            }

            iCount = br.ReadInt32();
            for (int i = 0; i < iCount; i++)
            {
                xToReturn.lsPostScripts.Add(br.ReadString());
            }

            iCount = br.ReadInt32();
            for (int i = 0; i < iCount; i++)
            {
                xToReturn.lxConditionals.Add(ConditionalPart.Read(br));
            }

            return xToReturn;
        }

        /// <summary>
        /// Strings are assigned directly because they are immutable. The lists are new, and each
        /// conditional part is copied through ConditionalPart.Copy.
        /// </summary>
        public DialogueLine Copy()
        {
            DialogueLine xToReturn = new DialogueLine();

            xToReturn.sSpeaker = sSpeaker;
            xToReturn.sMood = sMood;
            xToReturn.sUnparsedBaseLine = sUnparsedBaseLine;
            xToReturn.sUnparsedFullLine = sUnparsedFullLine;
            xToReturn.sNotes = sNotes;
            
            for (int i = 0; i < lsPreScripts.Count; i++)
            {
                xToReturn.lsPreScripts.Add(lsPreScripts[i]);
            }

            for (int i = 0; i < lsOnScripts.Count; i++)
            {
                xToReturn.lsOnScripts.Add(lsOnScripts[i]);
            }

            for (int i = 0; i < lsPostScripts.Count; i++)
            {
                xToReturn.lsPostScripts.Add(lsPostScripts[i]);
            }

            for (int i = 0; i < lxConditionals.Count; i++)
            {
                xToReturn.lxConditionals.Add(lxConditionals[i].Copy());
            }

            return xToReturn;
        }
    }

    public class ConditionalPart
    {
        /// <summary>
        /// Members are stored in files as their Int32 values, so renumbering an existing member
        /// changes what saved files load as.
        /// </summary>
        public enum Condition
        {
            None = 0,
            LocalCharIsBoy = 1,
            LocalCharIsGirl = 2,
            MainCharIsBoy = 3,
            MainCharIsGirl = 4,
            IsMainChar = 5,
            TwoPlayers = 6,
            TwoOrMorePlayers = 7,
            ThreeOrMorePlayers = 8,
            Else = 9,
            AllMaleParty = 10,
            AllFemaleParty = 11,
        }

        /// <summary>
        /// This is the identifier that GetIndexOfConditionalPart matches against.
        /// </summary>
        public string sKey = "";
        public string sUnParsed = "";

        /// <summary>
        /// SetConditionPart never stores empty text, because empty text removes the entry. Read and
        /// Copy add entries directly, so entries added through them can hold empty text.
        /// </summary>
        public Dictionary<Condition, string> densConditionalParts = new Dictionary<Condition, string>();
        
        /// <summary>
        /// Entries are written in the dictionary's enumeration order. Read restores them with
        /// Dictionary.Add, which throws if a condition value appears twice.
        /// </summary>
        public void Write(BinaryWriter bw)
        {
            bw.Write(sKey);
            bw.Write(sUnParsed);

            bw.Write(densConditionalParts.Count);
            foreach (KeyValuePair<Condition, String> kvpair in densConditionalParts)
            {
                bw.Write((int)kvpair.Key);
                bw.Write(kvpair.Value);
            }

        }

        public static ConditionalPart Read(BinaryReader br)
        {
            ConditionalPart xToReturn = new ConditionalPart();

            xToReturn.sKey = br.ReadString();
            xToReturn.sUnParsed = br.ReadString();

            int iCount = br.ReadInt32();
            for (int i = 0; i < iCount; i++)
            {
                // The cast accepts any integer, including values that match no Condition member.
                ConditionalPart.Condition enKey = (ConditionalPart.Condition)br.ReadInt32();
                xToReturn.densConditionalParts.Add(enKey, br.ReadString());
            }

            return xToReturn;
        }

        /// <summary>
        /// Copies the key, the raw text and every entry into a new dictionary, so edits to the
        /// copy's entries do not reach this part.
        /// </summary>
        public ConditionalPart Copy()
        {
            ConditionalPart xToReturn = new ConditionalPart();
            xToReturn.sKey = sKey;
            xToReturn.sUnParsed = sUnParsed;
            foreach (KeyValuePair<Condition, String> kvpair in densConditionalParts)
            {
                xToReturn.densConditionalParts.Add(kvpair.Key, kvpair.Value);
            }

            return xToReturn;
        }

        /// <summary>
        /// Returns true whenever the key exists, even if its text is empty.
        /// </summary>
        public bool ConditionSet(Condition enConditionToCheck)
        {
            return densConditionalParts.ContainsKey(enConditionToCheck);
        }

        /// <summary>
        /// Conditions are added in the order of the calls below, and entries with empty text are
        /// skipped. For example, with Else and TwoPlayers set to non-empty text, the result is
        /// [TwoPlayers, Else].
        /// </summary>
        public List<Condition> GetFilledConditions()
        {
            List<Condition> lenReturn = new List<Condition>();
            CheckAndAdd(lenReturn,Condition.TwoPlayers);
            CheckAndAdd(lenReturn,Condition.ThreeOrMorePlayers);
            CheckAndAdd(lenReturn,Condition.TwoOrMorePlayers);
            CheckAndAdd(lenReturn,Condition.IsMainChar);
            CheckAndAdd(lenReturn,Condition.MainCharIsBoy);
            CheckAndAdd(lenReturn,Condition.MainCharIsGirl);
            CheckAndAdd(lenReturn,Condition.LocalCharIsBoy);
            CheckAndAdd(lenReturn,Condition.LocalCharIsGirl);
            CheckAndAdd(lenReturn,Condition.AllFemaleParty);
            CheckAndAdd(lenReturn,Condition.AllMaleParty);
            CheckAndAdd(lenReturn,Condition.Else);
            return lenReturn;
        }

        /// <summary>
        /// None is rejected with an exception. Null or empty text removes the condition; any other
        /// text adds it or replaces the old text.
        /// </summary>
        public void SetConditionPart(Condition enCondition, string sText)
        {
            if (enCondition == Condition.None)
                throw new Exception("Nej! Försöker sätta ett condition som None!");

            if (string.IsNullOrEmpty(sText))
                densConditionalParts.Remove(enCondition);
            else
                densConditionalParts[enCondition] = sText;
        }

        // Return the text with the highest priority.
        public string ReturnDefaultPart(out Condition enSource)
        {
            // Takes the first present condition in a fixed priority: local character, main
            // character, IsMainChar, party gender, player counts, then Else. Empty text still
            // counts as present here. With no entries, the method returns "" and sets enSource to
            // None. Example: with TwoPlayers and Else set, it returns the TwoPlayers text with
            // enSource TwoPlayers.
            string sToReturn = "";

            if (densConditionalParts.ContainsKey(Condition.LocalCharIsBoy))
            {
                sToReturn = densConditionalParts[Condition.LocalCharIsBoy];
                enSource = Condition.LocalCharIsBoy;
            }
            else if (densConditionalParts.ContainsKey(Condition.LocalCharIsGirl))
            {
                sToReturn = densConditionalParts[Condition.LocalCharIsGirl];
                enSource = Condition.LocalCharIsGirl;
            }
            else if (densConditionalParts.ContainsKey(Condition.MainCharIsBoy))
            {
                sToReturn = densConditionalParts[Condition.MainCharIsBoy];
                enSource = Condition.MainCharIsBoy;
            }
            else if (densConditionalParts.ContainsKey(Condition.MainCharIsGirl))
            {
                sToReturn = densConditionalParts[Condition.MainCharIsGirl];
                enSource = Condition.MainCharIsGirl;
            }
            else if (densConditionalParts.ContainsKey(Condition.IsMainChar))
            {
                sToReturn = densConditionalParts[Condition.IsMainChar];
                enSource = Condition.IsMainChar;
            }
            else if (densConditionalParts.ContainsKey(Condition.AllMaleParty))
            {
                sToReturn = densConditionalParts[Condition.AllMaleParty];
                enSource = Condition.AllMaleParty;
            }
            else if (densConditionalParts.ContainsKey(Condition.AllFemaleParty))
            {
                sToReturn = densConditionalParts[Condition.AllFemaleParty];
                enSource = Condition.AllFemaleParty;
            }
            else if (densConditionalParts.ContainsKey(Condition.TwoPlayers))
            {
                sToReturn = densConditionalParts[Condition.TwoPlayers];
                enSource = Condition.TwoPlayers;
            }
            else if (densConditionalParts.ContainsKey(Condition.TwoOrMorePlayers))
            {
                sToReturn = densConditionalParts[Condition.TwoOrMorePlayers];
                enSource = Condition.TwoOrMorePlayers;

            }
            else if (densConditionalParts.ContainsKey(Condition.ThreeOrMorePlayers))
            {
                sToReturn = densConditionalParts[Condition.ThreeOrMorePlayers];
                enSource = Condition.ThreeOrMorePlayers;
            }
            else if (densConditionalParts.ContainsKey(Condition.Else))
            {
                sToReturn = densConditionalParts[Condition.Else];
                enSource = Condition.Else;
            }
            else
                enSource = Condition.None;

            return sToReturn;
        }

        /// <summary>
        /// Returns "" when the condition is absent, so callers cannot tell an absent condition from
        /// a stored empty text.
        /// </summary>
        public string ReturnConditionalPart(Condition enCondition)
        {
            if (ConditionSet(enCondition))
            {
                return densConditionalParts[enCondition];
            }
            else
                return "";
        }

        /// <summary>
        /// Supplies the tokens used by ConvertToUnparsed. Any value not listed, including None and
        /// Else, maps to "else".
        /// </summary>
        public string EnumToString(Condition enCondition)
        {
            if (enCondition == Condition.IsMainChar) return "is_mc";
            else if (enCondition == Condition.LocalCharIsBoy) return "lc_boy";
            else if (enCondition == Condition.LocalCharIsGirl) return "lc_girl";
            else if (enCondition == Condition.MainCharIsBoy) return "mc_boy";
            else if (enCondition == Condition.MainCharIsGirl) return "mc_girl";
            else if (enCondition == Condition.TwoPlayers) return "2manparty";
            else if (enCondition == Condition.TwoOrMorePlayers) return "party";
            else if (enCondition == Condition.ThreeOrMorePlayers) return "bigparty";
            else if (enCondition == Condition.AllFemaleParty) return "tacofest";
            else if (enCondition == Condition.AllMaleParty) return "sausagefest";
            else return "else";
        }

        /// <summary>
        /// This overload skips entries whose text is empty; GetFilledConditions relies on it.
        /// </summary>
        private void CheckAndAdd(List<Condition> list, Condition condition)
        {
            if (densConditionalParts.ContainsKey(condition) && densConditionalParts[condition] != "")
                list.Add(condition);
        }

        /// <summary>
        /// This overload keeps entries with empty text, so ConvertToUnparsed writes them as
        /// "token=".
        /// </summary>
        private void CheckAndAdd(List<KeyValuePair<Condition, string>> list, Condition condition)
        {
            if (densConditionalParts.ContainsKey(condition))
                list.Add(new KeyValuePair<Condition,string>(condition, densConditionalParts[condition]));
        }

        public bool ContainsConditions()
        {
            return densConditionalParts.Count > 0;
        }

        /// <summary>
        /// Builds "|token=text;token=text|" in the fixed order below, which differs from the orders
        /// used by GetFilledConditions and ReturnDefaultPart. Example: IsMainChar "Hi" and Else
        /// "Yo" give "|is_mc=Hi;else=Yo|".
        /// </summary>
        public string ConvertToUnparsed()
        {
            string sToReturn = "|";

            List<KeyValuePair<Condition, string>> lsParts = new List<KeyValuePair<Condition, string>>();
            CheckAndAdd(lsParts, Condition.IsMainChar);
            CheckAndAdd(lsParts, Condition.AllMaleParty);
            CheckAndAdd(lsParts, Condition.AllFemaleParty);
            CheckAndAdd(lsParts, Condition.TwoPlayers);
            CheckAndAdd(lsParts, Condition.ThreeOrMorePlayers);
            CheckAndAdd(lsParts, Condition.TwoOrMorePlayers);
            CheckAndAdd(lsParts, Condition.MainCharIsBoy);
            CheckAndAdd(lsParts, Condition.MainCharIsGirl);
            CheckAndAdd(lsParts, Condition.LocalCharIsBoy);
            CheckAndAdd(lsParts, Condition.LocalCharIsGirl);
            CheckAndAdd(lsParts, Condition.Else);

            for (int i = 0; i < lsParts.Count; i++)
            {
                sToReturn += EnumToString(lsParts[i].Key) + "=" + lsParts[i].Value;

                // Parts are separated by ';', and only the last part is followed by the closing
                // '|'.
                if (i < lsParts.Count - 1)
                    sToReturn += ";";
                else
                    sToReturn += "|";
            }

            // Only the opening pipe is left when no condition was present, and that case becomes
            // an empty string.
            if (sToReturn == "|")
                sToReturn = "";

            return sToReturn;
        }
    }
}
