using System;
using System.Drawing;
using System.Windows.Forms;

namespace WelriTra
{
    public static class StringExtension
    {
        /// <summary>
        /// Replaces only the first occurrence of sSearch, matched character for character; a string
        /// without it comes back unchanged.
        /// </summary>
        public static string ReplaceFirst(this string sText, string sSearch, string sReplace)
        {
            int iIndex = sText.IndexOf(sSearch, StringComparison.Ordinal);
            if (iIndex < 0)
                return sText;
            return sText.Substring(0, iIndex) + sReplace + sText.Substring(iIndex + sSearch.Length);
        }
    }
}

namespace WelriTra.Localization
{
    public static class RichTextBoxExtension
    {
        /// <summary>
        /// Appends sText at the end of the box in cColor.
        /// </summary>
        public static void AppendText(this RichTextBox xBox, string sText, Color cColor)
        {
            xBox.SelectionStart = xBox.TextLength;
            xBox.SelectionLength = 0;
            xBox.SelectionColor = cColor;
            xBox.AppendText(sText);
            xBox.SelectionColor = xBox.ForeColor;
        }
    }
}
