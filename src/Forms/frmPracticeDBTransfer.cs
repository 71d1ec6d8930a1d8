/*
 * Shows two practice banks side by side and copies or moves selected practices from one bank to
 * the other. The constructor binds both bank combos, restores the saved grid column widths and
 * subscribes to the main application's sport-change event. Load then picks two different banks.
 * Combo changes, the sport radio group and sport changes all reload the grids through
 * DBName1Refresh and DBName2Refresh, which read practices from PracticeBanksDB filtered by
 * filterSport. Move_Copy_Up_DownDrill does the transfers, asking what to do when a practice
 * collides with one in the target bank. Closed unsubscribes from the event, and Dispose writes the
 * column widths back to user prefs.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Data.OleDb;
using QuabeLix.DrawTools.Draw;
using QuabeLix.Version;
using QuabeLix.Utils;
using QuabeLix.Exceptions;

namespace QuabeLix.Practices.Forms
{
	public class frmPracticeDBTransfer : System.Windows.Forms.Form
	{

		/// <summary>
		/// Stays false until the constructor finishes, so the SelectedIndexChanged handlers ignore
		/// the events raised while the combos get their DataSource.
		/// </summary>
		private bool InitStatusDone;
		/// <summary>
		/// Passed to getPracticesList. rgSportSelect_SelectedIndexChanged and BigBoss_SportChanged
		/// set it to the current sub-sport when SportFilter is on, and to "" when it is off.
		/// </summary>
		private string filterSport = QuabelixVersion.progSport.SubSport.ToString();
		/// <summary>
		/// True only while the first radio item, the current sub-sport, is selected.
		/// </summary>
		private bool SportFilter;
		/// <summary>
		/// Widths of the five columns of one grid. Entry 0 of ColumnsWidth is the upper grid and
		/// entry 1 is the lower grid.
		/// </summary>
		private struct ColumnWidthInfo
		{
			public int title;
			public int modDate;
			public int creatDate;
			public int numDrills;
			public int subSport;
		}

		private ColumnWidthInfo[] ColumnsWidth;

		/// <summary>
		/// The last index each combo accepted. When the user picks the same bank in both combos,
		/// the combo is put back to this value. It stays -1 until a selection is accepted.
		/// </summary>
		int UpperBankSelect = -1;
		int LowerBankSelect = -1;

		#region " Windows Form Designer generated code "
		public frmPracticeDBTransfer() :
				base()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();

			// Keeps this dialog above the other windows of the application.
			TopMost = true;

			//Set the Drill Name boxes to blank
			this.Db2NumOfDrillsBox.Text = "";
			this.Db1NumOfDrillsBox.Text = "";

			// Each combo is bound to its own view field. If both combos shared one view, they
			// would share one binding position and always select the same bank.
			dtvBankPractice1 = PracticeBanksDB.getPracticeBanksList();
			dtvBankPractice2 = PracticeBanksDB.getPracticeBanksList();

			// With ValueMember PB_ID, SelectedValue is the bank ID, which later code parses with
			// long.Parse.
			DBName1.ValueMember = "PB_ID";
			DBName1.DisplayMember = "PB_Title";
			dtvBankPractice1.Sort = "PB_Title";
			DBName1.DataSource = dtvBankPractice1;
			DBName2.ValueMember = "PB_ID";
			DBName2.DisplayMember = "PB_Title";
			dtvBankPractice2.Sort = "PB_Title";
			DBName2.DataSource = dtvBankPractice2;

			//Load column size
			ColumnsWidth = new ColumnWidthInfo[2];
			// Keys with the suffix 2 belong to the lower grid. The defaults are 110/60/60/30/80. A
			// stored value that is not an integer makes int.Parse throw here.
			ColumnsWidth[0].title = int.Parse(UtilsPref.getUserPref("frmPracticeDBTransfer.title.width", "110").ToString());
			ColumnsWidth[0].modDate = int.Parse(UtilsPref.getUserPref("frmPracticeDBTransfer.modDate.width", "60").ToString());
			ColumnsWidth[0].creatDate = int.Parse(UtilsPref.getUserPref("frmPracticeDBTransfer.creatDate.width", "60").ToString());
			ColumnsWidth[0].numDrills = int.Parse(UtilsPref.getUserPref("frmPracticeDBTransfer.numDrills.width", "30").ToString());
			ColumnsWidth[0].subSport = int.Parse(UtilsPref.getUserPref("frmPracticeDBTransfer.subSport.width", "80").ToString());
			ColumnsWidth[1].title = int.Parse(UtilsPref.getUserPref("frmPracticeDBTransfer.title2.width", "110").ToString());
			ColumnsWidth[1].modDate = int.Parse(UtilsPref.getUserPref("frmPracticeDBTransfer.modDate2.width", "60").ToString());
			ColumnsWidth[1].creatDate = int.Parse(UtilsPref.getUserPref("frmPracticeDBTransfer.creatDate2.width", "60").ToString());
			ColumnsWidth[1].numDrills = int.Parse(UtilsPref.getUserPref("frmPracticeDBTransfer.numDrills2.width", "30").ToString());
			ColumnsWidth[1].subSport = int.Parse(UtilsPref.getUserPref("frmPracticeDBTransfer.subSport2.width", "80").ToString());

			// Clamps each width to the MinWidth of 10 that InitializeComponent gives every column.
			// For example, a stored 0 becomes 10.
			this.colTitle.Width = Math.Max(ColumnsWidth[0].title, 10);
			this.colDate.Width = Math.Max(ColumnsWidth[0].modDate, 10);
			this.colDateCreat.Width = Math.Max(ColumnsWidth[0].creatDate, 10);
			this.colNBDrills.Width = Math.Max(ColumnsWidth[0].numDrills, 10);
			this.colSubSport.Width = Math.Max(ColumnsWidth[0].subSport, 10);
			this.colTitle2.Width = Math.Max(ColumnsWidth[1].title, 10);
			this.colDateSaved2.Width = Math.Max(ColumnsWidth[1].modDate, 10);
			this.colDateCreat2.Width = Math.Max(ColumnsWidth[1].creatDate, 10);
			this.colNBDrills2.Width = Math.Max(ColumnsWidth[1].numDrills, 10);
			this.colSubSport2.Width = Math.Max(ColumnsWidth[1].subSport, 10);

			// The Activated handler has an empty body.
			Activated += frmPracticeDBTransfer_Activated;

			//Disable copy-move controls
			this.CopyDown.Enabled = false;
			// The transfer buttons start off. The MouseUp handlers of the grids turn them on once
			// rows are selected.
			this.MoveDown.Enabled = false;
			this.MoveUp.Enabled = false;
			this.CopyUp.Enabled = false;
			//************************************************************
			App_Manager.BigBoss.mainSportChangedEvent += BigBoss_SportChanged;

			//************************************************************
			InitStatusDone = true;

		}

		//Form overrides dispose to clean up the component list.
		protected override void Dispose(bool disposing)
		{
			// Widths are saved only on an explicit Dispose, not from the finalizer. They use the
			// same keys the constructor reads, so the widths survive between sessions.
			if (disposing)
			{
				UtilsPref.setUserPref("frmPracticeDBTransfer.title.width", this.colTitle.Width);
				UtilsPref.setUserPref("frmPracticeDBTransfer.modDate.width", this.colDate.Width);
				UtilsPref.setUserPref("frmPracticeDBTransfer.creatDate.width", this.colDateCreat.Width);
				UtilsPref.setUserPref("frmPracticeDBTransfer.numDrills.width", this.colNBDrills.Width);
				UtilsPref.setUserPref("frmPracticeDBTransfer.subSport.width", this.colSubSport.Width);
				UtilsPref.setUserPref("frmPracticeDBTransfer.title2.width", this.colTitle2.Width);
				UtilsPref.setUserPref("frmPracticeDBTransfer.modDate2.width", this.colDateSaved2.Width);
				UtilsPref.setUserPref("frmPracticeDBTransfer.creatDate2.width", this.colDateCreat2.Width);
				UtilsPref.setUserPref("frmPracticeDBTransfer.numDrills2.width", this.colNBDrills2.Width);
				UtilsPref.setUserPref("frmPracticeDBTransfer.subSport2.width", this.colSubSport2.Width);


				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		//NOTE: The following procedure is required by the Windows Form Designer
		//It can be modified using the Windows Form Designer.
		//Do not modify it using the code editor.
		private System.Windows.Forms.PictureBox _Image1_5;
		private System.Windows.Forms.PictureBox _Image1_6;
		private System.Windows.Forms.Label MainLabel;
		private System.Windows.Forms.PictureBox _Image1_1;
		private System.Windows.Forms.PictureBox _Image1_2;
		private System.Windows.Forms.PictureBox _Image1_3;
		private System.Windows.Forms.PictureBox _Image1_4;
		private System.Windows.Forms.ToolTip ToolTip1;
		private System.Windows.Forms.TextBox Db2NumOfDrillsBox;
		private System.Windows.Forms.TextBox Db1NumOfDrillsBox;
		private System.Windows.Forms.Panel Frame1;
		private System.Windows.Forms.RadioButton DoubleMove;
		private System.Windows.Forms.RadioButton DoubleCopy;
		private System.Windows.Forms.PictureBox _Image1_0;
		private System.Windows.Forms.PictureBox _Image1_7;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn5;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn6;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn7;
		private System.Windows.Forms.DataGridTextBoxColumn dataGridTextBoxColumn8;
		private System.Data.DataView dtvBankPractice1;
		private System.Data.DataView dtvBankPractice2;
		private DevExpress.XtraGrid.GridControl DrillList1;
		private DevExpress.XtraGrid.Columns.GridColumn colTitle;
		private DevExpress.XtraGrid.Views.Grid.GridView dvDrillList1;
		private DevExpress.XtraGrid.GridControl DrillList2;
		private DevExpress.XtraGrid.Views.Grid.GridView dvDrillList2;
		private DevExpress.XtraGrid.Columns.GridColumn colDate;
		private DevExpress.XtraGrid.Columns.GridColumn colNBDrills;
		private DevExpress.XtraGrid.Columns.GridColumn colDateSaved2;
		private DevExpress.XtraGrid.Columns.GridColumn colNBDrills2;
		private DevExpress.XtraGrid.Columns.GridColumn colTitle2;
		private DevExpress.XtraEditors.SimpleButton CopyDown;
		private DevExpress.XtraEditors.SimpleButton MoveDown;
		private DevExpress.XtraEditors.SimpleButton MoveUp;
		private DevExpress.XtraEditors.SimpleButton CopyUp;
		private DevExpress.XtraEditors.GroupControl DBNameGroup1;
		private System.Windows.Forms.ComboBox DBName1;
		private DevExpress.XtraEditors.GroupControl DBNameGroup2;
		private System.Windows.Forms.ComboBox DBName2;
		private DevExpress.XtraEditors.SimpleButton _PreviewDrill_1;
		private DevExpress.XtraEditors.RadioGroup rgSportSelect;
		private DevExpress.XtraEditors.ProgressBarControl progressBar1;
		private DevExpress.XtraEditors.SimpleButton _PreviewDrill_2;
		private DevExpress.XtraEditors.SimpleButton Done;
		private DevExpress.XtraGrid.Columns.GridColumn colSubSport;
		private DevExpress.XtraGrid.Columns.GridColumn colSubSport2;
		private DevExpress.XtraGrid.Columns.GridColumn colDateCreat;
		private DevExpress.XtraGrid.Columns.GridColumn colDateCreat2;

		/// <summary>
		/// Both grids allow multi-select and no editing. DoubleCopy starts checked. Done returns
		/// Cancel and is the form's CancelButton, so Escape closes the dialog too.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPracticeDBTransfer));
			this._Image1_5 = new System.Windows.Forms.PictureBox();
			this._Image1_6 = new System.Windows.Forms.PictureBox();
			this.MainLabel = new System.Windows.Forms.Label();
			this._Image1_1 = new System.Windows.Forms.PictureBox();
			this._Image1_2 = new System.Windows.Forms.PictureBox();
			this._Image1_3 = new System.Windows.Forms.PictureBox();
			this._Image1_4 = new System.Windows.Forms.PictureBox();
			this.ToolTip1 = new System.Windows.Forms.ToolTip();
			this.Db2NumOfDrillsBox = new System.Windows.Forms.TextBox();
			this.Db1NumOfDrillsBox = new System.Windows.Forms.TextBox();
			this.Frame1 = new System.Windows.Forms.Panel();
			this.DoubleMove = new System.Windows.Forms.RadioButton();
			this.DoubleCopy = new System.Windows.Forms.RadioButton();
			this._Image1_0 = new System.Windows.Forms.PictureBox();
			this._Image1_7 = new System.Windows.Forms.PictureBox();
			this.DrillList1 = new DevExpress.XtraGrid.GridControl();
			this.dvDrillList1 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colTitle = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDate = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDateCreat = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colNBDrills = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colSubSport = new DevExpress.XtraGrid.Columns.GridColumn();
			this.DrillList2 = new DevExpress.XtraGrid.GridControl();
			this.dvDrillList2 = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colTitle2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDateSaved2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colDateCreat2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colNBDrills2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colSubSport2 = new DevExpress.XtraGrid.Columns.GridColumn();
			this.DBNameGroup1 = new DevExpress.XtraEditors.GroupControl();
			this.DBName1 = new System.Windows.Forms.ComboBox();
			this.DBNameGroup2 = new DevExpress.XtraEditors.GroupControl();
			this.DBName2 = new System.Windows.Forms.ComboBox();
			this.CopyDown = new DevExpress.XtraEditors.SimpleButton();
			this.MoveDown = new DevExpress.XtraEditors.SimpleButton();
			this.MoveUp = new DevExpress.XtraEditors.SimpleButton();
			this.CopyUp = new DevExpress.XtraEditors.SimpleButton();
			this._PreviewDrill_1 = new DevExpress.XtraEditors.SimpleButton();
			this._PreviewDrill_2 = new DevExpress.XtraEditors.SimpleButton();
			this.rgSportSelect = new DevExpress.XtraEditors.RadioGroup();
			this.progressBar1 = new DevExpress.XtraEditors.ProgressBarControl();
			this.Done = new DevExpress.XtraEditors.SimpleButton();
			this.dataGridTextBoxColumn5 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn6 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn7 = new System.Windows.Forms.DataGridTextBoxColumn();
			this.dataGridTextBoxColumn8 = new System.Windows.Forms.DataGridTextBoxColumn();
			((System.ComponentModel.ISupportInitialize)this._Image1_5).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._Image1_6).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._Image1_1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._Image1_2).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._Image1_3).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._Image1_4).BeginInit();
			this.Frame1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this._Image1_0).BeginInit();
			((System.ComponentModel.ISupportInitialize)this._Image1_7).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.DrillList1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.dvDrillList1).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.DrillList2).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.dvDrillList2).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.DBNameGroup1).BeginInit();
			this.DBNameGroup1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.DBNameGroup2).BeginInit();
			this.DBNameGroup2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)this.rgSportSelect.Properties).BeginInit();
			((System.ComponentModel.ISupportInitialize)this.progressBar1.Properties).BeginInit();
			this.SuspendLayout();
			// 
			// _Image1_5
			// 
			this._Image1_5.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this._Image1_5, "_Image1_5");
			this._Image1_5.Name = "_Image1_5";
			this._Image1_5.TabStop = false;
			// 
			// _Image1_6
			// 
			this._Image1_6.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this._Image1_6, "_Image1_6");
			this._Image1_6.Name = "_Image1_6";
			this._Image1_6.TabStop = false;
			// 
			// MainLabel
			// 
			this.MainLabel.BackColor = System.Drawing.Color.Transparent;
			this.MainLabel.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.MainLabel, "MainLabel");
			this.MainLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			this.MainLabel.Name = "MainLabel";
			// 
			// _Image1_1
			// 
			this._Image1_1.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this._Image1_1, "_Image1_1");
			this._Image1_1.Name = "_Image1_1";
			this._Image1_1.TabStop = false;
			// 
			// _Image1_2
			// 
			this._Image1_2.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this._Image1_2, "_Image1_2");
			this._Image1_2.Name = "_Image1_2";
			this._Image1_2.TabStop = false;
			// 
			// _Image1_3
			// 
			this._Image1_3.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this._Image1_3, "_Image1_3");
			this._Image1_3.Name = "_Image1_3";
			this._Image1_3.TabStop = false;
			// 
			// _Image1_4
			// 
			this._Image1_4.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this._Image1_4, "_Image1_4");
			this._Image1_4.Name = "_Image1_4";
			this._Image1_4.TabStop = false;
			// 
			// Db2NumOfDrillsBox
			// 
			this.Db2NumOfDrillsBox.AcceptsReturn = true;
			this.Db2NumOfDrillsBox.BackColor = System.Drawing.SystemColors.Window;
			this.Db2NumOfDrillsBox.Cursor = System.Windows.Forms.Cursors.Arrow;
			resources.ApplyResources(this.Db2NumOfDrillsBox, "Db2NumOfDrillsBox");
			this.Db2NumOfDrillsBox.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Db2NumOfDrillsBox.Name = "Db2NumOfDrillsBox";
			this.Db2NumOfDrillsBox.ReadOnly = true;
			this.ToolTip1.SetToolTip(this.Db2NumOfDrillsBox, resources.GetString("Db2NumOfDrillsBox.ToolTip"));
			// 
			// Db1NumOfDrillsBox
			// 
			this.Db1NumOfDrillsBox.AcceptsReturn = true;
			this.Db1NumOfDrillsBox.BackColor = System.Drawing.SystemColors.Window;
			this.Db1NumOfDrillsBox.Cursor = System.Windows.Forms.Cursors.Arrow;
			resources.ApplyResources(this.Db1NumOfDrillsBox, "Db1NumOfDrillsBox");
			this.Db1NumOfDrillsBox.ForeColor = System.Drawing.SystemColors.WindowText;
			this.Db1NumOfDrillsBox.Name = "Db1NumOfDrillsBox";
			this.Db1NumOfDrillsBox.ReadOnly = true;
			this.ToolTip1.SetToolTip(this.Db1NumOfDrillsBox, resources.GetString("Db1NumOfDrillsBox.ToolTip"));
			// 
			// Frame1
			// 
			this.Frame1.BackColor = System.Drawing.SystemColors.Control;
			this.Frame1.Controls.Add(this.DoubleMove);
			this.Frame1.Controls.Add(this.DoubleCopy);
			this.Frame1.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.Frame1, "Frame1");
			this.Frame1.ForeColor = System.Drawing.SystemColors.ControlText;
			this.Frame1.Name = "Frame1";
			// 
			// DoubleMove
			// 
			this.DoubleMove.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleMove.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.DoubleMove, "DoubleMove");
			this.DoubleMove.ForeColor = System.Drawing.SystemColors.ControlText;
			this.DoubleMove.Name = "DoubleMove";
			this.DoubleMove.UseVisualStyleBackColor = false;
			// 
			// DoubleCopy
			// 
			this.DoubleCopy.BackColor = System.Drawing.SystemColors.Control;
			this.DoubleCopy.Checked = true;
			this.DoubleCopy.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this.DoubleCopy, "DoubleCopy");
			this.DoubleCopy.ForeColor = System.Drawing.SystemColors.ControlText;
			this.DoubleCopy.Name = "DoubleCopy";
			this.DoubleCopy.TabStop = true;
			this.DoubleCopy.UseVisualStyleBackColor = false;
			// 
			// _Image1_0
			// 
			this._Image1_0.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this._Image1_0, "_Image1_0");
			this._Image1_0.Name = "_Image1_0";
			this._Image1_0.TabStop = false;
			// 
			// _Image1_7
			// 
			this._Image1_7.Cursor = System.Windows.Forms.Cursors.Default;
			resources.ApplyResources(this._Image1_7, "_Image1_7");
			this._Image1_7.Name = "_Image1_7";
			this._Image1_7.TabStop = false;
			// 
			// DrillList1
			// 
			resources.ApplyResources(this.DrillList1, "DrillList1");
			this.DrillList1.LookAndFeel.UseDefaultLookAndFeel = false;
			this.DrillList1.LookAndFeel.UseWindowsXPTheme = true;
			this.DrillList1.MainView = this.dvDrillList1;
			this.DrillList1.Name = "DrillList1";
			this.DrillList1.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dvDrillList1});
			this.DrillList1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DrillList1_MouseDown);
			this.DrillList1.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DrillList1_MouseUp);
			// 
			// dvDrillList1
			// 
			this.dvDrillList1.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTitle,
            this.colDate,
            this.colDateCreat,
            this.colNBDrills,
            this.colSubSport});
			this.dvDrillList1.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.dvDrillList1.GridControl = this.DrillList1;
			this.dvDrillList1.Name = "dvDrillList1";
			this.dvDrillList1.OptionsBehavior.Editable = false;
			this.dvDrillList1.OptionsCustomization.AllowColumnMoving = false;
			this.dvDrillList1.OptionsCustomization.AllowFilter = false;
			this.dvDrillList1.OptionsCustomization.AllowGroup = false;
			this.dvDrillList1.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.dvDrillList1.OptionsSelection.MultiSelect = true;
			this.dvDrillList1.OptionsView.ShowGroupPanel = false;
			this.dvDrillList1.OptionsView.ShowHorzLines = false;
			this.dvDrillList1.OptionsView.ShowIndicator = false;
			this.dvDrillList1.OptionsView.ShowVertLines = false;
			this.dvDrillList1.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			// 
			// colTitle
			// 
			resources.ApplyResources(this.colTitle, "colTitle");
			this.colTitle.FieldName = "PR_Title";
			this.colTitle.MinWidth = 10;
			this.colTitle.Name = "colTitle";
			// 
			// colDate
			// 
			resources.ApplyResources(this.colDate, "colDate");
			this.colDate.FieldName = "PR_DateModification";
			this.colDate.MinWidth = 10;
			this.colDate.Name = "colDate";
			// 
			// colDateCreat
			// 
			resources.ApplyResources(this.colDateCreat, "colDateCreat");
			this.colDateCreat.FieldName = "PR_DateCreation";
			this.colDateCreat.MinWidth = 10;
			this.colDateCreat.Name = "colDateCreat";
			// 
			// colNBDrills
			// 
			resources.ApplyResources(this.colNBDrills, "colNBDrills");
			this.colNBDrills.FieldName = "PR_NBDrills";
			this.colNBDrills.MinWidth = 10;
			this.colNBDrills.Name = "colNBDrills";
			// 
			// colSubSport
			// 
			resources.ApplyResources(this.colSubSport, "colSubSport");
			this.colSubSport.FieldName = "SS_ID";
			this.colSubSport.MinWidth = 10;
			this.colSubSport.Name = "colSubSport";
			// 
			// DrillList2
			// 
			resources.ApplyResources(this.DrillList2, "DrillList2");
			this.DrillList2.LookAndFeel.UseDefaultLookAndFeel = false;
			this.DrillList2.LookAndFeel.UseWindowsXPTheme = true;
			this.DrillList2.MainView = this.dvDrillList2;
			this.DrillList2.Name = "DrillList2";
			this.DrillList2.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dvDrillList2});
			this.DrillList2.MouseDown += new System.Windows.Forms.MouseEventHandler(this.DrillList2_MouseDown);
			this.DrillList2.MouseUp += new System.Windows.Forms.MouseEventHandler(this.DrillList2_MouseUp);
			// 
			// dvDrillList2
			// 
			this.dvDrillList2.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTitle2,
            this.colDateSaved2,
            this.colDateCreat2,
            this.colNBDrills2,
            this.colSubSport2});
			this.dvDrillList2.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
			this.dvDrillList2.GridControl = this.DrillList2;
			this.dvDrillList2.Name = "dvDrillList2";
			this.dvDrillList2.OptionsBehavior.Editable = false;
			this.dvDrillList2.OptionsCustomization.AllowColumnMoving = false;
			this.dvDrillList2.OptionsCustomization.AllowFilter = false;
			this.dvDrillList2.OptionsCustomization.AllowGroup = false;
			this.dvDrillList2.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.dvDrillList2.OptionsSelection.MultiSelect = true;
			this.dvDrillList2.OptionsView.ShowGroupPanel = false;
			this.dvDrillList2.OptionsView.ShowHorzLines = false;
			this.dvDrillList2.OptionsView.ShowIndicator = false;
			this.dvDrillList2.OptionsView.ShowVertLines = false;
			this.dvDrillList2.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowAlways;
			// 
			// colTitle2
			// 
			resources.ApplyResources(this.colTitle2, "colTitle2");
			this.colTitle2.FieldName = "PR_Title";
			this.colTitle2.MinWidth = 10;
			this.colTitle2.Name = "colTitle2";
			// 
			// colDateSaved2
			// 
			resources.ApplyResources(this.colDateSaved2, "colDateSaved2");
			this.colDateSaved2.FieldName = "PR_DateModification";
			this.colDateSaved2.MinWidth = 10;
			this.colDateSaved2.Name = "colDateSaved2";
			// 
			// colDateCreat2
			// 
			resources.ApplyResources(this.colDateCreat2, "colDateCreat2");
			this.colDateCreat2.FieldName = "PR_DateCreation";
			this.colDateCreat2.MinWidth = 10;
			this.colDateCreat2.Name = "colDateCreat2";
			// 
			// colNBDrills2
			// 
			resources.ApplyResources(this.colNBDrills2, "colNBDrills2");
			this.colNBDrills2.FieldName = "PR_NBDrills";
			this.colNBDrills2.MinWidth = 10;
			this.colNBDrills2.Name = "colNBDrills2";
			// 
			// colSubSport2
			// 
			resources.ApplyResources(this.colSubSport2, "colSubSport2");
			this.colSubSport2.FieldName = "SS_ID";
			this.colSubSport2.MinWidth = 10;
			this.colSubSport2.Name = "colSubSport2";
			// 
			// DBNameGroup1
			// 
			this.DBNameGroup1.Controls.Add(this.DBName1);
			resources.ApplyResources(this.DBNameGroup1, "DBNameGroup1");
			this.DBNameGroup1.LookAndFeel.UseDefaultLookAndFeel = false;
			this.DBNameGroup1.LookAndFeel.UseWindowsXPTheme = true;
			this.DBNameGroup1.Name = "DBNameGroup1";
			// 
			// DBName1
			// 
			this.DBName1.BackColor = System.Drawing.SystemColors.Window;
			this.DBName1.Cursor = System.Windows.Forms.Cursors.Default;
			this.DBName1.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.DBName1, "DBName1");
			this.DBName1.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DBName1.Name = "DBName1";

			this.DBName1.SelectedIndexChanged += new System.EventHandler(this.DBName1_SelectedIndexChanged);
			// 
			// DBNameGroup2
			// 
			this.DBNameGroup2.Controls.Add(this.DBName2);
			resources.ApplyResources(this.DBNameGroup2, "DBNameGroup2");
			this.DBNameGroup2.LookAndFeel.UseDefaultLookAndFeel = false;
			this.DBNameGroup2.LookAndFeel.UseWindowsXPTheme = true;
			this.DBNameGroup2.Name = "DBNameGroup2";
			// 
			// DBName2
			// 
			this.DBName2.BackColor = System.Drawing.SystemColors.Window;
			this.DBName2.Cursor = System.Windows.Forms.Cursors.Default;
			this.DBName2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			resources.ApplyResources(this.DBName2, "DBName2");
			this.DBName2.ForeColor = System.Drawing.SystemColors.WindowText;
			this.DBName2.Name = "DBName2";

			this.DBName2.SelectedIndexChanged += new System.EventHandler(this.DBName2_SelectedIndexChanged);
			// 
			// CopyDown
			// 
			resources.ApplyResources(this.CopyDown, "CopyDown");
			this.CopyDown.LookAndFeel.UseDefaultLookAndFeel = false;
			this.CopyDown.LookAndFeel.UseWindowsXPTheme = true;
			this.CopyDown.Name = "CopyDown";
			this.CopyDown.Click += new System.EventHandler(this.CopyDown_Click);
			// 
			// MoveDown
			// 
			resources.ApplyResources(this.MoveDown, "MoveDown");
			this.MoveDown.LookAndFeel.UseDefaultLookAndFeel = false;
			this.MoveDown.LookAndFeel.UseWindowsXPTheme = true;
			this.MoveDown.Name = "MoveDown";
			this.MoveDown.Click += new System.EventHandler(this.MoveDown_Click);
			// 
			// MoveUp
			// 
			resources.ApplyResources(this.MoveUp, "MoveUp");
			this.MoveUp.LookAndFeel.UseDefaultLookAndFeel = false;
			this.MoveUp.LookAndFeel.UseWindowsXPTheme = true;
			this.MoveUp.Name = "MoveUp";
			this.MoveUp.Click += new System.EventHandler(this.MoveUp_Click);
			// 
			// CopyUp
			// 
			resources.ApplyResources(this.CopyUp, "CopyUp");
			this.CopyUp.LookAndFeel.UseDefaultLookAndFeel = false;
			this.CopyUp.LookAndFeel.UseWindowsXPTheme = true;
			this.CopyUp.Name = "CopyUp";
			this.CopyUp.Click += new System.EventHandler(this.CopyUp_Click);
			// 
			// _PreviewDrill_1
			// 
			this._PreviewDrill_1.Image = ((System.Drawing.Image)(resources.GetObject("_PreviewDrill_1.Image")));
			resources.ApplyResources(this._PreviewDrill_1, "_PreviewDrill_1");
			this._PreviewDrill_1.LookAndFeel.UseDefaultLookAndFeel = false;
			this._PreviewDrill_1.LookAndFeel.UseWindowsXPTheme = true;
			this._PreviewDrill_1.Name = "_PreviewDrill_1";
			this._PreviewDrill_1.Click += new System.EventHandler(this._PreviewDrill_1_Click);
			// 
			// _PreviewDrill_2
			// 
			this._PreviewDrill_2.Image = ((System.Drawing.Image)(resources.GetObject("_PreviewDrill_2.Image")));
			resources.ApplyResources(this._PreviewDrill_2, "_PreviewDrill_2");
			this._PreviewDrill_2.LookAndFeel.UseDefaultLookAndFeel = false;
			this._PreviewDrill_2.LookAndFeel.UseWindowsXPTheme = true;
			this._PreviewDrill_2.Name = "_PreviewDrill_2";
			this._PreviewDrill_2.Click += new System.EventHandler(this._PreviewDrill_2_Click);
			// 
			// rgSportSelect
			// 
			resources.ApplyResources(this.rgSportSelect, "rgSportSelect");
			this.rgSportSelect.Name = "rgSportSelect";
			this.rgSportSelect.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.rgSportSelect.Properties.Appearance.Options.UseBackColor = true;
			this.rgSportSelect.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
			this.rgSportSelect.Properties.Items.AddRange(new DevExpress.XtraEditors.Controls.RadioGroupItem[] {
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgSportSelect.Properties.Items"), resources.GetString("rgSportSelect.Properties.Items1")),
            new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgSportSelect.Properties.Items2"), resources.GetString("rgSportSelect.Properties.Items3"))});
			this.rgSportSelect.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.rgSportSelect.Properties.LookAndFeel.UseWindowsXPTheme = true;
			this.rgSportSelect.SelectedIndexChanged += new System.EventHandler(this.rgSportSelect_SelectedIndexChanged);
			// 
			// progressBar1
			// 
			resources.ApplyResources(this.progressBar1, "progressBar1");
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Properties.EndColor = System.Drawing.Color.Lime;
			this.progressBar1.Properties.LookAndFeel.Style = DevExpress.LookAndFeel.LookAndFeelStyle.Skin;
			this.progressBar1.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.progressBar1.Properties.PercentView = false;
			this.progressBar1.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;
			this.progressBar1.Properties.ShowTitle = true;
			this.progressBar1.Properties.StartColor = System.Drawing.Color.Lime;
			// 
			// Done
			// 
			this.Done.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.Done, "Done");
			this.Done.LookAndFeel.UseDefaultLookAndFeel = false;
			this.Done.LookAndFeel.UseWindowsXPTheme = true;
			this.Done.Name = "Done";
			this.Done.Click += new System.EventHandler(this.Done_Click);
			// 
			// dataGridTextBoxColumn5
			// 
			this.dataGridTextBoxColumn5.Format = "";
			this.dataGridTextBoxColumn5.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumn5, "dataGridTextBoxColumn5");
			// 
			// dataGridTextBoxColumn6
			// 
			this.dataGridTextBoxColumn6.Format = "";
			this.dataGridTextBoxColumn6.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumn6, "dataGridTextBoxColumn6");
			// 
			// dataGridTextBoxColumn7
			// 
			this.dataGridTextBoxColumn7.Format = "";
			this.dataGridTextBoxColumn7.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumn7, "dataGridTextBoxColumn7");
			// 
			// dataGridTextBoxColumn8
			// 
			this.dataGridTextBoxColumn8.Format = "";
			this.dataGridTextBoxColumn8.FormatInfo = null;
			resources.ApplyResources(this.dataGridTextBoxColumn8, "dataGridTextBoxColumn8");
			// 
			// frmPracticeDBTransfer
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.Done;
			this.Controls.Add(this.Done);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.rgSportSelect);
			this.Controls.Add(this._PreviewDrill_2);
			this.Controls.Add(this._PreviewDrill_1);
			this.Controls.Add(this.CopyUp);
			this.Controls.Add(this.MoveUp);
			this.Controls.Add(this.MoveDown);
			this.Controls.Add(this.CopyDown);
			this.Controls.Add(this.DBNameGroup2);
			this.Controls.Add(this.DBNameGroup1);
			this.Controls.Add(this.DrillList1);
			this.Controls.Add(this.DrillList2);
			this.Controls.Add(this.MainLabel);
			this.Controls.Add(this.Db2NumOfDrillsBox);
			this.Controls.Add(this.Db1NumOfDrillsBox);
			this.Controls.Add(this.Frame1);
			this.Controls.Add(this._Image1_6);
			this.Controls.Add(this._Image1_1);
			this.Controls.Add(this._Image1_2);
			this.Controls.Add(this._Image1_7);
			this.Controls.Add(this._Image1_4);
			this.Controls.Add(this._Image1_5);
			this.Controls.Add(this._Image1_3);
			this.Controls.Add(this._Image1_0);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPracticeDBTransfer";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Closed += new System.EventHandler(this.frmPracticeDBTransfer_Closed);
			this.Load += new System.EventHandler(this.frmPracticeDBTransfer_Load);
			((System.ComponentModel.ISupportInitialize)this._Image1_5).EndInit();
			((System.ComponentModel.ISupportInitialize)this._Image1_6).EndInit();
			((System.ComponentModel.ISupportInitialize)this._Image1_1).EndInit();
			((System.ComponentModel.ISupportInitialize)this._Image1_2).EndInit();
			((System.ComponentModel.ISupportInitialize)this._Image1_3).EndInit();
			((System.ComponentModel.ISupportInitialize)this._Image1_4).EndInit();
			this.Frame1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this._Image1_0).EndInit();
			((System.ComponentModel.ISupportInitialize)this._Image1_7).EndInit();
			((System.ComponentModel.ISupportInitialize)this.DrillList1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.dvDrillList1).EndInit();
			((System.ComponentModel.ISupportInitialize)this.DrillList2).EndInit();
			((System.ComponentModel.ISupportInitialize)this.dvDrillList2).EndInit();
			((System.ComponentModel.ISupportInitialize)this.DBNameGroup1).EndInit();
			this.DBNameGroup1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.DBNameGroup2).EndInit();
			this.DBNameGroup2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)this.rgSportSelect.Properties).EndInit();
			((System.ComponentModel.ISupportInitialize)this.progressBar1.Properties).EndInit();
			this.ResumeLayout(false);

		}

		#endregion

		/// <summary>
		/// Selects the current practice bank in the upper combo if validatePracticeBank accepts it,
		/// otherwise the first bank. It then picks a different bank for the lower combo.
		/// </summary>
		private void frmPracticeDBTransfer_Load(System.Object sender, System.EventArgs e)
		{
			//Used to permit the W.F.D.G. to be recentered on the main UI when reloaded
			//This is a global change used across the UI not only on the forms the user created.
			GlobalPrefs.setFormLocation(this);

			// Clears the lower selection so that it cannot start out equal to the upper one.
			this.DBName2.SelectedIndex = -1;

			if (PracticeBanksDB.validatePracticeBank(App_Manager.BigBoss.CurrentPracticeBankID))
			{
				this.DBName1.SelectedValue = App_Manager.BigBoss.CurrentPracticeBankID;
			}
			else
			{
				DBName1.SelectedIndex = 0;
			}

			// DBName2 has no selection yet, so DBName1_SelectedIndexChanged skipped its refresh.
			// That handler acts only when both combos or neither have a selection, so the upper
			// grid is filled explicitly here.
			DBName1Refresh(-1);
			UpperBankSelect = DBName1.SelectedIndex;
			// The lower combo takes the first bank unless the upper combo holds it, and then takes
			// the second. For example, upper index 0 gives lower index 1. With a single bank, the
			// lower combo stays empty.
			if (DBName2.Items.Count > 1)
			{
				if (DBName1.SelectedIndex != 0)
				{
					DBName2.SelectedIndex = 0;
				}
				else
				{
					DBName2.SelectedIndex = 1;
				}
				DBName2Refresh(-1);
			}

			if (DBName2.Items.Count <= 1 && DBName1.SelectedIndex != -1 && DBName2.SelectedIndex != -1)
			{
				this.CopyDown.Enabled = false;
				this.MoveDown.Enabled = false;
				this.MoveUp.Enabled = false;
				this.CopyUp.Enabled = false;
			}

			// Item 0 shows the current sub-sport and item 1 shows the AllSports string. Selecting
			// index 1 leaves SportFilter false, and when this changes the index, the handler
			// reloads both grids.
			this.rgSportSelect.Properties.Items[0].Description = SportStrings.GetSubSportString(QuabelixVersion.progSport.SubSport);
			this.rgSportSelect.Properties.Items[1].Description = SportStrings.GetSubSportString("AllSports");
			this.rgSportSelect.SelectedIndex = 1;
		}

		//**********************************************************************
		//
		//main App has changed sport
		private void BigBoss_SportChanged(System.Object sender, System.EventArgs e)
		{
			// Relabels item 0 for the new sub-sport and recomputes filterSport. It then calls both
			// combo handlers with a null sender, so both grids reload through the same duplicate
			// check as a user selection.
			this.rgSportSelect.Properties.Items[0].Description = SportStrings.GetSubSportString(QuabelixVersion.progSport.SubSport);

			if (this.SportFilter)
			{
				this.filterSport = QuabelixVersion.progSport.SubSport.ToString();
			}
			else
			{
				this.filterSport = "";
			}

			DBName1_SelectedIndexChanged(null, new System.EventArgs());
			DBName2_SelectedIndexChanged(null, new System.EventArgs());
		}

		private void frmPracticeDBTransfer_Closed(System.Object sender, System.EventArgs e)
		{
			// Removes the subscription so the main application's event no longer holds this form.
			// Dispose then runs, which also saves the column widths.
			GlobalPrefs.saveFormConfig(this);
			//============================================================
			App_Manager.BigBoss.mainSportChangedEvent -= BigBoss_SportChanged;
			//============================================================
			this.Dispose();
		}

		private void rgSportSelect_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			// Index 0 means filter by the current sub-sport; any other index turns the filter off.
			this.SportFilter = (rgSportSelect.SelectedIndex == 0);

			if (this.SportFilter)
			{
				this.filterSport = QuabelixVersion.progSport.SubSport.ToString();
			}
			else
			{
				this.filterSport = "";
			}
			// Reuses the combo handlers instead of calling the refresh methods directly, so the
			// duplicate-bank check applies and the last accepted indexes update.
			DBName1_SelectedIndexChanged(null, new System.EventArgs());
			DBName2_SelectedIndexChanged(null, new System.EventArgs());
		}


		//Change Drill data combo box selection
		private void DBName1_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			// Skipped while the constructor is still binding the combos.
			if (this.InitStatusDone)
			{
				// Acts only when both combos have a selection or neither does. With exactly one
				// selected, as during Load, nothing happens.
				if (((DBName2.SelectedItem != null) == (DBName1.SelectedItem != null)))
				{
					// Both combos list the same banks sorted by PB_Title, so equal indexes mean
					// the same bank. Setting the index back raises this handler again, which then
					// refreshes normally.
					if (DBName1.SelectedIndex == DBName2.SelectedIndex)
					{
						// Both combos at -1 means nothing is selected, which is not a duplicate.
						if (DBName1.SelectedIndex != -1)
						{
							System.Windows.Forms.MessageBox.Show(Practices_Ressource.getStringValue("frmPracticeDBTransfer.msgError.Practices.Select.Duplicate"), Practices_Ressource.getStringValue("frmPracticeDBTransfer.msgError.Practices.Select.Title.Duplicate"));
							DBName1.SelectedIndex = UpperBankSelect;
							return;
						}
					}
					else
					{
						// Refreshes with -1 so the focused row is not forced, then records this
						// index as accepted.
						DBName1Refresh(-1);
						UpperBankSelect = DBName1.SelectedIndex;
					}
				}
			}
		}

		private void DBName2_SelectedIndexChanged(System.Object sender, System.EventArgs e)
		{
			if (this.InitStatusDone)
			{
				if (((DBName2.SelectedItem != null) == (DBName1.SelectedItem != null)))
				{
					// Mirrors the DBName1 handler, reverting to LowerBankSelect on a duplicate.
					if (DBName2.SelectedIndex == DBName1.SelectedIndex)
					{
						if (DBName1.SelectedIndex != -1)
						{
							System.Windows.Forms.MessageBox.Show(Practices_Ressource.getStringValue("frmPracticeDBTransfer.msgError.Practices.Select.Duplicate"), Practices_Ressource.getStringValue("frmPracticeDBTransfer.msgError.Practices.Select.Title.Duplicate"));
							DBName2.SelectedIndex = LowerBankSelect;
							return;
						}
					}
					else
					{
						DBName2Refresh(-1);
						LowerBankSelect = DBName2.SelectedIndex;
					}
				}
			}
		}

		//--------------------------------------------------------------------
		//Copy / move Drill UP and DOWN
		//Buttons
		private void MoveDown_Click(System.Object sender, System.EventArgs e)
		{
			// The first argument chooses copy (true) or move (false). The second chooses the
			// direction, upper to lower (true) or lower to upper (false). Only the copy buttons
			// check DemoMode.
			Move_Copy_Up_DownDrill(false, true);
		}
		private void MoveUp_Click(System.Object sender, System.EventArgs e)
		{
			Move_Copy_Up_DownDrill(false, false);
		}
		private void CopyDown_Click(System.Object sender, System.EventArgs e)
		{
			// Copying is refused in demo mode, with an information message.
			if (!App_Manager.BigBoss.DemoMode)
			{
				Move_Copy_Up_DownDrill(true, true);
			}
			else
			{
				MessageBox.Show(Practices_Ressource.getStringValue("frmPracticeDBTransfer.NotInDemoMode.text"), Practices_Ressource.getStringValue("frmPracticeDBTransfer.NotInDemoMode_Title.text"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
		private void CopyUp_Click(System.Object sender, System.EventArgs e)
		{
			if (!App_Manager.BigBoss.DemoMode)
			{
				Move_Copy_Up_DownDrill(true, false);
			}
			else
			{
				MessageBox.Show(Practices_Ressource.getStringValue("frmPracticeDBTransfer.NotInDemoMode.text"), Practices_Ressource.getStringValue("frmPracticeDBTransfer.NotInDemoMode_Title.text"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}


		private void _PreviewDrill_1_Click(System.Object sender, System.EventArgs e)
		{
			// Preview needs ProEdition. It opens only the focused row, even when several rows are
			// selected.
			if (!App_Manager.BigBoss.ProEdition)
			{
				System.Windows.Forms.MessageBox.Show(Practices_Ressource.getStringValue("frmDrillDBTransfer.ProRequiredError.text"), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				return;
			}
			if (this.dvDrillList1.SelectedRowsCount > 0)
			{
				// PR_ID of the focused row is parsed to a long, read through PracticeBanksDB and
				// shown modally. The preview form is disposed once it closes.
				SeanceEntrainement Practice = PracticeBanksDB.readPractice(long.Parse(dvDrillList1.GetDataRow(dvDrillList1.FocusedRowHandle)["PR_ID"].ToString()));

				frmPracticePreview frm = new frmPracticePreview(Practice);
				frm.ShowDialog();
				frm.Dispose();
			}
		}

		private void _PreviewDrill_2_Click(System.Object sender, System.EventArgs e)
		{
			if (!App_Manager.BigBoss.ProEdition)
			{
				System.Windows.Forms.MessageBox.Show(Practices_Ressource.getStringValue("frmDrillDBTransfer.ProRequiredError.text"), "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Stop);
				return;
			}
			if (this.dvDrillList2.SelectedRowsCount > 0)
			{
				// Same as the upper preview, applied to the lower grid.
				SeanceEntrainement Practice = PracticeBanksDB.readPractice(long.Parse(dvDrillList2.GetDataRow(dvDrillList2.FocusedRowHandle)["PR_ID"].ToString()));

				frmPracticePreview frm = new frmPracticePreview(Practice);
				frm.ShowDialog();
				frm.Dispose();
			}
		}

		//---------------------------------------------------------
		//Copy / move / copy and delete / move and delete Drill
		//to other side
		private void Move_Copy_Up_DownDrill(bool move_Copy, bool up_Down)
		{
			// Remember a yes-to-all or no-to-all answer for the remaining rows of this call.
			bool AllYes = false;
			bool AllNo = false;
			int Num = 0;
			// Result of getMoveCollission. The code treats -1 as no matching practice in the
			// target bank, and any other value as the ID of the practice to delete.
			long EqualDrillID;
			int[] rows;
			DataRow row;

			DevExpress.XtraGrid.Views.Grid.GridView dvDrillListSend;
			DevExpress.XtraGrid.Views.Grid.GridView dvDrillListLoad;
			string BankIDSend;
			string BankIDLoad;

			//Set send and load grids
			if (up_Down)
			{
				//down: send from upper grid to lower grid
				dvDrillListSend = this.dvDrillList1;
				BankIDSend = Convert.ToString(this.DBName1.SelectedValue);
				dvDrillListLoad = this.dvDrillList2;
				BankIDLoad = Convert.ToString(this.DBName2.SelectedValue);
			}
			else
			{
				//up: send from lower grid to upper grid
				dvDrillListSend = this.dvDrillList2;
				BankIDSend = Convert.ToString(this.DBName2.SelectedValue);
				dvDrillListLoad = this.dvDrillList1;
				BankIDLoad = Convert.ToString(this.DBName1.SelectedValue);
			}

			//Disable controls at start
			this.CopyDown.Enabled = false;
			this.CopyUp.Enabled = false;
			this.MoveDown.Enabled = false;
			this.MoveUp.Enabled = false;
			this.DrillList1.Enabled = false;
			this.DrillList2.Enabled = false;

			//Get selected index on the load grid
			int SendRowHandle = 0;
			int LoadRowHandle = 0;
			// Ends up as the handle of the last entry in the target grid's selection. It is used
			// to restore focus there after the refresh.
			if (dvDrillListLoad.SelectedRowsCount > 0)
			{
				int[] LoadRows = dvDrillListLoad.GetSelectedRows();
				foreach (int r in LoadRows)
				{
					LoadRowHandle = dvDrillListLoad.GetRowHandle(r);
				}
			}

			if (dvDrillListSend.SelectedRowsCount > 0)
			{
				progressBar1.Visible = true;
				// The maximum is the number of selected rows, and the bar's text shows how many
				// have been processed.
				this.progressBar1.Properties.Maximum = dvDrillListSend.SelectedRowsCount;
				this.progressBar1.Text = Num.ToString();
				System.Windows.Forms.Application.DoEvents();
			}

			//If both banks are selected and rows are selected in the send grid
			if (DBName1.SelectedIndex >= 0 && dvDrillListSend.SelectedRowsCount > 0 && DBName2.SelectedIndex >= 0) 
			{
				try
				{
					rows = dvDrillListSend.GetSelectedRows();

					// Walks the selected rows from last to first. For example, selected rows {2,
					// 5, 7} are handled as 7, 5, 2.
					for (int i = rows.Length; i > 0; i--)
					{
						bool Yes = false;
						row = dvDrillListSend.GetDataRow(rows[i - 1]);

						//Check if equivalent drill title in the load bank exists
						EqualDrillID = PracticeBanksDB.getMoveCollission(long.Parse(row["PR_ID"].ToString()), long.Parse(BankIDSend), long.Parse(BankIDLoad));

						//if yes, delete it only if user ask for it
						if (AllYes || EqualDrillID == -1)
						{
							// No collision, or an earlier yes-to-all, means the row proceeds
							// without asking.
							Yes = true;
						}
						else if (!AllNo)
						{
							// Abort stops the loop, but rows already done stay done and the grids
							// still refresh. Ignore means yes to all, Cancel means no to all, and
							// Yes covers this row only. Any other answer skips the row.
							QuabeLix.Utils.frmYesToAll frmQuestion = new QuabeLix.Utils.frmYesToAll(new Point(0, 0), false, true, Practices_Ressource.getStringValue("frmPracticeDBTransfer.msgError.Practices.Select.Title.Duplicate"), Practices_Ressource.getStringValue("frmPracticeDBTransfer.msgError.Practices.overwrite"), true, true, true, true);
							DialogResult Answer = frmQuestion.ShowDialog();
							frmQuestion.Dispose();
							if (Answer == System.Windows.Forms.DialogResult.Abort)
								break;

							AllYes = Answer == System.Windows.Forms.DialogResult.Ignore;
							AllNo = Answer == System.Windows.Forms.DialogResult.Cancel;
							if (AllYes || Answer == System.Windows.Forms.DialogResult.Yes)
								Yes = true;

							System.Windows.Forms.Application.DoEvents();
						}
						if (Yes)
						{
							// The handle is taken from the sending grid; it is only used to put
							// the focus back on the sending list after the refresh.
							SendRowHandle = dvDrillListSend.GetRowHandle(rows[i - 1]);
							//Copy drill to existing bank
							//First delete equivalent drill title in the mirror selected bank.
							if (EqualDrillID > -1)
								PracticeBanksDB.delPractice(EqualDrillID);

							// A copy keeps the source and needs both bank IDs. A move only needs
							// the target bank.
							if (move_Copy)
							{
								PracticeBanksDB.CopyPractice(long.Parse(row["PR_ID"].ToString()), long.Parse(BankIDSend), long.Parse(BankIDLoad));
							}
							//Move drill to existing bank
							else
							{
								PracticeBanksDB.movePractice(long.Parse(row["PR_ID"].ToString()), long.Parse(BankIDLoad));
							}

							// Both backup save counters grow by one for each practice transferred.
							GlobalPrefs.Backup_CurrentSaves++;
							GlobalPrefs.CldBackup_CurrentSaves++;
						}
						// Num counts every row looked at, skipped or not, so the progress bar
						// reaches its maximum.
						Num += 1;
						this.progressBar1.Text = Num.ToString();
						System.Windows.Forms.Application.DoEvents();
					}
					//Refresh
					DBName1Refresh(up_Down ? SendRowHandle : LoadRowHandle);
					// Going down, the upper grid refocuses on the send handle and the lower grid
					// on the load handle. Going up, the roles swap.
					DBName2Refresh(up_Down ? LoadRowHandle : SendRowHandle);
				}
				catch (InvalidCollectionTaskException)
				{
					// If PracticeBanksDB throws this exception, the loop ends. Rows already
					// transferred stay transferred, but neither grid is refreshed.
					System.Windows.Forms.MessageBox.Show(Practices_Ressource.getStringValue("frmDrillDBTransfer.msgError.Collections.Msg"), Practices_Ressource.getStringValue("frmDrillDBTransfer.msgError.Collections.Title"), System.Windows.Forms.MessageBoxButtons.OK);
				}
			}

			//Enable back controls
			this.CopyDown.Enabled = true;
			// These controls are re-enabled on every path, including when no banks or rows were
			// selected.
			this.CopyUp.Enabled = true;
			this.MoveDown.Enabled = true;
			this.MoveUp.Enabled = true;
			this.DrillList1.Enabled = true;
			this.DrillList2.Enabled = true;
			this.progressBar1.Visible = false;
			System.Windows.Forms.Application.DoEvents();
		}

		//Refresh drill list box
		private void DBName1Refresh(int RowHandle)
		{
			//if a bank is selected, refresh its practice list
			if (DBName1.SelectedIndex >= 0)
			{
				// Loads the selected bank's practices using filterSport and sorts them by title.
				// AllowNew is false so the grid offers no blank new row. The row count goes to the
				// text box.
				DataView DrilldataSet = PracticeBanksDB.getPracticesList(long.Parse(DBName1.SelectedValue.ToString()), filterSport);
				DrilldataSet.AllowNew = false;
				DrilldataSet.Sort = "PR_Title";
				this.DrillList1.DataSource = DrilldataSet;
				this.Db1NumOfDrillsBox.Text = DrilldataSet.Count.ToString();
				// -1 leaves focus where the grid puts it. Any exception from setting the focused
				// handle is ignored, since the list may have changed under it.
				if (RowHandle != -1)
				{
					try
					{
						this.dvDrillList1.FocusedRowHandle = RowHandle;
					}
					catch 
					{
					}
				}
			}
		}

		private void DBName2Refresh(int RowHandle)
		{
			//if a bank is selected, refresh its practice list
			if (DBName2.SelectedIndex >= 0)
			{
				// Same steps as DBName1Refresh, applied to the lower combo and grid.
				DataView DrilldataSet = PracticeBanksDB.getPracticesList(long.Parse(DBName2.SelectedValue.ToString()), filterSport);
				DrilldataSet.AllowNew = false;
				DrilldataSet.Sort = "PR_Title";
				this.DrillList2.DataSource = DrilldataSet;
				this.Db2NumOfDrillsBox.Text = DrilldataSet.Count.ToString();
				if (RowHandle != -1)
				{
					try
					{
						this.dvDrillList2.FocusedRowHandle = RowHandle;
					}
					catch 
					{
					}
				}
			}
		}

		private void DrillList1_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// A left double-click copies or moves downward, depending on the radio buttons in
			// Frame1. A right double-click previews the focused practice.
			if (e.Clicks > 1)
			{
				//on left button double click down
				if (e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					//copy drill
					if (this.DoubleCopy.Checked)
					{
						// Demo mode blocks only the copy; a double-click move still runs.
						if (!App_Manager.BigBoss.DemoMode)
							Move_Copy_Up_DownDrill(true, true);
						else
							MessageBox.Show(Practices_Ressource.getStringValue("frmPracticeDBTransfer.NotInDemoMode.text"), Practices_Ressource.getStringValue("frmPracticeDBTransfer.NotInDemoMode_Title.text"), MessageBoxButtons.OK, MessageBoxIcon.Asterisk);

					}
					//move drill
					else if (this.DoubleMove.Checked)
					{
						Move_Copy_Up_DownDrill(false, true);
					}
				}
				//on right button double click preview
				else if (e.Button == System.Windows.Forms.MouseButtons.Right)
				{
					this._PreviewDrill_1_Click(this._PreviewDrill_1, e);
				}
			}
		}

		private void DrillList1_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The downward buttons follow the upper grid's selection after each mouse release.
			if (this.dvDrillList1.SelectedRowsCount > 0)
			{
				this.CopyDown.Enabled = true;
				this.MoveDown.Enabled = true;
			}
			else
			{
				this.CopyDown.Enabled = false;
				this.MoveDown.Enabled = false;
			}
		}

		private void DrillList2_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// In demo mode, a left double-click on the lower grid does nothing at all, neither
			// copy nor move.
			if (e.Clicks > 1)
			{
				//on left button double click down
				if (e.Button == System.Windows.Forms.MouseButtons.Left)
				{
					//copy drill
					if (!App_Manager.BigBoss.DemoMode)
					{
						if (this.DoubleCopy.Checked)
						{
							Move_Copy_Up_DownDrill(true, false);
						}
						//move drill
						else if (this.DoubleMove.Checked)
						{
							Move_Copy_Up_DownDrill(false, false);
						}
					}
				}
				//on right button double click preview
				else if (e.Button == System.Windows.Forms.MouseButtons.Right)
				{
					// The preview handler does not use its sender argument.
					this._PreviewDrill_2_Click(this._PreviewDrill_1, e);
				}
			}
		}

		private void DrillList2_MouseUp(System.Object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// The upward buttons follow the lower grid's selection after each mouse release.
			this.CopyUp.Enabled = (this.dvDrillList2.SelectedRowsCount > 0);
			this.MoveUp.Enabled = (this.dvDrillList2.SelectedRowsCount > 0);
		}

		//click on "DONE" command button
		private void Done_Click(System.Object sender, System.EventArgs e)
		{
			// Closing raises Closed, which saves the form configuration and disposes the form.
			this.Close();
		}

		/// <summary>
		/// Subscribed in the constructor; the body is empty.
		/// </summary>
		void frmPracticeDBTransfer_Activated(object sender, EventArgs e)
		{
		}
	}

}
