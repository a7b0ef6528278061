using System;
using System.Windows.Forms;

namespace Dravodor.JalmeZo.Messaging.Plugin.SpellCheck.UI
{
	/// <summary>
	/// Goes through the unknown words one by one: the user ignores each or replaces it by a suggestion (or a typed
	/// word). OK keeps the decisions made.
	/// </summary>
	internal class SpellCheckForm : Form
	{
		private readonly Label _WordLabel = new Label { Dock = DockStyle.Top, Height = 24 };
		private readonly TextBox _ReplacementTextBox = new TextBox { Dock = DockStyle.Top };
		private readonly ListBox _SuggestionsListBox = new ListBox { Dock = DockStyle.Fill };
		private int _Index;

		public SpellCheckForm()
		{
			Text = Resource.SpellCheckCaption;
			Width = 360;
			Height = 300;
			StartPosition = FormStartPosition.CenterParent;
			FlowLayoutPanel buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, Height = 34, FlowDirection = FlowDirection.RightToLeft };
			Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel };
			Button ok = new Button { Text = "OK", DialogResult = DialogResult.OK };
			Button replace = new Button { Text = "Replace" };
			Button ignore = new Button { Text = "Ignore" };
			replace.Click += (s, e) => _Decide(Decision.Replace);
			ignore.Click += (s, e) => _Decide(Decision.Ignore);
			buttons.Controls.AddRange(new Control[] { cancel, ok, replace, ignore });
			_SuggestionsListBox.SelectedIndexChanged += (s, e) => _ReplacementTextBox.Text = (string)_SuggestionsListBox.SelectedItem;
			Controls.AddRange(new Control[] { _SuggestionsListBox, _ReplacementTextBox, _WordLabel, buttons });
			AcceptButton = ok;
			CancelButton = cancel;
		}

		public IncorrectWord[] Words { get; set; }

		public NHunspell.Hunspell SpellCheckEngine { get; set; }

		protected override void OnLoad(EventArgs e)
		{
			base.OnLoad(e);
			_Show(0);
		}

		private void _Decide(Decision decision)
		{
			if (Words == null || _Index >= Words.Length)
				return;
			IncorrectWord word = Words[_Index];
			word.CheckingDecision = decision;
			if (decision == Decision.Replace)
				word.Replacement = _ReplacementTextBox.Text;
			_Show(_Index + 1);
		}

		private void _Show(int index)
		{
			_Index = index;
			_SuggestionsListBox.Items.Clear();
			if (Words == null || index >= Words.Length)
			{
				_WordLabel.Text = Resource.SpellCheckNoProblemsFound;
				_ReplacementTextBox.Text = string.Empty;
				return;
			}
			IncorrectWord word = Words[index];
			_WordLabel.Text = word.Word;
			_ReplacementTextBox.Text = word.Word;
			string[] suggestions = word.Suggestions ?? SpellCheckEngine.Suggest(word.Word).ToArray();
			_SuggestionsListBox.Items.AddRange(suggestions);
		}
	}
}
