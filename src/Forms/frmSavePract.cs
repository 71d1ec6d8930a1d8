/*
 * Saves a training session into a local practice bank picked from a list loaded from
 * PracticeBanksDB, with the session's title as the default name. The constructor binds the bank
 * list to the combo box and copies the session title into the text box. Title edits and bank
 * changes both go through showOverwriteMessage, which shows a warning when the chosen bank already
 * holds a practice with that title. Save writes title, bank and sport onto the session before
 * storing it and closes with OK. Cancel closes with Cancel, and the remote bank button closes with
 * Retry.
 */
namespace QuabeLix.Practices.Forms
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using System.Data;
	using System.Data.SqlClient;
	using System.Data.SqlTypes;
	using QuabeLix.Version;
	using QuabeLix.Practices.Events;
	using DevExpress.XtraEditors;
	using QuabeLix.DrawTools.Draw;
	using QuabeLix.Utils;

	public class frmSavePract : System.Windows.Forms.Form
	{
        private ToolTip ToolTip1;
        private IContainer components;
        private DataView dtvPractice;
        private TextBox txtTitle;
        private Label _Label1_1;
        private Label lblOverwrite;
        private GroupControl BankLabel;
        private SimpleButton CancelBut;
        private SimpleButton cmdSave;
        private ComboBox cmbBank;
        private GroupBox gbSportInfo;
        private Label lblSportTag;
        private PanelControl panelControl1;
        private SimpleButton sbRemoteBank;
        /// <summary>
        /// The session passed in by the caller, whose Title, IDBank and Sport are changed in place
        /// by Save_Click.
        /// </summary>
        private SeanceEntrainement seance;

        /// <summary>
        /// Evenement lors d'une demande de sauvegarde d'un PLAN distant sur le serveur
        /// </summary>
        public event RemoteRequestHandler RemoteSaveRequest;

        /// <summary>
        /// Constructeur de la fenetre de sauvegarde d'une séance
        /// </summary>
        /// <param name="seanceTmp">Séance à sauvegarder</param>
	    public frmSavePract(SeanceEntrainement seanceTmp)
		{
			InitializeComponent ();
			this.TopMost = true;
			this.seance = seanceTmp;

			// Affichage des banques
			this.dtvPractice = PracticeBanksDB.getPracticeBanksList();

			// DisplayMember and ValueMember are set before DataSource, so SelectedValue gives the
			// PB_ID of the selected row once the list is bound.
			this.cmbBank.DisplayMember = "PB_Title";
			this.cmbBank.ValueMember = "PB_ID";
			this.cmbBank.DataSource = this.dtvPractice;

			// Titre de la séance d'entrainement
			this.txtTitle.Text = seance.Title;
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSavePract));
            this.ToolTip1 = new System.Windows.Forms.ToolTip();
            this.txtTitle = new System.Windows.Forms.TextBox();
            this._Label1_1 = new System.Windows.Forms.Label();
            this.lblOverwrite = new System.Windows.Forms.Label();
            this.BankLabel = new DevExpress.XtraEditors.GroupControl();
            this.cmbBank = new System.Windows.Forms.ComboBox();
            this.CancelBut = new DevExpress.XtraEditors.SimpleButton();
            this.cmdSave = new DevExpress.XtraEditors.SimpleButton();
            this.gbSportInfo = new System.Windows.Forms.GroupBox();
            this.lblSportTag = new System.Windows.Forms.Label();
            this.panelControl1 = new DevExpress.XtraEditors.PanelControl();
            this.sbRemoteBank = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.BankLabel)).BeginInit();
            this.BankLabel.SuspendLayout();
            this.gbSportInfo.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
            this.SuspendLayout();
            // 
            // txtTitle
            // 
            this.txtTitle.AcceptsReturn = true;
            this.txtTitle.BackColor = System.Drawing.Color.White;
            this.txtTitle.Cursor = System.Windows.Forms.Cursors.IBeam;
            resources.ApplyResources(this.txtTitle, "txtTitle");
            this.txtTitle.ForeColor = System.Drawing.SystemColors.WindowText;
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.TextChanged += new System.EventHandler(this.txtTitle_TextChanged);
            // 
            // _Label1_1
            // 
            this._Label1_1.BackColor = System.Drawing.SystemColors.Control;
            this._Label1_1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this._Label1_1, "_Label1_1");
            this._Label1_1.ForeColor = System.Drawing.SystemColors.ControlText;
            this._Label1_1.Name = "_Label1_1";
            // 
            // lblOverwrite
            // 
            this.lblOverwrite.BackColor = System.Drawing.Color.White;
            this.lblOverwrite.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.lblOverwrite, "lblOverwrite");
            this.lblOverwrite.ForeColor = System.Drawing.Color.Black;
            this.lblOverwrite.Name = "lblOverwrite";
            // 
            // BankLabel
            // 
            this.BankLabel.Controls.Add(this.cmbBank);
            resources.ApplyResources(this.BankLabel, "BankLabel");
            this.BankLabel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.BankLabel.LookAndFeel.UseWindowsXPTheme = true;
            this.BankLabel.Name = "BankLabel";
            // 
            // cmbBank
            // 
            this.cmbBank.BackColor = System.Drawing.SystemColors.Window;
            this.cmbBank.Cursor = System.Windows.Forms.Cursors.Default;
            this.cmbBank.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.cmbBank, "cmbBank");
            this.cmbBank.ForeColor = System.Drawing.SystemColors.WindowText;
            this.cmbBank.Name = "cmbBank";
            this.cmbBank.SelectedIndexChanged += new System.EventHandler(this.cmbBank_SelectedIndexChanged);
            // 
            // CancelBut
            // 
            this.CancelBut.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.CancelBut, "CancelBut");
            this.CancelBut.LookAndFeel.UseDefaultLookAndFeel = false;
            this.CancelBut.LookAndFeel.UseWindowsXPTheme = true;
            this.CancelBut.Name = "CancelBut";
            this.CancelBut.Click += new System.EventHandler(this.CancelBut_Click);
            // 
            // cmdSave
            // 
            this.cmdSave.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmdSave.Appearance.Options.UseFont = true;
            this.cmdSave.DialogResult = System.Windows.Forms.DialogResult.None;
            resources.ApplyResources(this.cmdSave, "cmdSave");
            this.cmdSave.LookAndFeel.UseDefaultLookAndFeel = false;
            this.cmdSave.LookAndFeel.UseWindowsXPTheme = true;
            this.cmdSave.Name = "cmdSave";
            this.cmdSave.Click += new System.EventHandler(this.Save_Click);
            // 
            // gbSportInfo
            // 
            this.gbSportInfo.Controls.Add(this.lblSportTag);
            resources.ApplyResources(this.gbSportInfo, "gbSportInfo");
            this.gbSportInfo.Name = "gbSportInfo";
            this.gbSportInfo.TabStop = false;
            // 
            // lblSportTag
            // 
            this.lblSportTag.BackColor = System.Drawing.Color.White;
            this.lblSportTag.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.lblSportTag, "lblSportTag");
            this.lblSportTag.Name = "lblSportTag";
            // 
            // panelControl1
            // 
            this.panelControl1.Appearance.BackColor = System.Drawing.SystemColors.ControlDark;
            this.panelControl1.Appearance.BackColor2 = System.Drawing.SystemColors.Control;
            this.panelControl1.Appearance.BorderColor = System.Drawing.SystemColors.ControlDarkDark;
            this.panelControl1.Appearance.Options.UseBackColor = true;
            this.panelControl1.Appearance.Options.UseBorderColor = true;
            resources.ApplyResources(this.panelControl1, "panelControl1");
            this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.panelControl1.LookAndFeel.UseWindowsXPTheme = true;
            this.panelControl1.Name = "panelControl1";
            // 
            // sbRemoteBank
            // 
            this.sbRemoteBank.Appearance.ForeColor = System.Drawing.SystemColors.ControlText;
            this.sbRemoteBank.Appearance.Options.UseForeColor = true;
            this.sbRemoteBank.Appearance.Options.UseTextOptions = true;
            this.sbRemoteBank.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            this.sbRemoteBank.Image = ((System.Drawing.Image)(resources.GetObject("sbRemoteBank.Image")));
            resources.ApplyResources(this.sbRemoteBank, "sbRemoteBank");
            this.sbRemoteBank.LookAndFeel.UseDefaultLookAndFeel = false;
            this.sbRemoteBank.LookAndFeel.UseWindowsXPTheme = true;
            this.sbRemoteBank.Name = "sbRemoteBank";
            this.sbRemoteBank.Click += new System.EventHandler(this.sbRemoteBank_Click);
            // 
            // frmSavePract
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.CancelBut;
            this.Controls.Add(this.panelControl1);
            this.Controls.Add(this.sbRemoteBank);
            this.Controls.Add(this.gbSportInfo);
            this.Controls.Add(this.cmdSave);
            this.Controls.Add(this.CancelBut);
            this.Controls.Add(this.BankLabel);
            this.Controls.Add(this.lblOverwrite);
            this.Controls.Add(this.txtTitle);
            this.Controls.Add(this._Label1_1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmSavePract";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Closed += new System.EventHandler(this.frmSavePract_Closed);
            this.Load += new System.EventHandler(this.frmSavePract_Load);
            ((System.ComponentModel.ISupportInitialize)(this.BankLabel)).EndInit();
            this.BankLabel.ResumeLayout(false);
            this.gbSportInfo.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
            this.ResumeLayout(false);

        }
		#endregion
		
		/// <summary>
		/// Action de sauvegarde localement de la séance d'entrainement
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void Save_Click(System.Object sender, System.EventArgs e)
		{
			// With no selected bank, for example when the bank list is empty, the click does
			// nothing and the form stays open.
			if(this.cmbBank.SelectedIndex >= 0)
			{
				// The title and bank are set on the session before SavePractice runs. A
				// ConstraintException puts the earlier values back.
				string oldTitle = seance.Title;
				long oldIDBank = seance.IDBank;
				try
				{
					seance.Title = this.txtTitle.Text;
					// SelectedValue holds the bound PB_ID. Only ConstraintException is caught
					// below, so an error from parsing leaves this handler.
					seance.IDBank = int.Parse(cmbBank.SelectedValue.ToString());

					// Definition du sport sur le quel le plan est originaire
					seance.Sport = new SportInfo(QuabelixVersion.progSport.SubSport);

					//Enregistre la séance d'entrainement
					PracticeBanksDB.SavePractice(this.seance);

					// Setting DialogResult on a modal form already ends ShowDialog; the explicit
					// Close also covers the form when it is shown without ShowDialog.
					this.DialogResult = DialogResult.OK;
					this.Close();
				}
				catch (ConstraintException)
				{
						seance.Title = oldTitle;
						seance.IDBank = oldIDBank;
						MessageBox.Show("Error!");
				}
			}

		}

		/// <summary>
		/// Action d'annulation de l'enregistement
		/// </summary>
		/// <param name="sender"> </param>
		/// <param name="e"></param>
		private void CancelBut_Click(System.Object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void frmSavePract_Load(object sender, System.EventArgs e)
		{
            GlobalPrefs.setFormLocation(this);
            // The handler is called once by hand so Save and the overwrite label match the title
            // and the bank that is selected at first.
            txtTitle_TextChanged(null, null);

			// Definition du libelle du sport associé au plan
			this.lblSportTag.Text = SportStrings.GetSubSportString(QuabelixVersion.progSport.SubSport);
		}

		private void frmSavePract_Closed(object sender, System.EventArgs e)
        {
            GlobalPrefs.saveFormConfig(this);
        }

		private void txtTitle_TextChanged(object sender, System.EventArgs e)
		{
			// Save is enabled only when the title has at least one character that is not
			// whitespace, so a title of "   " disables it.
			this.cmdSave.Enabled = txtTitle.Text.Trim().Length > 0;

			// Affichage du message de surecriture sur sauvegarde dans la banque courrante
			showOverwriteMessage();
		}

		private void cmbBank_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.cmbBank.SelectedIndex >= 0)
			{
				// Affichage du message de surecriture sur sauvegarde dans la banque courrante
				showOverwriteMessage();
			}
		}

		private void showOverwriteMessage()
		{
			// SelectedIndex is -1 when no row is selected, and SelectedValue would then give no
			// bank ID to parse.
			if(this.cmbBank.SelectedIndex >= 0)
			{
				int recID;

				// The lookup uses the trimmed title, so " Sprint " and "Sprint" find the same
				// practice. A result of -1 means that none exists and hides the label.
				recID = PracticeBanksDB.getPracticeID(long.Parse(cmbBank.SelectedValue.ToString()), txtTitle.Text.Trim());
				// Mise en place du tooltip pour le nom des PLANS
				this.lblOverwrite.Visible = !(recID == -1);
			}

		}

		/// <summary>
		///  Lancement du script permettant de sauvegarder le plan sur le site web
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void sbRemoteBank_Click(object sender, System.EventArgs e)
		{
			// Retry keeps this exit apart from OK and Cancel. The form itself neither saves
			// anything nor raises RemoteSaveRequest here.
			this.DialogResult = DialogResult.Retry;
			this.Close();
		}
	}
}
