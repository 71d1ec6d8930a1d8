using System.Drawing;
using System.Windows.Forms;
using DevExpress.XtraEditors;

namespace QuabeLix.Utils
{
	/// <summary>
	/// Small window telling that a long task runs, with a text and a bar going from 0 to 100.
	/// </summary>
	public class ProgressWindow : Form
	{
		/// <summary>
		/// Text shown while a practice loads.
		/// </summary>
		public string practLoad_Text = "Loading the practice...";

		public ProgressBarControl progressBar1;
		private Label lblText;

		public ProgressWindow(Point location, bool centerScreen, bool cancelable, string title, string text, bool showBar, bool showInTaskbar, bool topMost, bool controlBox, bool sizable)
		{
			this.lblText = new Label();
			this.progressBar1 = new ProgressBarControl();

			this.lblText.Location = new Point(12, 12);
			this.lblText.Size = new Size(296, 20);
			this.lblText.Text = text;
			this.progressBar1.Location = new Point(12, 40);
			this.progressBar1.Size = new Size(296, 20);
			this.progressBar1.Properties.Minimum = 0;
			this.progressBar1.Properties.Maximum = 100;
			this.progressBar1.Visible = showBar;

			this.ClientSize = new Size(320, 72);
			this.Controls.Add(this.lblText);
			this.Controls.Add(this.progressBar1);
			this.Text = title;
			this.StartPosition = centerScreen ? FormStartPosition.CenterScreen : FormStartPosition.Manual;
			this.Location = location;
			this.ShowInTaskbar = showInTaskbar;
			this.TopMost = topMost;
			this.ControlBox = controlBox && cancelable;
			this.FormBorderStyle = sizable ? FormBorderStyle.SizableToolWindow : FormBorderStyle.FixedToolWindow;
		}

		public string labelText
		{
			get { return this.lblText.Text; }
			set { this.lblText.Text = value; }
		}
	}
}
