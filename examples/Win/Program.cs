/*
 * Shows a window that counts words: each button click asks CreateBusiness for a WordCounter, runs
 * Count on the text box contents and puts the summary, or a thrown BizException's message, in the
 * label.
 */
using System;
using System.Windows.Forms;
using Framework.Core.Business;
using Framework.Core.Win.UI;

namespace Example.Win
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Application.Run(new WordCountForm());
        }
    }

    public class WordCountForm : FormBase
    {
        private readonly TextBox _text = new TextBox { Dock = DockStyle.Top };
        private readonly Button _count = new Button { Text = "Count words", Dock = DockStyle.Top };
        private readonly Label _result = new Label { Dock = DockStyle.Fill };

        public WordCountForm()
        {
            Text = "Word count";
            // Docking runs from the end of the collection, so _text takes the top, _count sits
            // beneath it and _result fills the rest.
            Controls.AddRange(new Control[] { _result, _count, _text });
            _count.Click += (sender, e) =>
            {
                try
                {
                    _result.Text = CreateBusiness<WordCounter>().Count(_text.Text);
                }
                catch (BizException ex)
                {
                    _result.Text = ex.Message;
                }
            };
        }
    }

    /// <summary> Counts the words of a text. </summary>
    public class WordCounter : BizBase
    {
        public WordCounter(IBizContextProvider<BizBase> session, IBizContextProvider<BizBase> application) : base(session, application) { }

        public string Count(string text)
        {
            if (string.IsNullOrWhiteSpace(text))
                throw new BizException("Type a text first.");
            // A null separator splits on whitespace and empty entries are dropped, so "  two words
            // " gives 2 words while text.Length counts all 12 characters.
            int words = text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries).Length;
            return string.Format("{0} words, {1} characters", words, text.Length);
        }
    }
}
