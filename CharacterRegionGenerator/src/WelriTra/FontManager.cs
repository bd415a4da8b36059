/*
 * Declares the font choices that each stored text entry records.
 */
namespace WelriTra
{
    public class FontManager
    {
        public FontManager()
        {
        }
        public enum FontType { Bold7Spacing1, Reg7, Reg7Spacing1, Bold8Spacing1, Bold10 };
    }
}
