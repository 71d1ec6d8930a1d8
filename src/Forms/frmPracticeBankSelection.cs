/*
 * Lists practice banks with their drill counts in a read-only grid and returns the chosen bank's
 * id through SelectedPrBank. The constructor loads the list into a DataView and binds it to the
 * grid. Focusing a row enables the continue button, whose click reads PB_ID from the focused row
 * and closes with OK. GlobalPrefs restores the window position on load and saves it on close.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using System.Data;
using System.Drawing;
using QuabeLix.Utils;
using DevExpress.XtraGrid.Columns;


namespace QuabeLix.Practices.Forms
{
	public class frmPracticeBankSelection : System.Windows.Forms.Form
	{
		private System.Windows.Forms.ToolTip ToolTip1;
		private System.ComponentModel.IContainer components;
		private System.Data.DataView dtvPractice;
		private DevExpress.XtraEditors.SimpleButton sbCancel;
		private System.Windows.Forms.Label lblInfo;
		private DevExpress.XtraEditors.SimpleButton sbCont;
		private DevExpress.XtraGrid.GridControl dgPractices;
		private DevExpress.XtraGrid.Views.Grid.GridView dvPractices;
		private DevExpress.XtraGrid.Columns.GridColumn colTITLE;
		private DevExpress.XtraGrid.Columns.GridColumn colNBDrills;
		private bool doNotProcess=false;
		/// <summary>
		/// Stays -1 after a cancel, since only the continue click assigns it.
		/// </summary>
		public long SelectedPrBank=-1;
		public frmPracticeBankSelection()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			this.TopMost=true;
			// Continue starts disabled so nothing can be returned until a row has had focus; the
			// FocusedRowChanged handler enables it.
			sbCont.Enabled=false;
			sbCancel.Enabled=true;
			dtvPractice=PracticeBanksDB.getPracticeBanksListWithDrills();
			dtvPractice.AllowNew=false;
			dgPractices.DataSource=dtvPractice;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPracticeBankSelection));
			this.ToolTip1 = new System.Windows.Forms.ToolTip();
			this.sbCancel = new DevExpress.XtraEditors.SimpleButton();
			this.lblInfo = new System.Windows.Forms.Label();
			this.sbCont = new DevExpress.XtraEditors.SimpleButton();
			this.dgPractices = new DevExpress.XtraGrid.GridControl();
			this.dvPractices = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colTITLE = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colNBDrills = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.dgPractices)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dvPractices)).BeginInit();
			this.SuspendLayout();
			// 
			// sbCancel
			// 
			this.sbCancel.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.sbCancel.Appearance.Options.UseFont = true;
			this.sbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.sbCancel, "sbCancel");
			this.sbCancel.LookAndFeel.UseDefaultLookAndFeel = false;
			this.sbCancel.LookAndFeel.UseWindowsXPTheme = true;
			this.sbCancel.Name = "sbCancel";
			this.sbCancel.Click += new System.EventHandler(this.sbCancel_Click);
			// 
			// lblInfo
			// 
			this.lblInfo.BackColor = System.Drawing.Color.White;
			resources.ApplyResources(this.lblInfo, "lblInfo");
			this.lblInfo.Name = "lblInfo";
			// 
			// sbCont
			// 
			this.sbCont.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.sbCont.Appearance.Options.UseFont = true;
			this.sbCont.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.sbCont, "sbCont");
			this.sbCont.LookAndFeel.UseDefaultLookAndFeel = false;
			this.sbCont.LookAndFeel.UseWindowsXPTheme = true;
			this.sbCont.Name = "sbCont";
			this.sbCont.Click += new System.EventHandler(this.sbCont_Click);
			// 
			// dgPractices
			// 
			resources.ApplyResources(this.dgPractices, "dgPractices");
			this.dgPractices.LookAndFeel.UseDefaultLookAndFeel = false;
			this.dgPractices.LookAndFeel.UseWindowsXPTheme = true;
			this.dgPractices.MainView = this.dvPractices;
			this.dgPractices.Name = "dgPractices";
			this.dgPractices.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dvPractices});
			// 
			// dvPractices
			// 
			this.dvPractices.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTITLE,
            this.colNBDrills});
			this.dvPractices.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
			this.dvPractices.GridControl = this.dgPractices;
			this.dvPractices.Name = "dvPractices";
			this.dvPractices.OptionsBehavior.Editable = false;
			this.dvPractices.OptionsCustomization.AllowColumnMoving = false;
			this.dvPractices.OptionsCustomization.AllowFilter = false;
			this.dvPractices.OptionsCustomization.AllowGroup = false;
			this.dvPractices.OptionsSelection.EnableAppearanceFocusedCell = false;
			this.dvPractices.OptionsView.ShowGroupPanel = false;
			this.dvPractices.OptionsView.ShowHorzLines = false;
			this.dvPractices.OptionsView.ShowIndicator = false;
			this.dvPractices.OptionsView.ShowVertLines = false;
			this.dvPractices.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
			this.dvPractices.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.dvPractices_FocusedRowChanged);
			// 
			// colTITLE
			// 
			resources.ApplyResources(this.colTITLE, "colTITLE");
			this.colTITLE.FieldName = "PB_Title";
			this.colTITLE.Name = "colTITLE";
			// 
			// colNBDrills
			// 
			resources.ApplyResources(this.colNBDrills, "colNBDrills");
			this.colNBDrills.FieldName = "NBDrills";
			this.colNBDrills.Name = "colNBDrills";
			// 
			// frmPracticeBankSelection
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.sbCancel;
			this.Controls.Add(this.dgPractices);
			this.Controls.Add(this.sbCont);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.sbCancel);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPracticeBankSelection";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Closed += new System.EventHandler(this.frmPracticeBankSelection_Closed);
			this.Load += new System.EventHandler(this.frmPracticeBankSelection_Load);
			((System.ComponentModel.ISupportInitialize)(this.dgPractices)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dvPractices)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		private void frmPracticeBankSelection_Load(object sender, System.EventArgs e)
		{
			GlobalPrefs.setFormLocation(this);
		}

		private void frmPracticeBankSelection_Closed(object sender, System.EventArgs e)
		{
			GlobalPrefs.saveFormConfig(this);
		}

		private void sbCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult=DialogResult.Cancel;
			this.Close();
		}

		private void dvPractices_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			sbCont.Enabled=true;
		}

		private void sbCont_Click(object sender, System.EventArgs e)
		{
			if (dvPractices.SelectedRowsCount>=0)
			{
				DataRow dr=dvPractices.GetDataRow(dvPractices.FocusedRowHandle);//get the row
				// PB_ID must exist in the view's rows even though no grid column shows it.
				SelectedPrBank=Convert.ToInt64(dr["PB_ID"].ToString());
			}
			// Setting OK here overrides the Cancel DialogResult the designer gives sbCont.
			this.DialogResult=DialogResult.OK;
			this.Close();
		}
	}
}
