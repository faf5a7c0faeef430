/*
 * Drives the main window through its buttons by finding controls by the names MainForm gives them.
 * The test types text, clicks each button and reads the strings in the result list. Lookup keeps
 * input order, so its rows are compared exactly. Search and practice come from a hashtable, so
 * those results are only checked for a known row.
 */
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace ChangjieFinder.Tests
{
    public class MainFormTests
    {
        [Fact]
        public void EachButtonListsItsRows()
        {
            using (MainForm form = new MainForm())
            {
                form.Show();
                TextBox input = (TextBox)form.Controls.Find("inputBox", true)[0];
                ListBox rows = (ListBox)form.Controls.Find("resultList", true)[0];

                input.Text = "倉頡";
                click(form, "lookupButton");
                Assert.Equal(new[] { "倉 OIAR 人戈日口", "頡 GRMBC 土口一月金" }, rows.Items.Cast<string>());

                input.Text = "日月";
                click(form, "practiceButton");
                Assert.Contains("明 AB 日月", rows.Items.Cast<string>());

                input.Text = "o?ar";
                click(form, "searchButton");
                Assert.Contains("倉 OIAR 人戈日口", rows.Items.Cast<string>());

                // Empty input must clear the list for every button, which also removes the
                // previous search rows.
                input.Text = "";
                foreach (string name in new[] { "lookupButton", "searchButton", "practiceButton" })
                {
                    click(form, name);
                    Assert.Empty(rows.Items);
                }
            }
        }

        /// <summary>
        /// The search goes through child controls too, and it assumes the name exists.
        /// </summary>
        private static void click(Form form, string name)
        {
            ((Button)form.Controls.Find(name, true)[0]).PerformClick();
        }
    }
}
