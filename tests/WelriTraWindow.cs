/*
 * Extension methods that drive formMain by control name, so tests read as user steps. The input
 * methods focus a control before acting on it. The read methods return a label's text, the colour
 * at one editor position, or a stored text looked up by category and ID.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using WelriTra;

namespace TranslationSuite.Tests
{
    /// <summary>
    /// Uses formMain's controls as a user would: focus moves to the control, then it is clicked,
    /// typed in or chosen from.
    /// </summary>
    public static class WelriTraWindow
    {
        public static T Get<T>(this formMain xForm, string sName)
        {
            return Forms.Get<T>(xForm, sName);
        }

        public static RichTextBox Editor(this formMain xForm)
        {
            return xForm.Get<RichTextBox>("sourceTextBox");
        }

        public static void Type(this formMain xForm, string sText)
        {
            xForm.Editor().Focus();
            // Setting SelectedText replaces the current selection, or inserts at the caret when
            // nothing is selected.
            xForm.Editor().SelectedText = sText;
        }

        public static void SelectText(this formMain xForm, int iStart, int iLength)
        {
            xForm.Editor().Focus();
            xForm.Editor().Select(iStart, iLength);
        }

        public static void Press(this formMain xForm, string sButton)
        {
            Button xButton = xForm.Get<Button>(sButton);
            xButton.Focus();
            xButton.PerformClick();
        }

        public static void Choose(this formMain xForm, string sCombo, string sItem)
        {
            ComboBox xCombo = xForm.Get<ComboBox>(sCombo);
            xCombo.Focus();
            // FindStringExact returns -1 for an unknown item, which leaves the combo with no
            // selection instead of throwing.
            xCombo.SelectedIndex = xCombo.FindStringExact(sItem);
        }

        public static string Info(this formMain xForm)
        {
            return xForm.Get<Label>("lblInfo").Text;
        }

        /// <summary>
        /// The colour as formMain reads it, through the editor's own SelectionColor.
        /// </summary>
        public static Color ColourAt(this formMain xForm, int iIndex)
        {
            RichTextBox xEditor = xForm.Editor();
            // This moves the editor's selection to the single character at iIndex, and the
            // selection stays there after the call.
            xEditor.Select(iIndex, 1);
            // DeclaredOnly restricts the lookup to the editor's runtime type. If that type does
            // not declare SelectionColor itself, GetProperty returns null and the call throws.
            return (Color)xEditor.GetType().GetProperty("SelectionColor", BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly).GetValue(xEditor);
        }

        public static MiscText Saved(this formMain xForm, string sCategory, string sID)
        {
            MiscText xText;
            // When sID is not stored, TryGetValue sets xText to its default and Saved returns
            // that.
            xForm.xLocalGod.dsxTextCollections[sCategory].dsxTexts.TryGetValue(sID, out xText);
            return xText;
        }
    }
}
