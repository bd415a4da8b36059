/*
 * Holds one keyed text whose variants are stored per Condition in a dictionary. SetConditionPart
 * adds, replaces or clears a variant. ReturnConditionalPart picks one variant, and
 * ReturnDefaultPart falls back through a fixed priority order. Write and Read stream the key, the
 * stored unparsed text and every variant in the same field order, so the two must change together.
 * ConvertToUnparsed rebuilds a pipe-delimited text form from the dictionary, using the short tags
 * from EnumToString.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace WelriTra
{
    public class ConditionalPart
    {
        public string sKey = "";
        /// <summary>
        /// Kept alongside the dictionary but not rebuilt from it: ConvertToUnparsed returns a fresh
        /// string without assigning this field.
        /// </summary>
        public string sUnParsed = "";
        /// <summary>
        /// Values are saved as ints, so the implicit ones must keep their positions: IsMainChar is
        /// 5, TwoPlayers 6 and so on up to AllFemaleParty 11. Reordering or inserting members makes
        /// saved files read back as different conditions.
        /// </summary>
        public enum Condition { None = 0, LocalCharIsBoy = 1, LocalCharIsGirl = 2, MainCharIsBoy = 3, MainCharIsGirl = 4,
            IsMainChar, TwoPlayers, TwoOrMorePlayers, ThreeOrMorePlayers, Else, AllMaleParty, AllFemaleParty };
        /// <summary>
        /// SetConditionPart never stores None or empty text, but Read and Copy add entries without
        /// those checks.
        /// </summary>
        public Dictionary<Condition, string> densConditionalParts = new Dictionary<Condition, string>();
        public void Write(BinaryWriter bw)
        {
            bw.Write(sKey);
            bw.Write(sUnParsed);
            // The count goes before the pairs so Read knows how many condition/text pairs to
            // consume.
            bw.Write(densConditionalParts.Count);
            foreach (KeyValuePair<Condition, string> kvp in densConditionalParts)
            {
                // The enum is written as a 4-byte int to match ReadInt32 in Read.
                bw.Write((int)kvp.Key);
                bw.Write(kvp.Value);
            }
        }
        /// <summary>
        /// Mirrors Write field for field, so the stream must be positioned at a record written by
        /// Write.
        /// </summary>
        static public ConditionalPart Read(BinaryReader br)
        {
            ConditionalPart cp = new ConditionalPart();
            cp.sKey = br.ReadString();
            cp.sUnParsed = br.ReadString();
            int iCount = br.ReadInt32();
            for (int i = 0; i < iCount; ++i)
            {
                // The cast does not validate the number, so an unknown value becomes an unnamed
                // Condition rather than failing.
                Condition condition = (Condition)br.ReadInt32();
                // Dictionary.Add throws ArgumentException if the stream holds the same condition
                // twice.
                cp.densConditionalParts.Add(condition, br.ReadString());
            }
            return cp;
        }
        /// <summary>
        /// Builds a new dictionary, so later edits to either copy do not affect the other; the
        /// strings themselves are immutable.
        /// </summary>
        public ConditionalPart Copy()
        {
            ConditionalPart cp = new ConditionalPart();
            cp.sKey = sKey;
            cp.sUnParsed = sUnParsed;
            foreach (KeyValuePair<Condition, string> kvp in densConditionalParts)
            {
                cp.densConditionalParts.Add(kvp.Key, kvp.Value);
            }
            return cp;
        }
        public bool ConditionSet(Condition enConditionToCheck)
        {
            return densConditionalParts.ContainsKey(enConditionToCheck);
        }
        /// <summary>
        /// Returns conditions in this fixed order and skips any entry whose text is empty. The
        /// order differs from both ConvertToUnparsed and ReturnDefaultPart.
        /// </summary>
        public List<Condition> GetFilledConditions()
        {
            List<Condition> condsFilled = new List<Condition>();
            CheckAndAdd(condsFilled, Condition.TwoPlayers);
            CheckAndAdd(condsFilled, Condition.ThreeOrMorePlayers);
            CheckAndAdd(condsFilled, Condition.TwoOrMorePlayers);
            CheckAndAdd(condsFilled, Condition.IsMainChar);
            CheckAndAdd(condsFilled, Condition.MainCharIsBoy);
            CheckAndAdd(condsFilled, Condition.MainCharIsGirl);
            CheckAndAdd(condsFilled, Condition.LocalCharIsBoy);
            CheckAndAdd(condsFilled, Condition.LocalCharIsGirl);
            CheckAndAdd(condsFilled, Condition.AllFemaleParty);
            CheckAndAdd(condsFilled, Condition.AllMaleParty);
            CheckAndAdd(condsFilled, Condition.Else);
            return condsFilled;
        }
        public void SetConditionPart(Condition enCondition, string sText)
        {
            // None is the "nothing found" result of ReturnDefaultPart, so it cannot be stored as a
            // key.
            if (enCondition == Condition.None)
                throw new Exception("Nej! Försöker sätta ett condition som None!");
            // Null or empty text deletes the entry instead of storing it, so ConditionSet and
            // ContainsConditions stop reporting it. Removing a missing key does nothing.
            if (string.IsNullOrEmpty(sText))
                densConditionalParts.Remove(enCondition);
            else
                densConditionalParts[enCondition] = sText;
        }
        /// <summary>
        /// Tries conditions in priority order, from local character, through main character and
        /// party makeup, to player counts and finally Else, and reports which one won. With only
        /// TwoPlayers and Else set, it returns the TwoPlayers text and enSource TwoPlayers. With an
        /// empty dictionary, it returns "" and None.
        /// </summary>
        public string ReturnDefaultPart(out Condition enSource)
        {
            string sReturnString = "";
            if (densConditionalParts.ContainsKey(Condition.LocalCharIsBoy))
            {
                sReturnString = densConditionalParts[Condition.LocalCharIsBoy];
                enSource = Condition.LocalCharIsBoy;
            }
            else if (densConditionalParts.ContainsKey(Condition.LocalCharIsGirl))
            {
                sReturnString = densConditionalParts[Condition.LocalCharIsGirl];
                enSource = Condition.LocalCharIsGirl;
            }
            else if (densConditionalParts.ContainsKey(Condition.MainCharIsBoy))
            {
                sReturnString = densConditionalParts[Condition.MainCharIsBoy];
                enSource = Condition.MainCharIsBoy;
            }
            else if (densConditionalParts.ContainsKey(Condition.MainCharIsGirl))
            {
                sReturnString = densConditionalParts[Condition.MainCharIsGirl];
                enSource = Condition.MainCharIsGirl;
            }
            else if (densConditionalParts.ContainsKey(Condition.IsMainChar))
            {
                sReturnString = densConditionalParts[Condition.IsMainChar];
                enSource = Condition.IsMainChar;
            }
            else if (densConditionalParts.ContainsKey(Condition.AllMaleParty))
            {
                sReturnString = densConditionalParts[Condition.AllMaleParty];
                enSource = Condition.AllMaleParty;
            }
            else if (densConditionalParts.ContainsKey(Condition.AllFemaleParty))
            {
                sReturnString = densConditionalParts[Condition.AllFemaleParty];
                enSource = Condition.AllFemaleParty;
            }
            else if (densConditionalParts.ContainsKey(Condition.TwoPlayers))
            {
                sReturnString = densConditionalParts[Condition.TwoPlayers];
                enSource = Condition.TwoPlayers;
            }
            else if (densConditionalParts.ContainsKey(Condition.TwoOrMorePlayers))
            {
                sReturnString = densConditionalParts[Condition.TwoOrMorePlayers];
                enSource = Condition.TwoOrMorePlayers;
            }
            else if (densConditionalParts.ContainsKey(Condition.ThreeOrMorePlayers))
            {
                sReturnString = densConditionalParts[Condition.ThreeOrMorePlayers];
                enSource = Condition.ThreeOrMorePlayers;
            }
            else if (densConditionalParts.ContainsKey(Condition.Else))
            {
                sReturnString = densConditionalParts[Condition.Else];
                enSource = Condition.Else;
            }
            else
                enSource = Condition.None;
            return sReturnString;
        }
        /// <summary>
        /// An absent condition yields "", the same as stored empty text, so callers need
        /// ConditionSet to tell the two apart.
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
        /// Maps each condition to the tag used in the unparsed form. Else and any value not listed
        /// here fall through to "else".
        /// </summary>
        public string EnumToString(Condition enCondition)
        {
            if (enCondition == Condition.IsMainChar)
                return "is_mc";
            else if (enCondition == Condition.LocalCharIsBoy)
                return "lc_boy";
            else if (enCondition == Condition.LocalCharIsGirl)
                return "lc_girl";
            else if (enCondition == Condition.MainCharIsBoy)
                return "mc_boy";
            else if (enCondition == Condition.MainCharIsGirl)
                return "mc_girl";
            else if (enCondition == Condition.TwoPlayers)
                return "2manparty";
            else if (enCondition == Condition.TwoOrMorePlayers)
                return "party";
            else if (enCondition == Condition.ThreeOrMorePlayers)
                return "bigparty";
            else if (enCondition == Condition.AllFemaleParty)
                return "tacofest";
            else if (enCondition == Condition.AllMaleParty)
                return "sausagefest";
            return "else";
        }
        /// <summary>
        /// Skips entries with empty text, which can only arrive through Read or Copy.
        /// </summary>
        private void CheckAndAdd(List<Condition> list, Condition condition)
        {
            if (densConditionalParts.ContainsKey(condition) && densConditionalParts[condition] != "")
                list.Add(condition);
        }
        /// <summary>
        /// Unlike the other overload, this keeps entries with empty text and records the text with
        /// the condition.
        /// </summary>
        private void CheckAndAdd(List<KeyValuePair<Condition, string>> list, Condition condition)
        {
            if (densConditionalParts.ContainsKey(condition))
                list.Add(new KeyValuePair<Condition, string>(condition, densConditionalParts[condition]));
        }
        public bool ContainsConditions()
        {
            return densConditionalParts.Count > 0;
        }
        /// <summary>
        /// Joins the set variants as tag=text pairs in this fixed order. For example, IsMainChar
        /// "hi" and Else "yo" give "|is_mc=hi;else=yo|".
        /// </summary>
        public string ConvertToUnparsed()
        {
            // Starts with the opening pipe; each pair is then followed by ";", or by the closing
            // "|" after the last pair.
            string sUnparsed = "|";
            List<KeyValuePair<Condition, string>> lConditionsUsed = new List<KeyValuePair<Condition, string>>();
            CheckAndAdd(lConditionsUsed, Condition.IsMainChar);
            CheckAndAdd(lConditionsUsed, Condition.AllMaleParty);
            CheckAndAdd(lConditionsUsed, Condition.AllFemaleParty);
            CheckAndAdd(lConditionsUsed, Condition.TwoPlayers);
            CheckAndAdd(lConditionsUsed, Condition.ThreeOrMorePlayers);
            CheckAndAdd(lConditionsUsed, Condition.TwoOrMorePlayers);
            CheckAndAdd(lConditionsUsed, Condition.MainCharIsBoy);
            CheckAndAdd(lConditionsUsed, Condition.MainCharIsGirl);
            CheckAndAdd(lConditionsUsed, Condition.LocalCharIsBoy);
            CheckAndAdd(lConditionsUsed, Condition.LocalCharIsGirl);
            CheckAndAdd(lConditionsUsed, Condition.Else);

            for (int i = 0; i < lConditionsUsed.Count; ++i)
            {
                sUnparsed += EnumToString(lConditionsUsed[i].Key) + "=" + lConditionsUsed[i].Value;
                if (i < lConditionsUsed.Count - 1)
                    sUnparsed += ";";
                else
                    sUnparsed += "|";
            }
            // With no entries only the opening pipe remains, so an empty string is returned
            // instead of "|".
            if (sUnparsed == "|")
                sUnparsed = "";

            return sUnparsed;
        }
    }
}
