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
	}
}
