/*
 * Lists the practices of a chosen practice bank in a grid and lets the user open, add or preview
 * them. The bank combo, the sport radio group and the static sport-changed event all reload the
 * grid through PracticeBanksDB.getPracticesList, filtered by the shared filterSport string: either
 * the program's current sub-sport or empty for all sports. Opening reads each selected row's
 * practice and passes it to subscribers through onPracticeOpen and onPract_Path_Open, keeping the
 * last one for getResult. Column widths are restored from user preferences in the constructor and
 * written back on Dispose. The remBankAdd mode swaps the open button for the add-drills button.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Data;
using QuabeLix.Version ;
using QuabeLix.Utils;
using QuabeLix.App_Manager;
using QuabeLix.DrawTools;
using QuabeLix.DrawTools.Draw;
using QuabeLix.Exceptions;
using QuabeLix.Practices.Events;
using System.Drawing.Imaging;
using DevExpress.XtraEditors;

namespace QuabeLix.Practices.Forms
{
	/// <summary>
	/// Description résumée de frmOuvrirPractList.
	/// </summary>
	public class frmOuvrirPractList : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ToolTip ToolTip1;
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Bank list bound to cmbBank, with PB_Title shown and PB_ID used as the value.
		/// </summary>
		private System.Data.DataView dtvPractice;
		/// <summary>
		/// Last practice read by OpenBut_Click or PreviewDrill_Click; getResult returns it.
		/// </summary>
		private SeanceEntrainement seance;
		private DevExpress.XtraGrid.GridControl PractList;
		private DevExpress.XtraGrid.Views.Grid.GridView dvPractList;
		private DevExpress.XtraGrid.Columns.GridColumn colTitle;
		private DevExpress.XtraGrid.Columns.GridColumn colNBDrills;
		private DevExpress.XtraGrid.Columns.GridColumn colDateSaved;
		private SimpleButton CancelBut;
		private GroupControl groupControl1;
		private System.Windows.Forms.ComboBox cmbBank;
		private DevExpress.XtraGrid.Columns.GridColumn colSubSport;
		private DevExpress.XtraGrid.Columns.GridColumn colDateCreat;
		private GroupControl gcHeaderGroup;
		private DevExpress.XtraEditors.RadioGroup rgSportSelect;
		private SimpleButton OpenBut;

		//data width saving
		struct ColumnWidthInfo
		{
			public int title;
			public int modDate;
			public int creatDate;
			public int numDrills;
			public int subSport;
		};
		/// <summary>
		/// Holds a single entry, filled in the constructor from user preferences.
		/// </summary>
		ColumnWidthInfo[] ColumnsWidth;

		/// <summary>
		/// Field initializers run before the constructor body, so a list load triggered while the
		/// constructor binds cmbBank filters by the sport current at construction.
		/// </summary>
		string filterSport = QuabelixVersion.progSport.SubSport.ToString();
		/// <summary>
		/// True only while radio item 0, the current sub-sport, is selected; it decides how
		/// BigBoss_SportChanged rebuilds filterSport.
		/// </summary>
		bool SportFilter = false;
		private SimpleButton PreviewDrill;
		private DevExpress.XtraEditors.PanelControl pcLblMulti;
		private DevExpress.XtraEditors.LabelControl lblMultiOpt;
		private SimpleButton sbAddDrills;
		private SimpleButton sbRemoteBank;
		private PanelControl panelControl1;
		/// <summary>
		/// Add-drills mode: shows sbAddDrills and the multi-option label, and hides OpenBut and
		/// sbRemoteBank on load.
		/// </summary>
		private bool remBankAdd = false;

		public event OpenPracticeHandler onPracticeOpen;
		public event OpenPractFilePathHandler onPract_Path_Open;
		public event RemoteRequestHandler RemoteRequest;
		/// <summary>
		/// Public flag that subscribers can set during an open event to stop the remaining selected
		/// practices from being opened.
		/// </summary>
		public bool CancelMultipleOpen=false;

		/// <summary>
		/// Constructeur
		/// </summary>
		/// <param name="IDBank">Id de la banque</param>
		public frmOuvrirPractList(long IDBank)
		{
			InitializeComponent();

			this.TopMost = true;

			dtvPractice = PracticeBanksDB.getPracticeBanksList();
			cmbBank.DisplayMember = "PB_Title";
			cmbBank.ValueMember = "PB_ID";
			cmbBank.DataSource = dtvPractice;
			// The bank asked for, when it exists, is selected and recorded as current and last used.
			if (PracticeBanksDB.validatePracticeBank(IDBank))
				cmbBank.SelectedValue = IDBank;

			ColumnsWidth = new ColumnWidthInfo[1];
			//&& restauration des largeurs de colonnes
			ColumnWidthInfo col = new ColumnWidthInfo();
			// Each width falls back to its default string when no preference is stored, for
			// example "110" for the title column.
			col.title = int.Parse(UtilsPref.getUserPref("frmOuvrirPractList.title.width", "110").ToString());
			col.modDate = int.Parse(UtilsPref.getUserPref("frmOuvrirPractList.modDate.width", "60").ToString());
			col.creatDate = int.Parse(UtilsPref.getUserPref("frmOuvrirPractList.creatDate.width", "60").ToString());
			col.numDrills = int.Parse(UtilsPref.getUserPref("frmOuvrirPractList.numDrills.width", "30").ToString());
			col.subSport = int.Parse(UtilsPref.getUserPref("frmOuvrirPractList.subSport.width", "80").ToString());
			ColumnsWidth[0] = col;

			// Clamped to 10, matching each column's MinWidth, so a stored 4 becomes 10 while a
			// stored 150 is kept.
			colTitle.Width = Math.Max(ColumnsWidth[0].title, 10);
			colDateSaved.Width = Math.Max(ColumnsWidth[0].modDate, 10);
			colDateCreat.Width = Math.Max(ColumnsWidth[0].creatDate, 10);
			colNBDrills.Width = Math.Max(ColumnsWidth[0].numDrills, 10);
			colSubSport.Width = Math.Max(ColumnsWidth[0].subSport, 10);

			// This static subscription is removed when the form closes.
			BigBoss.mainSportChangedEvent += new System.EventHandler(this.BigBoss_SportChanged);

			// Pumps pending window messages before the constructor returns.
			Application.DoEvents();
		}
        public frmOuvrirPractList(long IDBank, bool RemBankAdd):this(IDBank)
        {
			// Runs after the base constructor, but before Load, which is the first place the flag
			// is read.
			remBankAdd = RemBankAdd;
		}
		#region Contrôles windowes

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        protected override void Dispose( bool disposing )
		{
			// Widths are saved only on the disposing path, so the next instance starts from the
			// last sizes the user left.
			if( disposing )
			{
				// sauve les calibres
				UtilsPref.setUserPref("frmOuvrirPractList.title.width", colTitle.Width);
				UtilsPref.setUserPref("frmOuvrirPractList.modDate.width", colDateSaved.Width);
				UtilsPref.setUserPref("frmOuvrirPractList.creatDate.width", colDateCreat.Width);
				UtilsPref.setUserPref("frmOuvrirPractList.numDrills.width", colNBDrills.Width);
				UtilsPref.setUserPref("frmOuvrirPractList.subSport.width", colSubSport.Width);

				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Code généré par le Concepteur Windows Form
		/// <summary>
		/// Méthode requise pour la prise en charge du concepteur - ne modifiez pas
		/// le contenu de cette méthode avec l'éditeur de code.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmOuvrirPractList));
			this.ToolTip1 = new System.Windows.Forms.ToolTip();
			this.PractList = new DevExpress.XtraGrid.GridControl();
			this.dvPractList = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colTitle = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colNBDrills = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDateSaved = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDateCreat = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colSubSport = new DevExpress.XtraGrid.Columns.GridColumn();
			this.CancelBut = new DevExpress.XtraEditors.SimpleButton();
			this.OpenBut = new DevExpress.XtraEditors.SimpleButton();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.cmbBank = new System.Windows.Forms.ComboBox();
			this.gcHeaderGroup = new DevExpress.XtraEditors.GroupControl();
			this.rgSportSelect = new DevExpress.XtraEditors.RadioGroup();
			this.sbRemoteBank = new DevExpress.XtraEditors.SimpleButton();
			this.PreviewDrill = new DevExpress.XtraEditors.SimpleButton();
			this.pcLblMulti = new DevExpress.XtraEditors.PanelControl();
			this.lblMultiOpt = new DevExpress.XtraEditors.LabelControl();
			this.sbAddDrills = new DevExpress.XtraEditors.SimpleButton();
			this.panelControl1 = new DevExpress.XtraEditors.PanelControl();

			((System.ComponentModel.ISupportInitialize)(this.PractList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dvPractList)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.gcHeaderGroup)).BeginInit();
			this.gcHeaderGroup.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.rgSportSelect.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pcLblMulti)).BeginInit();
			this.pcLblMulti.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).BeginInit();
			this.panelControl1.SuspendLayout();
			this.SuspendLayout();
			// 
			// PractList
			// 
			resources.ApplyResources(this.PractList, "PractList");
			this.PractList.LookAndFeel.UseDefaultLookAndFeel = false;
			this.PractList.LookAndFeel.UseWindowsXPTheme = true;
			this.PractList.MainView = this.dvPractList;
			this.PractList.Name = "PractList";
			this.PractList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
																																				this.dvPractList});
			this.PractList.MouseDown += new System.Windows.Forms.MouseEventHandler(this.PractList_MouseDown);
			// 
			// dvPractList
			// 
			this.dvPractList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
																																											 this.colTitle,
																																											 this.colNBDrills,
																																											 this.colDateSaved,
																																											 this.colDateCreat,
																																											 this.colSubSport});
			this.dvPractList.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.dvPractList.GridControl = this.PractList;
			this.dvPractList.Name = "dvPractList";
			this.dvPractList.OptionsBehavior.Editable = false;
			this.dvPractList.OptionsCustomization.AllowColumnMoving = false;
			this.dvPractList.OptionsCustomization.AllowFilter = false;
			this.dvPractList.OptionsCustomization.AllowGroup = false;
			this.dvPractList.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.dvPractList.OptionsView.ShowGroupPanel = false;
			this.dvPractList.OptionsView.ShowHorzLines = false;
			this.dvPractList.OptionsView.ShowIndicator = false;
			this.dvPractList.OptionsView.ShowVertLines = false;
			this.dvPractList.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
			this.dvPractList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.dvPractList_FocusedRowChanged);
			// 
			// colTitle
			// 
			resources.ApplyResources(this.colTitle, "colTitle");
			this.colTitle.FieldName = "PR_Title";
			this.colTitle.MinWidth = 10;
			this.colTitle.Name = "colTitle";
			// 
			// colNBDrills
			// 
			resources.ApplyResources(this.colNBDrills, "colNBDrills");
			this.colNBDrills.FieldName = "PR_NBDrills";
			this.colNBDrills.MinWidth = 10;
			this.colNBDrills.Name = "colNBDrills";
			// 
			// colDateSaved
			// 
			resources.ApplyResources(this.colDateSaved, "colDateSaved");
			this.colDateSaved.FieldName = "PR_DateModification";
			this.colDateSaved.MinWidth = 10;
			this.colDateSaved.Name = "colDateSaved";
			// 
			// colDateCreat
			// 
			resources.ApplyResources(this.colDateCreat, "colDateCreat");
			this.colDateCreat.FieldName = "PR_DateCreation";
			this.colDateCreat.MinWidth = 10;
			this.colDateCreat.Name = "colDateCreat";
			// 
			// colSubSport
			// 
			resources.ApplyResources(this.colSubSport, "colSubSport");
			this.colSubSport.FieldName = "SS_ID";
			this.colSubSport.MinWidth = 10;
			this.colSubSport.Name = "colSubSport";
			// 
			// CancelBut
			// 
			this.CancelBut.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.CancelBut.Image = ((System.Drawing.Image)(resources.GetObject("CancelBut.Image")));
			resources.ApplyResources(this.CancelBut, "CancelBut");
			this.CancelBut.LookAndFeel.UseDefaultLookAndFeel = false;
			this.CancelBut.LookAndFeel.UseWindowsXPTheme = true;
			this.CancelBut.Name = "CancelBut";
			this.CancelBut.Click += new System.EventHandler(this.CancelBut_Click);
			// 
			// OpenBut
			// 
			this.OpenBut.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.OpenBut.Appearance.Options.UseFont = true;
			this.OpenBut.Image = ((System.Drawing.Image)(resources.GetObject("OpenBut.Image")));
			resources.ApplyResources(this.OpenBut, "OpenBut");
			this.OpenBut.LookAndFeel.UseDefaultLookAndFeel = false;
			this.OpenBut.LookAndFeel.UseWindowsXPTheme = true;
			this.OpenBut.Name = "OpenBut";
			this.OpenBut.Click += new System.EventHandler(this.OpenBut_Click);
			// 
			// groupControl1
			// 
			this.groupControl1.Controls.Add(this.cmbBank);
			resources.ApplyResources(this.groupControl1, "groupControl1");
			this.groupControl1.LookAndFeel.UseDefaultLookAndFeel = false;
			this.groupControl1.LookAndFeel.UseWindowsXPTheme = true;
			this.groupControl1.Name = "groupControl1";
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
			// gcHeaderGroup
			// 
			this.gcHeaderGroup.Controls.Add(this.rgSportSelect);
			resources.ApplyResources(this.gcHeaderGroup, "gcHeaderGroup");
			this.gcHeaderGroup.LookAndFeel.UseDefaultLookAndFeel = false;
			this.gcHeaderGroup.LookAndFeel.UseWindowsXPTheme = true;
			this.gcHeaderGroup.Name = "gcHeaderGroup";
			// 
			// rgSportSelect
			// 
			resources.ApplyResources(this.rgSportSelect, "rgSportSelect");
			this.rgSportSelect.Name = "rgSportSelect";
			this.rgSportSelect.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgSportSelect.Properties.Appearance.Options.UseBackColor = true;
			this.rgSportSelect.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rgSportSelect.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
																																					   new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgSportSelect.Properties.Items"))), resources.GetString("rgSportSelect.Properties.Items1")),
																																					   new DevExpress.XtraEditors.Controls.RadioGroupItem(((object)(resources.GetObject("rgSportSelect.Properties.Items2"))), resources.GetString("rgSportSelect.Properties.Items3"))});
			this.rgSportSelect.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.rgSportSelect.Properties.LookAndFeel.UseWindowsXPTheme = true;
			this.rgSportSelect.SelectedIndexChanged += new System.EventHandler(this.rgSportSelect_SelectedIndexChanged);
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
			// PreviewDrill
			// 
			this.PreviewDrill.Image = ((System.Drawing.Image)(resources.GetObject("PreviewDrill.Image")));
			resources.ApplyResources(this.PreviewDrill, "PreviewDrill");
			this.PreviewDrill.LookAndFeel.UseDefaultLookAndFeel = false;
			this.PreviewDrill.LookAndFeel.UseWindowsXPTheme = true;
			this.PreviewDrill.Name = "PreviewDrill";
			this.PreviewDrill.Click += new System.EventHandler(this.PreviewDrill_Click);
			// 
			// pcLblMulti
			// 
			this.pcLblMulti.Controls.Add(this.lblMultiOpt);
			resources.ApplyResources(this.pcLblMulti, "pcLblMulti");
			this.pcLblMulti.LookAndFeel.UseDefaultLookAndFeel = false;
			this.pcLblMulti.LookAndFeel.UseWindowsXPTheme = true;
			this.pcLblMulti.Name = "pcLblMulti";
			// 
			// lblMultiOpt
			// 
			this.lblMultiOpt.Appearance.BackColor = System.Drawing.SystemColors.ControlLight;
			this.lblMultiOpt.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((Byte)(0)));
			this.lblMultiOpt.Appearance.ForeColor = System.Drawing.Color.Black;
			this.lblMultiOpt.Appearance.Options.UseBackColor = true;
			this.lblMultiOpt.Appearance.Options.UseFont = true;
			this.lblMultiOpt.Appearance.Options.UseForeColor = true;
			this.lblMultiOpt.Appearance.Options.UseTextOptions = true;
			this.lblMultiOpt.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Center;
			this.lblMultiOpt.Appearance.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Center;
			resources.ApplyResources(this.lblMultiOpt, "lblMultiOpt");
			this.lblMultiOpt.LookAndFeel.UseDefaultLookAndFeel = false;
			this.lblMultiOpt.LookAndFeel.UseWindowsXPTheme = true;
			this.lblMultiOpt.Name = "lblMultiOpt";
			// 
			// sbAddDrills
			// 
			this.sbAddDrills.Appearance.Options.UseTextOptions = true;
			this.sbAddDrills.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
			this.sbAddDrills.Image = ((System.Drawing.Image)(resources.GetObject("sbAddDrills.Image")));
			resources.ApplyResources(this.sbAddDrills, "sbAddDrills");
			this.sbAddDrills.LookAndFeel.UseDefaultLookAndFeel = false;
			this.sbAddDrills.LookAndFeel.UseWindowsXPTheme = true;
			this.sbAddDrills.Name = "sbAddDrills";
			this.sbAddDrills.Click += new System.EventHandler(this.sbAddDrills_Click);
			// 
			// panelControl1
			// 
			this.panelControl1.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.panelControl1.Controls.Add(this.gcHeaderGroup);
			this.panelControl1.Controls.Add(this.sbRemoteBank);
			resources.ApplyResources(this.panelControl1, "panelControl1");
			this.panelControl1.LookAndFeel.UseDefaultLookAndFeel = false;
			this.panelControl1.LookAndFeel.UseWindowsXPTheme = true;
			this.panelControl1.Name = "panelControl1";
			// 
			// frmOuvrirPractList
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.panelControl1);
			this.Controls.Add(this.PreviewDrill);
			this.Controls.Add(this.groupControl1);
			this.Controls.Add(this.OpenBut);
			this.Controls.Add(this.CancelBut);
			this.Controls.Add(this.PractList);
			this.Controls.Add(this.sbAddDrills);
			this.Controls.Add(this.pcLblMulti);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MinimizeBox = false;
			this.Name = "frmOuvrirPractList";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Closed += new System.EventHandler(this.frmOuvrirPractList_Closed);
			this.Load += new System.EventHandler(this.frmOuvrirPractList_Load);
			((System.ComponentModel.ISupportInitialize)(this.PractList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dvPractList)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.gcHeaderGroup)).EndInit();
			this.gcHeaderGroup.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.rgSportSelect.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pcLblMulti)).EndInit();
			this.pcLblMulti.ResumeLayout(false);
			this.pcLblMulti.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.panelControl1)).EndInit();
			this.panelControl1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmOuvrirPractList_Load(object sender, System.EventArgs e)
		{
			// Restores the form's saved position before anything else is shown.
			GlobalPrefs.setFormLocation(this);

			if(remBankAdd)
            {
				pcLblMulti.Visible = true;
				sbAddDrills.Visible = true;
				OpenBut.Visible = false;
				sbRemoteBank.Visible = false;
            }

			Application.DoEvents();

			int i = 0;
			// The Pro edition leaves i at 0, so only other editions with more than one bank get
			// the bank selection dialog.
			if(!BigBoss.ProEdition)
			{
				i = cmbBank.Items.Count;
			}

			// devrait etre inutile, mais bon
			this.DialogResult = DialogResult.OK;

			// With two or more banks in a non-Pro edition, cancelling that dialog sets this form's
			// result to Cancel.
			if (i > 1)
			{
				frmPracticeBankSelect BankSelForm = new frmPracticeBankSelect();
				if (BankSelForm.ShowDialog() == DialogResult.Cancel)
				{
					this.DialogResult =DialogResult.Cancel;
				}
				BankSelForm.Dispose();
			}

			rgSportSelect.Properties.Items[0].Description = SportStrings.GetSubSportString(QuabelixVersion.progSport.SubSport);
			rgSportSelect.Properties.Items[1].Description = SportStrings.GetSubSportString("AllSports");
			// Selecting item 1 (all sports) makes rgSportSelect_SelectedIndexChanged clear
			// filterSport and reload the grid unfiltered.
			rgSportSelect.SelectedIndex = 1;

			// Only the Pro edition may switch between the current sport and all sports.
			if(BigBoss.ProEdition)
			{
				this.gcHeaderGroup.Text = Practices_Ressource.getStringValue("frmDeletePract.ProHeaderTitle.text");
				this.rgSportSelect.Enabled = true;
			}
			else
			{
				this.gcHeaderGroup.Text = Practices_Ressource.getStringValue("frmDeletePract.StandardHeaderTitle.text");
				this.rgSportSelect.Enabled = false;
			}
		}

		private void frmOuvrirPractList_Closed(object sender, System.EventArgs e)
		{
            GlobalPrefs.saveFormConfig(this);
			BigBoss.mainSportChangedEvent -= new System.EventHandler(this.BigBoss_SportChanged);
			Application.DoEvents();
		}
		#endregion

		#region Gestion affichage du sport

		/// <summary>
		/// Fonction appelée lorsque le sport principal de la banque change à l'extérieur de la form
		/// </summary>
		private void BigBoss_SportChanged(object sender, System.EventArgs e)
		{
			// Item 0's caption follows the new sub-sport even while "all sports" is selected.
			rgSportSelect.Properties.Items[0].Description = SportStrings.GetSubSportString(QuabelixVersion.progSport.SubSport);
			if (SportFilter)
			{
				filterSport = QuabelixVersion.progSport.SubSport.ToString();
			}
			else
			{
				filterSport = "";
			}

			// Reloads only when a bank is selected; with an empty bank list SelectedIndex is -1
			// and the grid is left as is.
			if (cmbBank.SelectedIndex >= 0)
			{
				DataView dtv = PracticeBanksDB.getPracticesList(long.Parse(cmbBank.SelectedValue.ToString()), filterSport);
				dtv.AllowNew = false;
				PractList.DataSource = dtv;
			}
		}

		/// <summary>
		/// Fonction appelée lorsqu'on change le filtre sports
		/// </summary>
		private void rgSportSelect_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Index 0 filters on the program's current sub-sport, index 1 sends an empty filter
			// for all sports.
			SportFilter = (rgSportSelect.SelectedIndex == 0);

			if (SportFilter)
			{
				filterSport = QuabelixVersion.progSport.SubSport.ToString();
			}
			else
			{
				filterSport = "";
			}

			if (cmbBank.SelectedIndex >= 0)
			{
				System.Data.DataView dtv = PracticeBanksDB.getPracticesList(long.Parse(cmbBank.SelectedValue.ToString()), filterSport);
				// New rows are disabled on the view so the grid shows no append row.
				dtv.AllowNew = false;
				PractList.DataSource = dtv;
			}
		}
		#endregion

        #region Fonctions

        private void OpenBut_Click(object sender, System.EventArgs e)
        {
			CancelMultipleOpen=false;
			// open if selection
			if (dvPractList.SelectedRowsCount > 0)
			{
				this.Cursor = Cursors.WaitCursor;
				PractList.Enabled = false;
				sbAddDrills.Enabled = false;
				OpenBut.Enabled=false;
				CancelBut.Enabled=false;
				// Countdown of practices still to open; with three selected rows the handlers
				// receive 3 as the total and then 2, 1 and 0 as remaining.
				int selectedRowsCount = dvPractList.SelectedRowsCount;
				// In add-drills mode the form hides before any practice is read; otherwise it
				// hides after the first read.
				if (remBankAdd)
                {
					this.Hide();
				}
				foreach (int selectedRowHandle in dvPractList.GetSelectedRows())
				{
					DataRow DR = dvPractList.GetDataRow(selectedRowHandle);
					// Every selected practice overwrites seance, so getResult returns the last one
					// opened.
					seance = PracticeBanksDB.readPractice(long.Parse(DR["PR_ID"].ToString()), false);
					if (!remBankAdd)
                    {
						this.Visible = false;
					}

					selectedRowsCount--;

					if (onPracticeOpen != null)
					{
						// le Why ? : Raise the event for those interested
						onPracticeOpen(seance);
					}

					if (onPract_Path_Open != null)
					{
						//Raise the event for those interested
						onPract_Path_Open(seance, dvPractList.SelectedRowsCount, selectedRowsCount);
					}
					// Sends a final (null, 0, 0) notification so path subscribers learn the batch
					// stopped early.
					if(CancelMultipleOpen)
                    {
						if (onPract_Path_Open != null)
						{
							//Raise the event for those interested
							onPract_Path_Open(null, 0, 0);
						}
						break;
					}
				}
				// Controls come back only outside add-drills mode, just before the form closes
				// either way.
				OpenBut.Enabled = !remBankAdd;
				CancelBut.Enabled = !remBankAdd;
				PractList.Enabled = !remBankAdd;
				this.Cursor = Cursors.Default;
				Close();
			}
        }

        private void CancelBut_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void cmbBank_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if (cmbBank.SelectedIndex >= 0)
			{
				// Reloads the grid for the chosen bank with the current sport filter.
				System.Data.DataView dtv = PracticeBanksDB.getPracticesList(int.Parse(cmbBank.SelectedValue.ToString()), filterSport);
				dtv.AllowNew = false;
				PractList.DataSource = dtv;

				BigBoss.CurrentPracticeBankID = long.Parse(cmbBank.SelectedValue.ToString());
				PracticesPrefs.LastPracticeBankID = BigBoss.CurrentPracticeBankID;
			}
		}

		#endregion

		#region Control Evenements

		private void dvPractList_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			// Open, add and preview are enabled only while at least one row is selected.
			OpenBut.Enabled = dvPractList.SelectedRowsCount > 0;
			sbAddDrills.Enabled = dvPractList.SelectedRowsCount > 0;
			PreviewDrill.Enabled = dvPractList.SelectedRowsCount > 0;
		}

		private void PractList_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A left double-click on the grid acts like the open button.
			if (e.Clicks>1 && e.Button == System.Windows.Forms.MouseButtons.Left)
			{
				OpenBut_Click(this, new System.EventArgs());
			}
		}
        #endregion

        /// <summary>
        /// Passes straight through to the grid's multi-select option, which decides whether
        /// OpenBut_Click can loop over several rows.
        /// </summary>
        public bool MultiSelect
        {
			set
            {
				this.dvPractList.OptionsSelection.MultiSelect = value;
			}
			get
            {
				return this.dvPractList.OptionsSelection.MultiSelect;
			}
		}
		public SeanceEntrainement getResult()
        {
			return seance;
        }

		private void PreviewDrill_Click(object sender, System.EventArgs e)
		{
			// Outside the Pro edition the preview is refused with a message and nothing is read.
			if (!BigBoss.ProEdition)
			{
				MessageBox.Show(QuabeLix.Practices.Practices_Ressource.getStringValue("frmPracticeDBTransfer.ProRequiredError.text"), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
				return;
			}

			// open if selection
			if (dvPractList.SelectedRowsCount > 0)
			{
				// Previews the focused row only, even when several rows are selected, and replaces
				// seance with it.
				DataRow DR = dvPractList.GetDataRow(dvPractList.FocusedRowHandle);
				seance = PracticeBanksDB.readPractice(long.Parse(DR["PR_ID"].ToString()));

				QuabeLix.Practices.Forms.frmPracticePreview Fprw = new QuabeLix.Practices.Forms.frmPracticePreview(seance);
				Fprw.ShowDialog();
				Fprw.Dispose();

			}
		}

        private void sbAddDrills_Click(object sender, EventArgs e)
        {
			// Adding drills follows the same path as opening, and remBankAdd decides how the form
			// hides and which controls come back.
			OpenBut_Click(null, new System.EventArgs());
		}

        private void sbRemoteBank_Click(object sender, EventArgs e)
        {
            // Passes the form's top-left corner and false to the subscriber; nothing happens if no
            // one is subscribed.
            if (RemoteRequest != null)
            {
                //Raise the event for those interested
                RemoteRequest(new Point(this.Left,this.Top),false);
            }
        }
    }
}
