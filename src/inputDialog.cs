using System.Windows.Forms;

namespace toScrapBook
{
	/// <summary>
	/// 問いを示して一行の答えを受け取る。
	/// </summary>
	public class inputDialog : Form
	{
		private Label labelQuestion;
		private TextBox textAnswer;

		public inputDialog()
		{
			labelQuestion = DialogParts.AddLabel(this, "", 0);
			textAnswer = new TextBox();
			textAnswer.Location = new System.Drawing.Point(12, 12 + DialogParts.RowHeight);
			textAnswer.Width = 270;
			Controls.Add(textAnswer);
			DialogParts.AddOkCancel(this, 2);
		}

		public ImeMode imm
		{
			get { return textAnswer.ImeMode; }
			set { textAnswer.ImeMode = value; }
		}

		public string labelstring
		{
			get { return labelQuestion.Text; }
			set { labelQuestion.Text = value; }
		}

		/// <summary>
		/// Sets the starting answer. answerstring reads the same text box, so it returns this text
		/// when the user leaves it unchanged.
		/// </summary>
		public string def
		{
			get { return textAnswer.Text; }
			set { textAnswer.Text = value; }
		}

		public string answerstring
		{
			get { return textAnswer.Text; }
		}
	}
}
