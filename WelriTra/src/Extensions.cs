using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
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
        private static ConditionalWeakTable<RichTextBox, List<KeyValuePair<string, Color>>> dlxRuns = new ConditionalWeakTable<RichTextBox, List<KeyValuePair<string, Color>>>();

        /// <summary>
        /// Appends sText at the end of the box in cColor, leaving the caret after it. Mono's
        /// RichTextBox colours a range reliably only right after the range before it was coloured,
        /// so the box is filled again with every run appended since it was last empty, and the runs
        /// are coloured in order from the start.
        /// </summary>
        public static void AppendText(this RichTextBox xBox, string sText, Color cColor)
        {
            List<KeyValuePair<string, Color>> lxRuns = dlxRuns.GetOrCreateValue(xBox);
            if (xBox.TextLength == 0)
                lxRuns.Clear();
            lxRuns.Add(new KeyValuePair<string, Color>(sText, cColor));

            xBox.Text = string.Concat(lxRuns.Select(kvp => kvp.Key));
            int iStart = 0;
            foreach (KeyValuePair<string, Color> kvp in lxRuns)
            {
                if (kvp.Key.Length > 0)
                {
                    xBox.Select(iStart, kvp.Key.Length);
                    xBox.SelectionColor = kvp.Value;
                }
                iStart += kvp.Key.Length;
            }
            xBox.Select(xBox.TextLength, 0);
        }
    }
}
