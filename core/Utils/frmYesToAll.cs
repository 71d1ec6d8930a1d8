using System.Drawing;
using System.Windows.Forms;

namespace QuabeLix.Utils
{
	/// <summary>
	/// Modal question asked once for each item of a batch. Its buttons answer Yes, No, Ignore
	/// (yes to all), Cancel (no to all) and Abort (stop the batch).
	/// </summary>
	public class frmYesToAll : Form
	{
		private int buttonLeft = 12;

		public frmYesToAll(Point location, bool useLocation, bool topMost, string title, string message, bool showYes, bool showNo, bool showYesToAll, bool showNoToAll)
		{
			Label lblMessage = new Label();
			lblMessage.Location = new Point(12, 12);
			lblMessage.Size = new Size(476, 48);
			lblMessage.Text = message;
			this.Controls.Add(lblMessage);

			addButton("Yes", DialogResult.Yes, showYes);
			addButton("No", DialogResult.No, showNo);
			addButton("Yes to all", DialogResult.Ignore, showYesToAll);
			addButton("No to all", DialogResult.Cancel, showNoToAll);
			this.CancelButton = addButton("Stop", DialogResult.Abort, true);

			this.ClientSize = new Size(500, 104);
			this.Text = title;
			this.FormBorderStyle = FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.ShowInTaskbar = false;
			this.TopMost = topMost;
			this.StartPosition = useLocation ? FormStartPosition.Manual : FormStartPosition.CenterScreen;
			this.Location = location;
		}

		private Button addButton(string text, DialogResult result, bool visible)
		{
			Button button = new Button();
			button.Text = text;
			button.DialogResult = result;
			button.Visible = visible;
			button.Location = new Point(buttonLeft, 68);
			button.Size = new Size(88, 26);
			if (visible)
				buttonLeft += 96;
			this.Controls.Add(button);
			return button;
		}
	}
}
