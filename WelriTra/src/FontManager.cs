/*
 * Keeps one SpriteFont per FontType in static fields: LoadNewFonts fills all five from a content
 * folder, and GetFont turns a stored enum value back into its font. LoadNewFonts has to run first,
 * since until then every field is null and GetFont returns null.
 */
using Microsoft.Xna.Framework;
using Microsoft.Xna.Framework.Content;
using Microsoft.Xna.Framework.Input;
using Microsoft.Xna.Framework.Graphics;

namespace WelriTra
{
    public class FontManager
    {
        /// <summary>
        /// The stored integer values go into MiscText files, so existing numbers must not be
        /// renumbered.
        /// </summary>
        public enum FontType
        {
            Bold7Spacing1 = 0,
            Reg7 = 1,
            Reg7Spacing1 = 2,
            Bold8Spacing1 = 3,
            Bold10 = 4,
        }

        /// <summary>
        /// Calling LoadNewFonts again replaces all five fields at once.
        /// </summary>
        public static SpriteFont Bold7Spacing1;
        public static SpriteFont Reg7;
        public static SpriteFont Reg7Spacing1;
        public static SpriteFont Bold8Spacing1;
        public static SpriteFont Bold10;

        /// <summary>
        /// Loads one font per FontType, each from sFolder followed by the type's name, such as
        /// "roman/Reg7".
        /// </summary>
        public static void LoadNewFonts(string sFolder, ContentManager xContent)
        {
            // No separator is inserted, so sFolder must already end with one.
            Bold7Spacing1 = xContent.Load<SpriteFont>(sFolder + "Bold7Spacing1");
            Reg7 = xContent.Load<SpriteFont>(sFolder + "Reg7");
            Reg7Spacing1 = xContent.Load<SpriteFont>(sFolder + "Reg7Spacing1");
            Bold8Spacing1 = xContent.Load<SpriteFont>(sFolder + "Bold8Spacing1");
            Bold10 = xContent.Load<SpriteFont>(sFolder + "Bold10");
        }

        public static SpriteFont GetFont(FontType enFont)
        {
            switch (enFont)
            {
                case FontType.Bold7Spacing1:
                    return Bold7Spacing1;
                case FontType.Reg7Spacing1:
                    return Reg7Spacing1;
                case FontType.Bold8Spacing1:
                    return Bold8Spacing1;
                case FontType.Bold10:
                    return Bold10;
                default:
                    // Reg7 lands here along with any integer outside the enum, such as one cast
                    // from a stored file value, and both get Reg7.
                    return Reg7;
            }
        }
	}
}
