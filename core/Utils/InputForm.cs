using System.Drawing;
using System.Windows.Forms;

namespace QuabeLix.Utils
{
	/// <summary>
	/// Asks for one line of text. Result holds it after OK and stays null when cancelled.
	/// </summary>
	public class InputForm : Form
	{
		private Label lblText;
		private TextBox txtValue;

		public string Result;

		public InputForm()
		{
			this.lblText = new Label();
			this.txtValue = new TextBox();
			Button butOK = new Button();
			Button butCancel = new Button();

			this.lblText.Location = new Point(12, 12);
			this.lblText.Size = new Size(296, 20);
			this.txtValue.Location = new Point(12, 36);
			this.txtValue.Size = new Size(296, 20);
			butOK.Text = "OK";
			butOK.DialogResult = DialogResult.OK;
			butOK.Location = new Point(152, 68);
			butOK.Click += delegate { this.Result = this.txtValue.Text; };
			butCancel.Text = "Cancel";
			butCancel.DialogResult = DialogResult.Cancel;
			butCancel.Location = new Point(233, 68);

			this.Controls.Add(this.lblText);
			this.Controls.Add(this.txtValue);
			this.Controls.Add(butOK);
			this.Controls.Add(butCancel);
			this.AcceptButton = butOK;
			this.CancelButton = butCancel;
			this.ClientSize = new Size(320, 104);
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
		}

		public string LabelText
		{
			get { return this.lblText.Text; }
			set { this.lblText.Text = value; }
		}

		public string InitialValue
		{
			get { return this.txtValue.Text; }
			set { this.txtValue.Text = value; }
		}
	}
}
