/*
 * Stores short texts in named collections and serializes them in binary; each text has a raw line,
 * two integer limits, a colour flag, a font type and notes. MiscTextGod.Read records the file's
 * iteration in the static iLoadedIteration, and MiscText.Read then uses it to decide what comes
 * before each text's fields. Writing always uses iteration 5 and CurrentVersion, so a loaded file
 * is saved in the current layout with its version string replaced. Texts sit in a
 * SortedDictionary, so they are written in key order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;

namespace WelriTra
{
	public class MiscTextGod
	{
		public const string CurrentVersion = "0.571a";
		public const int iCurrentIteration = 5;

		public Dictionary<string, MiscTextCollection> dsxTextCollections = new Dictionary<string, MiscTextCollection>();

		public string sLanguage = "english";
		public string sVersion = CurrentVersion;

        /// <summary>
        /// This value is set by Read before any MiscText is read and stays at the last loaded
        /// file's value.
        /// </summary>
        public static int iLoadedIteration = -1;

		public void Write(BinaryWriter bw)
		{
			bw.Write(iCurrentIteration);
			// CurrentVersion is written instead of sVersion, so a loaded file's version string is
			// not kept on save.
			bw.Write(CurrentVersion);
			bw.Write(sLanguage);

			bw.Write(dsxTextCollections.Count);
			foreach (KeyValuePair<string, MiscTextCollection> kvpair in dsxTextCollections)
			{
				bw.Write(kvpair.Key);
				kvpair.Value.Write(bw);
			}
		}

		public static MiscTextGod Read(BinaryReader br)
		{
			iLoadedIteration = br.ReadInt32();

			MiscTextGod xToReturn = new MiscTextGod();

			// Files below iteration 2 have no version string, so sVersion keeps CurrentVersion.
			if (iLoadedIteration >= 2)
			{
				xToReturn.sVersion = br.ReadString();
			}

			xToReturn.sLanguage = br.ReadString();

			int iCount = br.ReadInt32();
			for (int i = 0; i < iCount; i++)
			{
				string sKey = br.ReadString();

				// Assigning through the indexer means a repeated key keeps the last text read.
				xToReturn.dsxTextCollections[sKey] = MiscTextCollection.Read(br);
			}

			return xToReturn;
		}
	}

	public class MiscTextCollection
	{
		public SortedDictionary<string, MiscText> dsxTexts = new SortedDictionary<string, MiscText>();

		public void Write(BinaryWriter bw)
		{
			bw.Write(dsxTexts.Count);
			foreach (KeyValuePair<string, MiscText> kvpair in dsxTexts)
			{
				bw.Write(kvpair.Key);
				kvpair.Value.Write(bw);
			}
		}

		public static MiscTextCollection Read(BinaryReader br)
		{
			MiscTextCollection xToReturn = new MiscTextCollection();

			int iCount = br.ReadInt32();
			for (int i = 0; i < iCount; i++)
			{
				string sKey = br.ReadString();

				xToReturn.dsxTexts[sKey] = MiscText.Read(br);
			}

			return xToReturn;
		}
	}

	public class MiscText
	{
		public string sNotes = "";
		/// <summary>
		/// New texts start with the current version as their edit version.
		/// </summary>
		public string sLatestEditIteration = MiscTextGod.CurrentVersion;

		public string sUnparsedFullLine = "";

		public int iMaxWidth = 10;
		public int iMaxHeight = 10;
		
		public bool bColorAvailable;

		public FontManager.FontType enFontType;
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

		public static MiscText Read(BinaryReader br)
		{
			MiscText xToReturn = new MiscText();

			// Files of iteration 3 or 4 hold an Int32 here, which is read and discarded. From
			// iteration 5 this position holds the edit-version string, and below 3 the line text
			// comes first.
			if (MiscTextGod.iLoadedIteration >= 3 && MiscTextGod.iLoadedIteration < 5)
				br.ReadInt32();
			else if (MiscTextGod.iLoadedIteration >= 5)
			{
				xToReturn.sLatestEditIteration = br.ReadString();
			}

			xToReturn.sUnparsedFullLine = br.ReadString();
			xToReturn.iMaxWidth = br.ReadInt32();
			xToReturn.iMaxHeight = br.ReadInt32();
			xToReturn.bColorAvailable = br.ReadBoolean();
			// The cast accepts any integer, including values that match no FontType member.
			xToReturn.enFontType = (FontManager.FontType)br.ReadInt32();
			xToReturn.sNotes = br.ReadString();

			return xToReturn;
		}

		public MiscText Copy()
		{
			MiscText xToReturn = new MiscText();

			xToReturn.sLatestEditIteration = sLatestEditIteration;
			xToReturn.sUnparsedFullLine = sUnparsedFullLine;
			xToReturn.iMaxWidth = iMaxWidth;
			xToReturn.iMaxHeight = iMaxHeight;
			xToReturn.bColorAvailable = bColorAvailable;
			xToReturn.enFontType = enFontType;
			xToReturn.sNotes = sNotes;
			
			return xToReturn;
		}

	}
	
}
