/*
 * Builds a window with a text box, a result list and three buttons that all use one shared Cangjie
 * instance built from the CangjieData table. Lookup lists the typed characters with their codes.
 * Search and practice first turn typed radicals into key letters, then list every matching
 * character from the returned code-point table. Every row is formatted by row, so the three views
 * look the same.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace ChangjieFinder
{
    /// <summary>
    /// 主視窗：查碼、搜尋、練習。
    /// </summary>
    public class MainForm : Form
    {
        private Cangjie cangjie = new Cangjie(new CangjieData().getHash());
        private TextBox inputBox = new TextBox();
        private ListBox resultList = new ListBox();

        public MainForm()
        {
            Text = "倉頡查碼";
            ClientSize = new System.Drawing.Size(400, 300);
            inputBox.Name = "inputBox";
            inputBox.SetBounds(10, 10, 180, 24);
            resultList.Name = "resultList";
            resultList.SetBounds(10, 40, 380, 250);
            Controls.Add(inputBox);
            Controls.Add(resultList);
            addButton("lookupButton", "查碼", 200, lookup);
            // Search and practice differ only in which Cangjie call fills the table, so they share
            // showRows.
            addButton("searchButton", "搜尋", 265, delegate { showRows(cangjie.searchCode(typedKeys())); });
            addButton("practiceButton", "練習", 330, delegate { showRows(cangjie.practice(typedKeys())); });
        }

        private void addButton(string name, string text, int left, EventHandler click)
        {
            Button button = new Button();
            button.Name = name;
            button.Text = text;
            button.SetBounds(left, 9, 60, 26);
            button.Click += click;
            Controls.Add(button);
        }

        /// <summary>
        /// 輸入的鍵，字根轉為英文字母。
        /// </summary>
        private string typedKeys()
        {
            return cangjie.convertCangjieCharToEngChar(inputBox.Text);
        }

        /// <summary>
        /// 查碼：每個字一行，附倉頡碼的字母及字根。
        /// </summary>
        private void lookup(object sender, EventArgs e)
        {
            // Clearing first means an empty input leaves an empty list.
            resultList.Items.Clear();
            string[,] codes = cangjie.convertToCangjieCode(inputBox.Text);
            // Rows whose character column is null are skipped, so only filled rows are shown.
            for (int i = 0; i < codes.GetLength(0); i++)
                if (codes[i, 0] != null)
                    resultList.Items.Add(row(codes[i, 0], codes[i, 1]));
        }

        /// <summary>
        /// 搜尋及練習的結果：鍵為碼位，值為倉頡碼。
        /// </summary>
        private void showRows(Hashtable found)
        {
            // BeginUpdate holds back redraws while a possibly large result set is added.
            resultList.BeginUpdate();
            resultList.Items.Clear();
            // Hashtable order is unspecified, so the rows come out unsorted.
            foreach (DictionaryEntry de in found)
                resultList.Items.Add(row(char.ConvertFromUtf32(Convert.ToInt32(de.Key.ToString(), 16)), de.Value.ToString()));
            resultList.EndUpdate();
        }

        private string row(string character, string code)
        {
            // For example, 倉 with OIAR gives "倉 OIAR 人戈日口".
            return character + " " + code + " " + cangjie.convertEngCharToCangjieChar(code);
        }
    }
}
