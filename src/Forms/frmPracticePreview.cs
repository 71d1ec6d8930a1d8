namespace QuabeLix.Practices.Forms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data.SqlClient;
	using System.Data.SqlTypes;
	using QuabeLix.Version;
	using QuabeLix.Practices.Events;
	using DevExpress.XtraEditors;
	using QuabeLix.DrawTools.Draw;
	using QuabeLix.Utils;
	using DevExpress.Utils;

	/// <summary>
	/// Description résumée de frmPracticePreview.
	/// </summary>
	public class frmPracticePreview : System.Windows.Forms.Form
	{
		#region Attributs
		private System.ComponentModel.Container components = null;

        private SeanceEntrainement SeancePreview;

        private SimpleButton Close_But;
        #endregion

		public frmPracticePreview(SeanceEntrainement seance)
		{
			//
			// Requis pour la prise en charge du Concepteur Windows Forms
			//
			InitializeComponent();

			// Affichage du widget
			this.Controls.Add(seance);
			this.SeancePreview = seance;

			// Affichage de le fenetre
			this.frmPracticePreview_Resize(new object(), new System.EventArgs());

			this.Text = Practices_Ressource.getStringValue("frmPracticePreview.PreviewWinTitle.Text");
			this.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.frmPracticePreview_KeyPress);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.frmPracticePreview_KeyDown);

		}

		/// <summary>
		/// Nettoyage des ressources utilisées.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (this.components != null)
				{
					this.components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPracticePreview));
            this.Close_But = new DevExpress.XtraEditors.SimpleButton();
            this.SuspendLayout();
            // 
            // Close_But
            // 
            this.Close_But.AllowDrop = true;
            this.Close_But.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.Close_But, "Close_But");
            this.Close_But.Name = "Close_But";
            // 
            // frmPracticePreview
            // 
            this.AcceptButton = this.Close_But;
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.Close_But;
            this.Controls.Add(this.Close_But);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPracticePreview";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Closed += new System.EventHandler(this.frmPracticePreview_Closed);
            this.Load += new System.EventHandler(this.frmPracticePreview_Load);
            this.Resize += new System.EventHandler(this.frmPracticePreview_Resize);
            this.ResumeLayout(false);

        }
		#endregion

		/// <summary>
		/// Action déclencher quand un mouvement de redimensionnement est détecter dans la fenetre
		/// Le print est redimensionné et affiché en fonction de la taille de la fenetre
		/// </summary>
		/// <param name="sender"></param>
        /// <param name="e"></param>
		private void frmPracticePreview_Resize(object sender, System.EventArgs e)
		{
			this.SuspendLayout();

			// The handler also runs from the constructor and after Closed sets the widget to null.
			// It skips work while minimized, when the client area is empty.
			if ((this.WindowState != FormWindowState.Minimized) && (SeancePreview != null) && (!this.SeancePreview.Disposing))
			{
				Rectangle B = this.ClientRectangle;

				int contHeight = this.SeancePreview.Cont_HeightRequired(B.Width, B.Height, -1, -1);

				this.SeancePreview.Left	= 0;
				this.SeancePreview.Top 	= 0;
				this.SeancePreview.Width = B.Width;
				this.SeancePreview.Height = B.Height;

				//Test si la taille de la fenetre dépasse le widget
				if(contHeight > (B.Height))
				{
					//On met à jour la zone d'affichage
					B.Width -= this.SeancePreview.Seance_vScrollBar.Width;

					contHeight = this.SeancePreview.Cont_HeightRequired(B.Width, B.Height, -1, -1);
					//Calcul de la nouvelle taille du widget (fenetre)
					this.SeancePreview.Seance_vScrollBar.Maximum = Math.Max(contHeight - B.Height, 1);
					this.SeancePreview.Seance_vScrollBar.LargeChange = Math.Max(this.SeancePreview.Seance_vScrollBar.Maximum/5, 1);
					this.SeancePreview.Seance_vScrollBar.SmallChange = Math.Max(this.SeancePreview.Seance_vScrollBar.Maximum/10, 1);
					this.SeancePreview.Seance_vScrollBar.Maximum += this.SeancePreview.Seance_vScrollBar.LargeChange;

					// The scroll position is kept as a percentage, so after a resize the view
					// stays at the same relative place. For example, at 40% with a Maximum of 600
					// the Value becomes 240.
					this.SeancePreview.Seance_vScrollBar.Value = (int)(this.SeancePreview.Seance_vScrollBar.Maximum * (this.SeancePreview.scrollPercent/100f));

					//Calcul de la position du curseur de la scrollbar
					this.SeancePreview.topOffset = this.SeancePreview.Seance_vScrollBar.Value;

					this.SeancePreview.Seance_vScrollBar.Visible = true;
				}
				else
				{
					this.SeancePreview.Seance_vScrollBar.Visible = false;
					this.SeancePreview.topOffset = 0;
				}

				this.SeancePreview.ResizeAll(B.Width, B.Height);

			}
			this.ResumeLayout(false);
		}

		private void frmPracticePreview_Load(object sender, System.EventArgs e)
		{
            GlobalPrefs.setFormConfig(this);

            this.TopMost = true;

			// Message de prevention de compatibilité de Plan
			if((SeancePreview != null) && (!SeancePreview.isCompatible()))
				MessageBox.Show(Practices_Ressource.getStringValue("WarningPractCompatible.text"));
		}

		private void frmPracticePreview_Closed(object sender, System.EventArgs e)
		{
            GlobalPrefs.saveFormConfig(this);

            this.SeancePreview.Dispose();
			this.SeancePreview = null;

			// This forces a collection after the widget is disposed, so its resources are freed
			// when the preview closes and not at some later point.
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}
		
		private void frmPracticePreview_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Both KeyPress and KeyDown close the form on Escape.
			if(e.KeyChar == (char)Keys.Escape)
				this.Close();
		}

		private void frmPracticePreview_KeyDown(object sender, KeyEventArgs e)
		{
				if(e.KeyCode == Keys.Escape)
				this.Close();
		}
	}
}
