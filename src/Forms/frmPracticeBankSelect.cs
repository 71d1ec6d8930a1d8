/*
 * Shows every practice bank with its drill count and lets the user keep the focused bank while
 * either merging the other banks' practices into it or simply deleting the other banks. The two
 * check boxes exclude each other through the shared doNotProcess flag, and checkContEnable enables
 * Continue only when a row is selected and a mode is checked. The constructor loads the grid and
 * the total, Load restores the window position, and Closed saves the form configuration.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Data;
using System.Windows.Forms;
using QuabeLix.Utils;

namespace QuabeLix.Practices.Forms
{
	public class frmPracticeBankSelect : System.Windows.Forms.Form
	{
		#region Fields

		System.Windows.Forms.ToolTip ToolTip1;
		private System.Windows.Forms.Label TotalLabel;
		private System.ComponentModel.IContainer components;

		private System.Data.DataView	dtvPractice;
		private DevExpress.XtraEditors.GroupControl groupControl1;
		private DevExpress.XtraEditors.SimpleButton sbCancel;
		private System.Windows.Forms.Label lblInfo;
		private DevExpress.XtraEditors.CheckEdit cEdKeepOneSelect;
		private DevExpress.XtraEditors.CheckEdit cEdMoveToAllSelect;
		private DevExpress.XtraEditors.SimpleButton sbCont;
		private System.Windows.Forms.Label TotalValue;
		private DevExpress.XtraEditors.ProgressBarControl pBcProgress;
		private DevExpress.XtraGrid.GridControl dgPractices;
		private DevExpress.XtraGrid.Views.Grid.GridView dvPractices;
		private DevExpress.XtraGrid.Columns.GridColumn colTITLE;
		private DevExpress.XtraGrid.Columns.GridColumn colNBDrills;

		/// <summary>
		/// Set while one check-box handler unchecks the other box, so the nested CheckedChanged
		/// event does not try to uncheck the first box in turn.
		/// </summary>
		private bool doNotProcess = false;

		#endregion
		#region Constructors and Destructors

		public frmPracticeBankSelect()
		{
			InitializeComponent();

			this.TopMost = true;
			this.sbCont.Enabled = false;
			this.sbCancel.Enabled = true;

			// AllowNew is turned off so the grid cannot add a new empty row to the bound view.
			dtvPractice = PracticeBanksDB.getPracticeBanksListWithDrills();
			dtvPractice.AllowNew = false;
			dgPractices.DataSource = dtvPractice;

			// Sums NBDrills over all rows, e.g. banks with 4, 0 and 7 drills show 11; a value that
			// is not numeric makes long.Parse throw.
			long total = 0;
			for (int i = 0; i<dtvPractice.Count; i++)
			{
				total += long.Parse(dtvPractice[i]["NBDrills"].ToString());
			}
			TotalValue.Text = total.ToString();
			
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
		#endregion
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPracticeBankSelect));
			this.ToolTip1 = new System.Windows.Forms.ToolTip();
			this.TotalLabel = new System.Windows.Forms.Label();
			this.TotalValue = new System.Windows.Forms.Label();
			this.sbCancel = new DevExpress.XtraEditors.SimpleButton();
			this.lblInfo = new System.Windows.Forms.Label();
			this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
			this.cEdMoveToAllSelect = new DevExpress.XtraEditors.CheckEdit();
			this.cEdKeepOneSelect = new DevExpress.XtraEditors.CheckEdit();
			this.sbCont = new DevExpress.XtraEditors.SimpleButton();
			this.pBcProgress = new DevExpress.XtraEditors.ProgressBarControl();
			this.dgPractices = new DevExpress.XtraGrid.GridControl();
			this.dvPractices = new DevExpress.XtraGrid.Views.Grid.GridView();
			this.colTITLE = new DevExpress.XtraGrid.Columns.GridColumn();
			this.colNBDrills = new DevExpress.XtraGrid.Columns.GridColumn();
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
			this.groupControl1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.cEdMoveToAllSelect.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.cEdKeepOneSelect.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pBcProgress.Properties)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dgPractices)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.dvPractices)).BeginInit();
			this.SuspendLayout();
			// 
			// TotalLabel
			// 
			this.TotalLabel.BackColor = System.Drawing.SystemColors.Control;
			this.TotalLabel.Cursor = System.Windows.Forms.Cursors.Default;
			this.TotalLabel.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.TotalLabel, "TotalLabel");
			this.TotalLabel.Name = "TotalLabel";
			// 
			// TotalValue
			// 
			this.TotalValue.BackColor = System.Drawing.SystemColors.Control;
			this.TotalValue.Cursor = System.Windows.Forms.Cursors.Default;
			this.TotalValue.ForeColor = System.Drawing.SystemColors.ControlText;
			resources.ApplyResources(this.TotalValue, "TotalValue");
			this.TotalValue.Name = "TotalValue";
			// 
			// sbCancel
			// 
			this.sbCancel.Appearance.Font = new System.Drawing.Font("Tahoma", 9F);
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
			// groupControl1
			// 
			this.groupControl1.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.groupControl1.Appearance.ForeColor = System.Drawing.Color.Red;
			this.groupControl1.Appearance.Options.UseFont = true;
			this.groupControl1.Appearance.Options.UseForeColor = true;
			this.groupControl1.AppearanceCaption.Font = new System.Drawing.Font("Tahoma", 9F);
			this.groupControl1.AppearanceCaption.Options.UseFont = true;
			resources.ApplyResources(this.groupControl1, "groupControl1");
			this.groupControl1.LookAndFeel.UseDefaultLookAndFeel = false;
			this.groupControl1.LookAndFeel.UseWindowsXPTheme = true;
			this.groupControl1.Name = "groupControl1";
			this.groupControl1.Controls.Add(this.cEdMoveToAllSelect);
			this.groupControl1.Controls.Add(this.cEdKeepOneSelect);
			// 
			// cEdKeepOneSelect
			// 
			resources.ApplyResources(this.cEdKeepOneSelect, "cEdKeepOneSelect");
			this.cEdKeepOneSelect.Name = "cEdKeepOneSelect";
			this.cEdKeepOneSelect.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.cEdKeepOneSelect.Properties.Appearance.Options.UseFont = true;
			this.cEdKeepOneSelect.Properties.AutoHeight = ((bool)(resources.GetObject("cEdKeepOneSelect.Properties.AutoHeight")));
			this.cEdKeepOneSelect.Properties.Caption = resources.GetString("cEdKeepOneSelect.Properties.Caption");
			this.cEdKeepOneSelect.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.cEdKeepOneSelect.Properties.LookAndFeel.UseWindowsXPTheme = true;
			this.cEdKeepOneSelect.CheckedChanged += new System.EventHandler(this.cEdKeepOneSelect_CheckedChanged);
			// 
			// cEdMoveToAllSelect
			// 
			resources.ApplyResources(this.cEdMoveToAllSelect, "cEdMoveToAllSelect");
			this.cEdMoveToAllSelect.Name = "cEdMoveToAllSelect";
			this.cEdMoveToAllSelect.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
			this.cEdMoveToAllSelect.Properties.Appearance.Font = new System.Drawing.Font("Tahoma", 8.25F);
			this.cEdMoveToAllSelect.Properties.Appearance.Options.UseBackColor = true;
			this.cEdMoveToAllSelect.Properties.Appearance.Options.UseFont = true;
			this.cEdMoveToAllSelect.Properties.Appearance.Options.UseTextOptions = true;
			this.cEdMoveToAllSelect.Properties.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.cEdMoveToAllSelect.Properties.AppearanceFocused.Options.UseTextOptions = true;
			this.cEdMoveToAllSelect.Properties.AppearanceFocused.TextOptions.WordWrap = DevExpress.Utils.WordWrap.NoWrap;
			this.cEdMoveToAllSelect.Properties.AutoHeight = ((bool)(resources.GetObject("cEdMoveToAllSelect.Properties.AutoHeight")));
			this.cEdMoveToAllSelect.Properties.Caption = resources.GetString("cEdMoveToAllSelect.Properties.Caption");
			this.cEdMoveToAllSelect.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
			this.cEdMoveToAllSelect.Properties.LookAndFeel.UseWindowsXPTheme = true;
			this.cEdMoveToAllSelect.CheckedChanged += new System.EventHandler(this.cEdMoveToAllSelect_CheckedChanged);
			// 
			// sbCont
			// 
			this.sbCont.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
			this.sbCont.Appearance.Options.UseFont = true;
			this.sbCont.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			resources.ApplyResources(this.sbCont, "sbCont");
			this.sbCont.LookAndFeel.UseDefaultLookAndFeel = false;
			this.sbCont.LookAndFeel.UseWindowsXPTheme = true;
			this.sbCont.Name = "sbCont";
			this.sbCont.Click += new System.EventHandler(this.sbCont_Click);
			// 
			// pBcProgress
			// 
			resources.ApplyResources(this.pBcProgress, "pBcProgress");
			this.pBcProgress.Name = "pBcProgress";
			this.pBcProgress.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.pBcProgress.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.pBcProgress.Properties.EndColor = System.Drawing.Color.FromArgb(((System.Byte)(192)), ((System.Byte)(255)), ((System.Byte)(192)));
			this.pBcProgress.Properties.PercentView = false;
			this.pBcProgress.Properties.ProgressViewStyle = DevExpress.XtraEditors.Controls.ProgressViewStyle.Solid;
			this.pBcProgress.Properties.ShowTitle = true;
			this.pBcProgress.Properties.StartColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(192)), ((System.Byte)(0)));
			this.pBcProgress.Properties.Step = 1;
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
			this.dvPractices.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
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
			// frmPracticeBankSelect
			// 
			resources.ApplyResources(this, "$this");
			this.CancelButton = this.sbCancel;
			this.Controls.Add(this.dgPractices);
			this.Controls.Add(this.pBcProgress);
			this.Controls.Add(this.sbCont);
			this.Controls.Add(this.lblInfo);
			this.Controls.Add(this.sbCancel);
			this.Controls.Add(this.TotalValue);
			this.Controls.Add(this.TotalLabel);
			this.Controls.Add(this.groupControl1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmPracticeBankSelect";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.Closed += new System.EventHandler(this.frmPracticeBankSelect_Closed);
			this.Load += new System.EventHandler(this.frmPracticeBankSelect_Load);
			((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
			this.groupControl1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.cEdMoveToAllSelect.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.cEdKeepOneSelect.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pBcProgress.Properties)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dgPractices)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.dvPractices)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region	Methods


		private void frmPracticeBankSelect_Load(object sender, System.EventArgs e)
		{
			GlobalPrefs.setFormLocation(this);	
		}

		private void frmPracticeBankSelect_Closed(object sender, System.EventArgs e)
		{
			GlobalPrefs.saveFormConfig(this);
		}

		private void sbCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.Close();
		}

		private void dvPractices_FocusedRowChanged(object sender, DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventArgs e)
		{
			checkContEnable();
		}

		/// <summary>
		/// Enable or not the CONTINUE button depending on the check box status
		/// </summary>
		private void checkContEnable()
		{
			// Continue needs at least one selected row and one of the two modes checked; both
			// boxes are never checked at once.
			this.sbCont.Enabled = (dvPractices.SelectedRowsCount>0 && (this.cEdKeepOneSelect.Checked || this.cEdMoveToAllSelect.Checked));
		}

		private void sbCont_Click(object sender, System.EventArgs e)
		{
			int						bankToKeepHandle = -1;
			long					bankToKeep = -1;
			bool					allYes = false;
			bool					allNo = false;
			bool					doMove;
			bool					aborted = false;
			// Holds the colliding practice in the kept bank, or -1 when the move has no clash.
			long					equalPracticeID = 0;
			long					totalProc = 0;
			int						counterProg = 0;

			// The grid and totals are hidden and both buttons disabled so the user cannot change
			// the selection or close the form while banks are being changed.
			dgPractices.Visible = false;
			this.TotalLabel.Visible = false;
			this.TotalValue.Visible = false;
			this.sbCancel.Enabled = false;
			this.sbCont.Enabled = false;
			this.pBcProgress.Top = dgPractices.Top + 15;
			this.pBcProgress.Left = 10;
			this.pBcProgress.Width = this.Width-20;
			this.pBcProgress.Visible = true;
			Application.DoEvents();

			if (this.cEdMoveToAllSelect.Checked)
			{
				lblInfo.Text = Practices_Ressource.getStringValue("frmPracticeBankSelect.MoveAllPractices.Text");
				lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

				// The focused row, not the selection, decides which bank survives.
				bankToKeepHandle = dvPractices.FocusedRowHandle;
				bankToKeep = long.Parse(dvPractices.GetDataRow(bankToKeepHandle)["PB_ID"].ToString());
				
				//First of all: calculate number of elements to process
				for (int i= dvPractices.DataRowCount-1; i>=0;i--)
				{
					if (dvPractices.GetRowHandle(i) != bankToKeepHandle)
					{
						DataView dtvPracticeFrom = PracticeBanksDB.getPracticesList(long.Parse(dvPractices.GetDataRow(dvPractices.GetRowHandle(i))["PB_ID"].ToString()), "");
						totalProc+=dtvPracticeFrom.Count;
					}
				}
				// The first pass counts the practices in each bank except the kept one, so Maximum
				// equals the steps of the second pass, e.g. 5 + 3 practices gives 8.
				pBcProgress.Properties.Maximum = (int)totalProc;
				pBcProgress.EditValue = counterProg;
				Application.DoEvents();


				// Rows are walked from last to first because DeleteRow removes rows, and going
				// backwards keeps the lower indices still to be visited valid.
				for (int i= dvPractices.DataRowCount-1; i>=0;i--)
				{
					if (dvPractices.GetRowHandle(i) != bankToKeepHandle)
					{
						DataRow	 dtwPracticeFrom = dvPractices.GetDataRow(dvPractices.GetRowHandle(i));

						DataView dtvPracticeFrom = PracticeBanksDB.getPracticesList(long.Parse(dtwPracticeFrom["PB_ID"].ToString()), "");
					
						for (int j= 0; j< dtvPracticeFrom.Count; j++)
						{
							counterProg++;
							pBcProgress.EditValue = counterProg;
							Application.DoEvents();

							equalPracticeID = PracticeBanksDB.getMoveCollission(long.Parse(dtvPracticeFrom[j]["PR_ID"].ToString()),long.Parse(dtwPracticeFrom["PB_ID"].ToString()), bankToKeep);
							doMove = false;

							// The prompt is skipped when there is no clash or the user already
							// chose "yes to all"; after "no to all" clashing practices stay where
							// they are.
							if (allYes || equalPracticeID == -1)
							{
								doMove = true;
							}
							else if (!allNo)
							{
								frmYesToAll frmAsk = new frmYesToAll(new Point(0,0), false, true, Practices_Ressource.getStringValue("frmPracticeDBTransfer.msgError.Practices.Select.Title.Duplicate"), Practices_Ressource.getStringValue("frmPracticeDBTransfer.msgError.Practices.overwrite"), true, true, true, true);
								DialogResult dlgResult = frmAsk.ShowDialog();
								frmAsk.Dispose();
								
								// Abort stops the whole merge: the current bank and the banks
								// not yet reached are kept with the practices left in them.
								if (dlgResult == DialogResult.Abort) 
								{
									aborted = true;
									break;
								}

								// Ignore means yes to all, Cancel means no to all, Yes moves only
								// this practice, and any other result leaves it in place.
								allYes = dlgResult == DialogResult.Ignore;
								allNo = dlgResult == DialogResult.Cancel;

								if (allYes || dlgResult == DialogResult.Yes)
								{
									doMove = true;
								}
								Application.DoEvents();
							}
							if (doMove)
							{
							    //Move Practice
								// The practice of the same title in the kept bank gives way first.
								if (equalPracticeID > -1)
									PracticeBanksDB.delPractice(equalPracticeID);
								PracticeBanksDB.movePractice(long.Parse(dtvPracticeFrom[j]["PR_ID"].ToString()),bankToKeep);
								Application.DoEvents();
							}
						}
						// The bank is deleted only when each of its practices was handled; an
						// abort leaves this bank and the banks not yet reached untouched.
						if (aborted)
							break;

						//Delete Practice Bank
						PracticeBanksDB.delPracticeBank(long.Parse(dtwPracticeFrom["PB_ID"].ToString()));


						//delete row
						dvPractices.DeleteRow(dvPractices.GetRowHandle(i));

					}	
				}
			}

			if (this.cEdKeepOneSelect.Checked)
			{
				lblInfo.Text = Practices_Ressource.getStringValue("frmPracticeBankSelect.DeleteBanks.Text");
				lblInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;

				// Each non-kept bank is deleted without moving its practices.
				pBcProgress.Properties.Maximum = dvPractices.DataRowCount-1;
				pBcProgress.EditValue = 0;
				Application.DoEvents();

				bankToKeepHandle = dvPractices.FocusedRowHandle;
				// The counter advances for every row, including the kept one, while only the other
				// rows are deleted.
				for (int i= dvPractices.DataRowCount-1; i>=0;i--)
				{
					counterProg ++;
					pBcProgress.EditValue = counterProg;
					Application.DoEvents();

					if (dvPractices.GetRowHandle(i) != bankToKeepHandle)
					{
						DataRow	 dtwPracticeFrom = dvPractices.GetDataRow(dvPractices.GetRowHandle(i));

						//Delete Practice Bank
						PracticeBanksDB.delPracticeBank(long.Parse(dtwPracticeFrom["PB_ID"].ToString()));

						//delete row
						dvPractices.DeleteRow(dvPractices.GetRowHandle(i));

					}	
				}
			}
			// The form closes with OK once the chosen mode has run, including after an abort.
			this.DialogResult = System.Windows.Forms.DialogResult.OK;

			this.Close();
		}

		private void cEdKeepOneSelect_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!doNotProcess)
			{
				// Setting the flag before unchecking the other box makes the nested handler skip
				// this block and only refresh the Continue button.
				doNotProcess = true;
				if (this.cEdKeepOneSelect.Checked)
				{
					this.cEdMoveToAllSelect.Checked = false;
				}
			}
			
			checkContEnable();
			Application.DoEvents();
			// Clearing the flag here lets the next user click on either box uncheck the other box
			// again.
			doNotProcess = false;

		}

		private void cEdMoveToAllSelect_CheckedChanged(object sender, System.EventArgs e)
		{
			if (!doNotProcess)
			{
				// Mirrors the Keep One handler, so checking this box unchecks the other one.
				doNotProcess = true;
				if (this.cEdMoveToAllSelect.Checked)
				{
					this.cEdKeepOneSelect.Checked = false;
				}
			}

			this.checkContEnable();
			Application.DoEvents();
			doNotProcess = false;
		}
		#endregion
	}
}
