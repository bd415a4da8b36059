/*
 * Starts the program and, inside the callback it passes to WelriTraProgram.Run, checks the state
 * the main form opens in. The category list holds Items and Menu, Items is selected, and its first
 * entry is loaded with its notes and an empty editor. The source batch keeps the marked-up text
 * and a plain form without the braced tags.
 */
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using WelriTra;
using Xunit;

namespace TranslationSuite.Tests
{
    public class WelriTraStartTests
    {
        [Fact]
        public void Start_ShowsTheEnglishCategoriesAndLoadsTheFirstEntry()
        {
            WelriTraProgram.Run(xForm =>
            {
                ComboBox cmbRegionID = xForm.Get<ComboBox>("cmbRegionID");
                // The combo's items are key/value pairs, so only their keys are compared, in list
                // order.
                Assert.Equal(new[] { "Items", "Menu" }, cmbRegionID.Items.Cast<KeyValuePair<string, MiscTextCollection>>().Select(kvp => kvp.Key));
                Assert.Equal("Items", cmbRegionID.Text);
                Assert.Equal("*AppleName", xForm.Get<ComboBox>("cmbDialogueID").Text);
                Assert.Equal("", xForm.Editor().Text);
                Assert.Equal("The apple's name, shown in the inventory.", xForm.Get<RichTextBox>("txtNotes").Text);

                TextBatch xSource = xForm.theGame.xSourceBatch;
                Assert.Equal("{c=item}Apple{/}", xSource.sOriginalText);
                Assert.Equal("Apple", xSource.sCleanText);
                Assert.Equal("", xForm.theGame.xThisBatch.sCleanText);
            });
        }
    }
}
