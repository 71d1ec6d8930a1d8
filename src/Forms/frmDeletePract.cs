/*
 * Shows the practices of a chosen practice bank in a grid and deletes the selected ones after a
 * yes/no confirmation. The constructor binds the bank combo box to the bank list and restores
 * saved column widths, and Dispose writes those widths back. Changing the bank, the sport radio
 * group or the program's sport reloads the grid through PracticeBanksDB.getPracticesList, using
 * the bank ID and filterSport. A double click in the grid deletes with the left button and
 * previews with any other button. The form subscribes to BigBoss.mainSportChangedEvent in its
 * constructor and unsubscribes when it closes.
 */
namespace QuabeLix.Practices.Forms
{
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Windows.Forms;
    using DevExpress.Utils;
    using DevExpress.XtraEditors;
    using DevExpress.XtraEditors.Controls;
    using DevExpress.XtraGrid;
    using DevExpress.XtraGrid.Columns;
    using DevExpress.XtraGrid.Views.Base;
    using DevExpress.XtraGrid.Views.Grid;
    using QuabeLix.Utils;
    using QuabeLix.App_Manager;
    using QuabeLix.Version;

    public class frmDeletePract : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components;
        private DevExpress.XtraGrid.GridControl dgPractice;
        private DevExpress.XtraGrid.Views.Grid.GridView dvPractice;
        private DevExpress.XtraGrid.Columns.GridColumn colTitle;
        private DevExpress.XtraGrid.Columns.GridColumn colNBDrills;
        private DevExpress.XtraGrid.Columns.GridColumn colDateSaved;
        private DevExpress.XtraEditors.GroupControl groupControl1;
        private System.Windows.Forms.ComboBox DatabaseName;
        private System.Windows.Forms.ToolTip ToolTip1;
        private DevExpress.XtraEditors.SimpleButton Delete;
        private DevExpress.XtraEditors.SimpleButton Annuler;
        private int lastFocusRowHandle;
        /// <summary>
        /// Widths of the five grid columns as read from user preferences. ColumnsWidth holds a
        /// single entry.
        /// </summary>
        private struct ColumnWidthInfo
        {
            public int title;
            public int modDate;
            public int creatDate;
            public int numDrills;
            public int subSport;
        }

        private DevExpress.XtraEditors.GroupControl gcHeaderGroup;
        private DevExpress.XtraEditors.RadioGroup rgSportSelect;
        /// <summary>
        /// Sub-sport string passed to getPracticesList. It holds the current sub-sport when that
        /// filter is chosen and an empty string when all sports are listed.
        /// </summary>
        private string filterSport;
        private DevExpress.XtraEditors.SimpleButton PreviewDrill;
        private System.Data.DataView dtvBankPractice;
        private ColumnWidthInfo[] ColumnsWidth;
        /// <summary>
        /// True while the first radio item (the current sub-sport) is selected.
        /// BigBoss_SportChanged uses it to rebuild filterSport for the new sport.
        /// </summary>
        private bool SportFilter;
        private DevExpress.XtraGrid.Columns.GridColumn colDateCreat;
        private DevExpress.XtraGrid.Columns.GridColumn colSubSport;

        // Constructor.
        public frmDeletePract()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            lastFocusRowHandle = -1;
            TopMost = true;
            filterSport = QuabelixVersion.progSport.SubSport.ToString();

            dtvBankPractice = PracticeBanksDB.getPracticeBanksList();
            // ValueMember and DisplayMember are set before DataSource. SelectedValue is then
            // PB_ID, the value that the reload handlers parse as a long bank ID.
            this.DatabaseName.ValueMember = "PB_ID";
            this.DatabaseName.DisplayMember = "PB_Title";
            this.DatabaseName.DataSource = dtvBankPractice;
            // Selecting the current bank can raise DatabaseName_SelectedIndexChanged, which loads
            // that bank's practices into the grid.
            this.DatabaseName.SelectedValue = BigBoss.CurrentPracticeBankID;
            this.ColumnsWidth = new ColumnWidthInfo[1];
            // Preferences are stored as text and parsed. A missing preference falls back to the
            // default, so the title gets "110" and then 110. A value that is not numeric makes
            // int.Parse throw.
            this.ColumnsWidth[0].title = int.Parse(UtilsPref.getUserPref("frmDeletePract.title.width", "110").ToString());
            this.ColumnsWidth[0].modDate = int.Parse(UtilsPref.getUserPref("frmDeletePract.modDate.width", "60").ToString());
            this.ColumnsWidth[0].creatDate = int.Parse(UtilsPref.getUserPref("frmDeletePract.creatDate.width", "60").ToString());
            this.ColumnsWidth[0].numDrills = int.Parse(UtilsPref.getUserPref("frmDeletePract.numDrills.width", "30").ToString());
            this.ColumnsWidth[0].subSport = int.Parse(UtilsPref.getUserPref("frmDeletePract.subSport.width", "80").ToString());
            // Widths are raised to at least 10, matching each column's MinWidth. A stored width of
            // 4 becomes 10.
            colTitle.Width = Math.Max(ColumnsWidth[0].title, 10);
            colDateSaved.Width = Math.Max(ColumnsWidth[0].modDate, 10);
            colDateCreat.Width = Math.Max(ColumnsWidth[0].creatDate, 10);
            colNBDrills.Width = Math.Max(ColumnsWidth[0].numDrills, 10);
            colSubSport.Width = Math.Max(ColumnsWidth[0].subSport, 10);
            // The handler is attached to a shared event and must be removed in
            // frmDeletePract_Closed, or the event keeps calling this form after it closes.
            BigBoss.mainSportChangedEvent += new System.EventHandler(this.BigBoss_SportChanged);

        }
        // Cleanup any resources being used.
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // Widths are saved only on an explicit dispose, before the designer components are
                // released.
                UtilsPref.setUserPref("frmDeletePract.title.width", colTitle.Width);
                UtilsPref.setUserPref("frmDeletePract.modDate.width", colDateSaved.Width);
                UtilsPref.setUserPref("frmDeletePract.creatDate.width", colDateCreat.Width);
                UtilsPref.setUserPref("frmDeletePract.numDrills.width", colNBDrills.Width);
                UtilsPref.setUserPref("frmDeletePract.subSport.width", colSubSport.Width);
                if (null != components)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        // Required method for Designer support handles to not modify.
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmDeletePract));
            this.ToolTip1 = new System.Windows.Forms.ToolTip();
            this.dgPractice = new DevExpress.XtraGrid.GridControl();
            this.dvPractice = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colTitle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDateSaved = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colDateCreat = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNBDrills = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colSubSport = new DevExpress.XtraGrid.Columns.GridColumn();
            this.groupControl1 = new DevExpress.XtraEditors.GroupControl();
            this.DatabaseName = new System.Windows.Forms.ComboBox();
            this.Delete = new DevExpress.XtraEditors.SimpleButton();
            this.Annuler = new DevExpress.XtraEditors.SimpleButton();
            this.gcHeaderGroup = new DevExpress.XtraEditors.GroupControl();
            this.rgSportSelect = new DevExpress.XtraEditors.RadioGroup();
            this.PreviewDrill = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgPractice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvPractice)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).BeginInit();
            this.groupControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcHeaderGroup)).BeginInit();
            this.gcHeaderGroup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.rgSportSelect.Properties)).BeginInit();
            this.SuspendLayout();
            // 
            // dgPractice
            // 
            resources.ApplyResources(this.dgPractice, "dgPractice");
            this.dgPractice.LookAndFeel.UseDefaultLookAndFeel = false;
            this.dgPractice.LookAndFeel.UseWindowsXPTheme = true;
            this.dgPractice.MainView = this.dvPractice;
            this.dgPractice.Name = "dgPractice";
            this.dgPractice.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dvPractice});
            this.dgPractice.MouseDown += new System.Windows.Forms.MouseEventHandler(this.dgPractice_MouseDown);
            // 
            // dvPractice
            // 
            this.dvPractice.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTitle,
            this.colDateSaved,
            this.colDateCreat,
            this.colNBDrills,
            this.colSubSport});
            this.dvPractice.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.CellFocus;
            this.dvPractice.GridControl = this.dgPractice;
            this.dvPractice.Name = "dvPractice";
            this.dvPractice.OptionsBehavior.Editable = false;
            this.dvPractice.OptionsCustomization.AllowColumnMoving = false;
            this.dvPractice.OptionsCustomization.AllowFilter = false;
            this.dvPractice.OptionsCustomization.AllowGroup = false;
            this.dvPractice.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.dvPractice.OptionsSelection.MultiSelect = true;
            this.dvPractice.OptionsView.ShowGroupPanel = false;
            this.dvPractice.OptionsView.ShowHorzLines = false;
            this.dvPractice.OptionsView.ShowIndicator = false;
            this.dvPractice.OptionsView.ShowVertLines = false;
            this.dvPractice.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
            this.dvPractice.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.dvPractice_FocusedRowChanged);
            // 
            // colTitle
            // 
            resources.ApplyResources(this.colTitle, "colTitle");
            this.colTitle.FieldName = "PR_Title";
            this.colTitle.MinWidth = 10;
            this.colTitle.Name = "colTitle";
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
            // groupControl1
            // 
            this.groupControl1.Controls.Add(this.DatabaseName);
            resources.ApplyResources(this.groupControl1, "groupControl1");
            this.groupControl1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.groupControl1.LookAndFeel.UseWindowsXPTheme = true;
            this.groupControl1.Name = "groupControl1";
            // 
            // DatabaseName
            // 
            this.DatabaseName.BackColor = System.Drawing.SystemColors.Window;
            this.DatabaseName.Cursor = System.Windows.Forms.Cursors.Default;
            this.DatabaseName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            resources.ApplyResources(this.DatabaseName, "DatabaseName");
            this.DatabaseName.ForeColor = System.Drawing.SystemColors.WindowText;
            this.DatabaseName.Name = "DatabaseName";
            this.DatabaseName.SelectedIndexChanged += new System.EventHandler(this.DatabaseName_SelectedIndexChanged);
            // 
            // Delete
            // 
            this.Delete.Image = ((System.Drawing.Image)(resources.GetObject("Delete.Image")));
            resources.ApplyResources(this.Delete, "Delete");
            this.Delete.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Delete.LookAndFeel.UseWindowsXPTheme = true;
            this.Delete.Name = "Delete";
            this.Delete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // Annuler
            // 
            this.Annuler.Image = (System.Drawing.Image)(resources.GetObject("Annuler.Image"));
            this.Annuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.Annuler, "Annuler");
            this.Annuler.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Annuler.LookAndFeel.UseWindowsXPTheme = true;
            this.Annuler.Name = "Annuler";
            this.Annuler.Click += new System.EventHandler(this.Annuler_Click);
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
							new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgSportSelect.Properties.Items"), resources.GetString("rgSportSelect.Properties.Items1")),
							new DevExpress.XtraEditors.Controls.RadioGroupItem(resources.GetObject("rgSportSelect.Properties.Items2"), resources.GetString("rgSportSelect.Properties.Items3"))});
            this.rgSportSelect.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.rgSportSelect.Properties.LookAndFeel.UseWindowsXPTheme = true;
            this.rgSportSelect.SelectedIndexChanged += new System.EventHandler(this.rgSportSelect_SelectedIndexChanged);
            // 
            // PreviewDrill
            // 
            this.PreviewDrill.Image = (System.Drawing.Image)(resources.GetObject("PreviewDrill.Image"));
            resources.ApplyResources(this.PreviewDrill, "PreviewDrill");
            this.PreviewDrill.LookAndFeel.UseDefaultLookAndFeel = false;
            this.PreviewDrill.LookAndFeel.UseWindowsXPTheme = true;
            this.PreviewDrill.Name = "PreviewDrill";
            this.PreviewDrill.Click += new System.EventHandler(this.PreviewDrill_Click);
            // 
            // frmDeletePract
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.Annuler;
            this.Controls.Add(this.PreviewDrill);
            this.Controls.Add(this.gcHeaderGroup);
            this.Controls.Add(this.Annuler);
            this.Controls.Add(this.Delete);
            this.Controls.Add(this.groupControl1);
            this.Controls.Add(this.dgPractice);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.SizableToolWindow;
            this.MinimizeBox = false;
            this.Name = "frmDeletePract";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Show;
            this.Closed += new System.EventHandler(this.frmDeletePract_Closed);
            this.Load += new System.EventHandler(this.frmDeletePract_Load);
            this.SizeChanged += new System.EventHandler(this.frmDeletePract_SizeChanged);
            ((System.ComponentModel.ISupportInitialize)(this.dgPractice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvPractice)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.groupControl1)).EndInit();
            this.groupControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcHeaderGroup)).EndInit();
            this.gcHeaderGroup.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.rgSportSelect.Properties)).EndInit();
            this.ResumeLayout(false);

        }

        #region frmDeletePract

        private void frmDeletePract_Load(object sender, System.EventArgs e)
        {
            GlobalPrefs.setFormConfig(this);
            // Item 0 is labelled with the current sub-sport and item 1 with all sports. Index 1
            // makes all sports the starting choice.
            rgSportSelect.Properties.Items[0].Description = Utils.SportStrings.GetSubSportString(QuabelixVersion.progSport.SubSport);
            rgSportSelect.Properties.Items[1].Description = Utils.SportStrings.GetSubSportString("AllSports");
            rgSportSelect.SelectedIndex = 1;

            // Only the Pro edition can switch the sport filter. The standard edition disables the
            // radio group, so the filter stays on all sports.
            if (BigBoss.ProEdition == true)
            {
                gcHeaderGroup.Text = Practices_Ressource.getStringValue("frmDeletePract.ProHeaderTitle.text");
                rgSportSelect.Enabled = true;
            }
            else
            {
                gcHeaderGroup.Text = Practices_Ressource.getStringValue("frmDeletePract.StandardHeaderTitle.text");
                rgSportSelect.Enabled = false;
            }

        }
        private void frmDeletePract_Closed(object sender, System.EventArgs e)
        {
            GlobalPrefs.saveFormConfig(this);
            BigBoss.mainSportChangedEvent -= new System.EventHandler(this.BigBoss_SportChanged);
        }

        private void frmDeletePract_SizeChanged(object sender, System.EventArgs e)
        {
            // Keeps the grid 20 pixels narrower than the form and 40 pixels above its bottom.
            // Math.Abs keeps the size non-negative on a tiny form, so a Width of 15 gives 5
            // instead of -5.
            this.dgPractice.Size = new System.Drawing.Size(Math.Abs(Width - 20), Math.Abs(Height - dgPractice.Top - 40));
        }
        private void BigBoss_SportChanged(object sender, System.EventArgs e)
        {
            // The program's sport changed, so the label of item 0 and the filter string are
            // brought up to date before the reload.
            rgSportSelect.Properties.Items[0].Description = Utils.SportStrings.GetSubSportString(QuabelixVersion.progSport.SubSport);
            if (SportFilter)
            {
                filterSport = QuabelixVersion.progSport.SubSport.ToString();
            }
            else
            {
                filterSport = "";
            }
            // SelectedIndex is -1 when no bank is selected. The reload is then skipped, because
            // there is no SelectedValue to parse.
            if (DatabaseName.SelectedIndex >= 0)
            {
                DataView dvPracticesList = PracticeBanksDB.getPracticesList(long.Parse(DatabaseName.SelectedValue.ToString()), filterSport);
                dvPracticesList.AllowNew = false;
                dgPractice.DataSource = dvPracticesList;
            }

        }

        private void rgSportSelect_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Index 0 filters on the current sub-sport, and index 1 lists every sport.
            SportFilter = (rgSportSelect.SelectedIndex == 0);
            if (SportFilter)
            {
                filterSport = QuabelixVersion.progSport.SubSport.ToString();
            }
            else
            {
                filterSport = "";
            }
            if (DatabaseName.SelectedIndex >= 0)
            {
                DataView dvPracticesList = PracticeBanksDB.getPracticesList(long.Parse(DatabaseName.SelectedValue.ToString()), filterSport);
                dvPracticesList.AllowNew = false;
                dgPractice.DataSource = dvPracticesList;
            }
        }


        private void Delete_Click(object sender, System.EventArgs e)
        {
            if (dvPractice.SelectedRowsCount > 0)
            {
                int[] selectedRowsHandles;
                string strError_Msg;
                // One selected row uses the singular message. Otherwise the count is put between
                // two resource strings, so three rows give delete_1 + "3" + delete_2.
                if (dvPractice.SelectedRowsCount == 1)
                {
                    strError_Msg = Practices_Ressource.getStringValue("frmDeletePract.msgError.Practice.delete");
                }
                else
                {
                    strError_Msg = Practices_Ressource.getStringValue("frmDeletePract.msgError.Drills.delete_1") + dvPractice.SelectedRowsCount.ToString() + Practices_Ressource.getStringValue("frmDeletePract.msgError.Drills.delete_2");
                }
                if (MessageBox.Show(strError_Msg, Practices_Ressource.getStringValue("frmDeletePract.msgError.Practice.delete.Title"), MessageBoxButtons.YesNo, MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes)
                {
                    try
                    {
                        selectedRowsHandles = dvPractice.GetSelectedRows();
                        // Handles are walked from last to first. With two handles, i=2 deletes
                        // handle index 1 and then i=1 deletes index 0. Each PR_ID is read from the
                        // row's data before that practice is deleted.
                        for (int i = selectedRowsHandles.Length; i > 0; i--)
                        {
                            PracticeBanksDB.delPractice(int.Parse(dvPractice.GetDataRow(selectedRowsHandles[i - 1])["PR_ID"].ToString()));
                        }

                        // Charger la banque séance
                        DataView dvPracticesList = PracticeBanksDB.getPracticesList(long.Parse(DatabaseName.SelectedValue.ToString()), filterSport);
                        // Turning off AllowNew stops new rows from being added through this view.
                        dvPracticesList.AllowNew = false;
                        dgPractice.DataSource = dvPracticesList;
                    }
                    catch (Exception ex)
                    {
                        // The error is shown and the list reloaded, since some practices may be gone.
                        MessageBox.Show(ex.Message, Practices_Ressource.getStringValue("frmDeletePract.msgError.Practice.delete.Title"), MessageBoxButtons.OK, MessageBoxIcon.Error);
                        // The handler ignores its arguments, so calling it with nulls simply
                        // reloads the current bank.
                        DatabaseName_SelectedIndexChanged(null, null);
                    }

                }
            }
        }

        private void Annuler_Click(object sender, System.EventArgs e)
        {
            Close();
        }

        private void PreviewDrill_Click(object sender, System.EventArgs e)
        {
            // Preview is reserved for the Pro edition. Other editions only get an error message.
            if (!BigBoss.ProEdition)
            {
                MessageBox.Show(Practices_Ressource.getStringValue("frmPracticeDBTransfer.ProRequiredError.text"), "", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            else
            {
                if (dvPractice.SelectedRowsCount > 0)
                {
                    // A selection is required, but the practice previewed is the focused row, not
                    // every selected row. The dialog is modal and is disposed once it closes.
                    frmPracticePreview frm = new frmPracticePreview(PracticeBanksDB.readPractice(long.Parse(dvPractice.GetDataRow(dvPractice.FocusedRowHandle)["PR_ID"].ToString())));
                    frm.ShowDialog();
                    frm.Dispose();
                }
            }
        }

        private void dgPractice_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // More than one click counts as a double click. The left button goes through the
            // delete confirmation, and any other button opens a preview.
            if (e.Clicks > 1)
            {
                if (e.Button == MouseButtons.Left)
                {
                    Delete_Click(sender, new EventArgs());
                }
                else
                {
                    PreviewDrill_Click(sender, new EventArgs());
                }
            }
        }

        private void DatabaseName_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // An index of -1 means no bank is selected, and the grid is left unchanged.
            if (DatabaseName.SelectedIndex >= 0)
            {
                DataView dvPracticesList = PracticeBanksDB.getPracticesList(long.Parse(DatabaseName.SelectedValue.ToString()), filterSport);
                dvPracticesList.AllowNew = false;
                dgPractice.DataSource = dvPracticesList;
            }
        }

        private void dvPractice_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e)
        {
            // The Delete button is enabled only while rows are selected, and its state is updated
            // only when the focused row changes.
            Delete.Enabled = (dvPractice.SelectedRowsCount > 0);
            lastFocusRowHandle = e.FocusedRowHandle;
        }
        #endregion
    }
}
