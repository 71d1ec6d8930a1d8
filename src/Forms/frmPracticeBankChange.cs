/*
 * Shows practice banks and their drill counts in a read-only grid, with buttons to create, rename
 * and delete banks, transfer between them, and open a separate deletion form. Create, rename,
 * delete and transfer first check the pro-edition flag. After an action that may change data, the
 * form reloads the whole DataView from PracticeBanksDB, rebinds the grid and recomputes the drill
 * total shown in TotalValue. Delete attaches a handler to PracticeBanksDB.onPractDelete only
 * around its delPracticeBank call, so a progress bar placed over the Delete button can count down
 * per deleted drill. On close, window settings are saved, and if the stored last bank ID no longer
 * validates, the focused bank becomes the current one.
 */
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using QuabeLix.Database;
using QuabeLix.Exceptions;
using QuabeLix.Utils;
using System;
using System.ComponentModel;
using System.Data;
using System.Windows.Forms;

namespace QuabeLix.Practices.Forms {
    public class frmPracticeBankChange : Form {
        private ToolTip ToolTip1;
        private Label TotalLabel;
        private IContainer components;
        private DataView dtvPractice;
        private DevExpress.XtraGrid.GridControl dgPractices;
        private DevExpress.XtraGrid.Views.Grid.GridView dvPractices;
        private GridColumn colTITLE;
        private GridColumn colNBDrills;
        private DevExpress.XtraEditors.SimpleButton CreateNew;
        private DevExpress.XtraEditors.SimpleButton Rename;
        private DevExpress.XtraEditors.SimpleButton Delete;
        private DevExpress.XtraEditors.SimpleButton Transferer;
        private DevExpress.XtraEditors.SimpleButton Done;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private System.Windows.Forms.ProgressBar progressBar1;
        private Label TotalValue;

        /// <summary>
        /// Number of drill-deletion events received during the delete in progress; reset to 0
        /// before each delete and read by the progress handler.
        /// </summary>
        private int itemsProcessed;

        /// <summary>
        /// Rename, Delete and Transferer start disabled and are enabled by the grid's focused-row
        /// handler. AllowNew is turned off on each freshly loaded view so the grid cannot append
        /// rows.
        /// </summary>
        public frmPracticeBankChange() {
            InitializeComponent();
            this.TopMost = true;
            this.Rename.Enabled = false;
            this.Delete.Enabled = false;
            this.Transferer.Enabled = false;
            this.dtvPractice = PracticeBanksDB.getPracticeBanksListWithDrills();
            this.dtvPractice.AllowNew = false;
            this.dgPractices.DataSource = dtvPractice;
            this.recalcNumOfPracts();
        }

        /// <summary>
        /// Sums the NBDrills column by parsing each row's text, so rows with 3, 5 and 0 drills give
        /// 8 and an empty view gives 0. A DBNull or non-numeric value turns into text that
        /// long.Parse rejects with an exception.
        /// </summary>
        private void recalcNumOfPracts() {
            long total = 0;
            for (int i = 0; i < dtvPractice.Count; i++) {
                total += long.Parse(dtvPractice[i]["NBDrills"].ToString());
            }
            this.TotalValue.Text = total.ToString();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Layout, captions and positions come from the form's resource file. The Rename button is
        /// looked up under the resource key "Rename_Renamed". This method also attaches all the
        /// button, grid and form event handlers.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmPracticeBankChange));
            this.ToolTip1 = new System.Windows.Forms.ToolTip();
            this.TotalLabel = new System.Windows.Forms.Label();
            this.TotalValue = new System.Windows.Forms.Label();
            this.dgPractices = new DevExpress.XtraGrid.GridControl();
            this.dvPractices = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colTITLE = new DevExpress.XtraGrid.Columns.GridColumn();
            this.colNBDrills = new DevExpress.XtraGrid.Columns.GridColumn();
            this.CreateNew = new DevExpress.XtraEditors.SimpleButton();
            this.Rename = new DevExpress.XtraEditors.SimpleButton();
            this.Delete = new DevExpress.XtraEditors.SimpleButton();
            this.Transferer = new DevExpress.XtraEditors.SimpleButton();
            this.Done = new DevExpress.XtraEditors.SimpleButton();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.progressBar1 = new System.Windows.Forms.ProgressBar();
            ((System.ComponentModel.ISupportInitialize)(this.dgPractices)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvPractices)).BeginInit();
            this.SuspendLayout();
            //
            //TotalLabel
            //
            this.TotalLabel.BackColor = System.Drawing.SystemColors.Control;
            this.TotalLabel.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.TotalLabel, "TotalLabel");
            this.TotalLabel.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TotalLabel.Name = "TotalLabel";
            //
            //TotalValue
            //
            this.TotalValue.BackColor = System.Drawing.SystemColors.Control;
            this.TotalValue.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.TotalValue, "TotalValue");
            this.TotalValue.ForeColor = System.Drawing.SystemColors.ControlText;
            this.TotalValue.Name = "TotalValue";
            //
            //dgPractices
            //
            resources.ApplyResources(this.dgPractices, "dgPractices");
            this.dgPractices.LookAndFeel.UseDefaultLookAndFeel = false;
            this.dgPractices.LookAndFeel.UseWindowsXPTheme = true;
            this.dgPractices.MainView = this.dvPractices;
            this.dgPractices.Name = "dgPractices";
            this.dgPractices.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dvPractices});
            //
            //dvPractices
            //
            this.dvPractices.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTITLE,
            this.colNBDrills});
            this.dvPractices.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.None;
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
            this.dvPractices.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowForFocusedRow;
            this.dvPractices.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.dvPractices_FocusedRowChanged);
            //
            //colTITLE
            //
            resources.ApplyResources(this.colTITLE, "colTITLE");
            this.colTITLE.FieldName = "PB_Title";
            this.colTITLE.Name = "colTITLE";
            //
            //colNBDrills
            //
            resources.ApplyResources(this.colNBDrills, "colNBDrills");
            this.colNBDrills.FieldName = "NBDrills";
            this.colNBDrills.Name = "colNBDrills";
            //
            //CreateNew
            //
            this.CreateNew.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.CreateNew.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.CreateNew, "CreateNew");
            this.CreateNew.LookAndFeel.UseDefaultLookAndFeel = false;
            this.CreateNew.LookAndFeel.UseWindowsXPTheme = true;
            this.CreateNew.Name = "CreateNew";
            this.CreateNew.Click += new System.EventHandler(this.CreateNew_Click);
            //
            //Rename
            //
            this.Rename.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Rename.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.Rename, "Rename_Renamed");
            this.Rename.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Rename.LookAndFeel.UseWindowsXPTheme = true;
            this.Rename.Name = "Rename_Renamed";
            this.Rename.Click += new System.EventHandler(this.Rename_Click);
            //
            //Delete
            //
            this.Delete.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Delete.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.Delete, "Delete");
            this.Delete.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Delete.LookAndFeel.UseWindowsXPTheme = true;
            this.Delete.Name = "Delete";
            this.Delete.Click += new System.EventHandler(this.Delete_Click);
            //
            //Transferer
            //
            this.Transferer.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Transferer.Appearance.ForeColor = System.Drawing.Color.Green;
            this.Transferer.Appearance.Options.UseFont = true;
            this.Transferer.Appearance.Options.UseForeColor = true;
            this.Transferer.Appearance.Options.UseTextOptions = true;
            this.Transferer.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.Transferer, "Transferer");
            this.Transferer.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Transferer.LookAndFeel.UseWindowsXPTheme = true;
            this.Transferer.Name = "Transferer";
            this.Transferer.Click += new System.EventHandler(this.Transferer_Click);
            //
            //Done
            //
            this.Done.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Done.Appearance.Options.UseFont = true;
            this.Done.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.Done, "Done");
            this.Done.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Done.LookAndFeel.UseWindowsXPTheme = true;
            this.Done.Name = "Done";
            this.Done.Click += new System.EventHandler(this.Done_Click);
            //
            //simpleButton1
            //
            this.simpleButton1.Appearance.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.simpleButton1.Appearance.ForeColor = System.Drawing.Color.Maroon;
            this.simpleButton1.Appearance.Options.UseFont = true;
            this.simpleButton1.Appearance.Options.UseForeColor = true;
            this.simpleButton1.Appearance.Options.UseTextOptions = true;
            this.simpleButton1.Appearance.TextOptions.WordWrap = DevExpress.Utils.WordWrap.Wrap;
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.simpleButton1.LookAndFeel.UseWindowsXPTheme = true;
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            //
            //progressBar1
            //
            resources.ApplyResources(this.progressBar1, "progressBar1");
            this.progressBar1.Name = "progressBar1";
            this.progressBar1.Step = 1;
            this.progressBar1.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            //
            //frmPracticeBankChange
            //
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.Done;
            this.Controls.Add(this.progressBar1);
            this.Controls.Add(this.simpleButton1);
            this.Controls.Add(this.Done);
            this.Controls.Add(this.Transferer);
            this.Controls.Add(this.Delete);
            this.Controls.Add(this.Rename);
            this.Controls.Add(this.CreateNew);
            this.Controls.Add(this.dgPractices);
            this.Controls.Add(this.TotalValue);
            this.Controls.Add(this.TotalLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmPracticeBankChange";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Closed += new System.EventHandler(this.frmPracticeBankChange_Closed);
            this.Load += new System.EventHandler(this.frmPracticeBankChange_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgPractices)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvPractices)).EndInit();
            this.ResumeLayout(false);

        }

        /// <summary>
        /// Restores the saved position and size before the form is shown.
        /// </summary>
        private void frmPracticeBankChange_Load(object sender, System.EventArgs e) {
            GlobalPrefs.setFormLocation(this);
        }
        /// <summary>
        /// Runs after the form has closed, so it reads the grid's last focus. Banks may have been
        /// deleted here, so the stored bank ID is checked again.
        /// </summary>
        private void frmPracticeBankChange_Closed(object sender, System.EventArgs e) {
            GlobalPrefs.saveFormConfig(this);
            if (PracticeBanksDB.validatePracticeBank(PracticesPrefs.LastPracticeBankID) == false) {
                if (dvPractices.SelectedRowsCount > 0) {
                    // The focused row's PB_ID becomes the current bank and is also stored as the
                    // last bank. This only happens when the stored ID fails validation and a row
                    // is selected.
                    App_Manager.BigBoss.CurrentPracticeBankID = long.Parse(dvPractices.GetDataRow(dvPractices.FocusedRowHandle)["PB_ID"].ToString());
                    PracticesPrefs.LastPracticeBankID = App_Manager.BigBoss.CurrentPracticeBankID;
                }
            }
        }

        /// <summary>
        /// Asks for a title and adds a bank item built with ID -1 and that title. It then reloads
        /// the list so the new bank shows with its drill count.
        /// </summary>
        private void CreateNew_Click(object sender, System.EventArgs e) {
            if (!(App_Manager.BigBoss.ProEdition)) {
                MessageBox.Show(Practices_Ressource.getStringValue("frmPracticeBankChange.ProRequiredError.text"), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            object input = this.inputBox(
                Practices_Ressource.getStringValue("frmPracticeBankChange.msgError.Practice.New.Input.Label"),
                Practices_Ressource.getStringValue("frmPracticeBankChange.msgError.Practice.New.Input.Title"),
                "");
            // inputBox returns null when the dialog is cancelled or gives no result, and then
            // nothing is added.
            if (input != null) {
                try {
                    PracticeBanksDB.addPracticeBank(new PracticeBankItem(-1, input.ToString()));
                    this.dtvPractice = PracticeBanksDB.getPracticeBanksListWithDrills();
                    this.dtvPractice.AllowNew = false;
                    dgPractices.DataSource = dtvPractice;
                    this.recalcNumOfPracts();
                } catch (ConstraintException) {
                    MessageBox.Show(Practices_Ressource.getStringValue("frmPracticeBankChange.msgError.Practice.New.NameDuplicate"),
                        Practices_Ressource.getStringValue("frmPracticeBankChange.msgError.Practice.New.Title.NameDuplicate"));
                } catch (InvalidIDException) {
                    System.Windows.Forms.MessageBox.Show("Error - CreateNew_Click Invalid ID Exception");
                }
            }
        }

        private void Done_Click(object sender, System.EventArgs e) {
            this.Close();
        }

        private void Rename_Click(object sender, System.EventArgs e) {
            if (!(App_Manager.BigBoss.ProEdition)) {
                MessageBox.Show(Practices_Ressource.getStringValue("frmPracticeBankChange.ProRequiredError.text"), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            if (dvPractices.SelectedRowsCount >= 0) {
                // Reads the focused row, whose current title pre-fills the input box.
                System.Data.DataRow row = this.dvPractices.GetDataRow(this.dvPractices.FocusedRowHandle);
                object input = this.inputBox(
                    Practices_Ressource.getStringValue("frmPracticeBankChange.msgError.Practice.Mod.Input.Label"),
                    Practices_Ressource.getStringValue("frmPracticeBankChange.msgError.Practice.Mod.Input.Title"),
                    row["PB_Title"].ToString());
                if (input != null) {
                    try {
                        // Loads the stored item by PB_ID, changes only its Title and writes it
                        // back, so other fields keep their stored values.
                        PracticeBankItem pbItem = PracticeBanksDB.getPracticeBank(long.Parse(row["PB_ID"].ToString()));
                        pbItem.Title = input.ToString();
                        PracticeBanksDB.updatePracticeBank(pbItem);
                        this.dtvPractice = PracticeBanksDB.getPracticeBanksListWithDrills();
                        this.dtvPractice.AllowNew = false;
                        dgPractices.DataSource = dtvPractice;
                        this.recalcNumOfPracts();
                    } catch (ConstraintException) {
                        MessageBox.Show(Practices_Ressource.getStringValue("frmPracticeBankChange.msgError.Practice.Mod.NameDuplicate"),
                            Practices_Ressource.getStringValue("frmPracticeBankChange.msgError.Practice.Mod.Title.NameDuplicate"));
                    } catch (InvalidIDException) {
                        System.Windows.Forms.MessageBox.Show("Error - Rename_Renamed_Click - InvalidIDException");
                    }
                }
            }
        }

        private void Delete_Click(object sender, System.EventArgs e) {
            if (!(App_Manager.BigBoss.ProEdition)) {
                MessageBox.Show(Practices_Ressource.getStringValue("frmPracticeBankChange.ProRequiredError.text"), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            // Needs a selected row and at least two banks in the database, so one bank always
            // remains.
            if (this.dvPractices.SelectedRowsCount > 0) {
                if (PracticeBanksDB.count() > 1) {
                    DataRow row = this.dvPractices.GetDataRow(this.dvPractices.FocusedRowHandle);
                    string bankTitle = row["PB_Title"].ToString();
                    if (System.Windows.Forms.MessageBox.Show(Practices_Ressource.getStringValue("frmPracticeBankChange.msgError.Practice.Delete.label"),
                            Practices_Ressource.getStringValue("frmPracticeBankChange.msgError.Practice.Delete.Title") + bankTitle,
                            System.Windows.Forms.MessageBoxButtons.YesNo,
                            System.Windows.Forms.MessageBoxIcon.Question) == System.Windows.Forms.DialogResult.Yes) {
                        // The progress bar takes the Delete button's place and size. Its maximum
                        // is the bank's drill count, for example NBDrills 4 gives Maximum 4, and
                        // it starts at Value 0.
                        this.progressBar1.Location = this.Delete.Location;
                        this.progressBar1.Size = this.Delete.Size;
                        this.progressBar1.Maximum = int.Parse(row["NBDrills"].ToString());
                        this.progressBar1.Value = 0;
                        this.Delete.Visible = false;
                        this.progressBar1.Visible = true;
                        this.itemsProcessed = 0;
                        // The handler is attached only for the span of the delPracticeBank call,
                        // so deletions started elsewhere do not move this form's bar.
                        PracticeBanksDB.onPractDelete += PracticeBanksDB_onPractDelete;
                        PracticeBanksDB.delPracticeBank(long.Parse(row["PB_ID"].ToString()));
                        PracticeBanksDB.onPractDelete -= PracticeBanksDB_onPractDelete;
                        this.Delete.Visible = true;
                        this.progressBar1.Visible = false;
                        this.dtvPractice = PracticeBanksDB.getPracticeBanksListWithDrills();
                        this.dtvPractice.AllowNew = false;
                        dgPractices.DataSource = dtvPractice;
                        this.recalcNumOfPracts();
                    }
                } else {
                    MessageBox.Show(Practices_Ressource.getStringValue("frmPracticeBankChange.CantDeleteLessOne.text"), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                }
            }
        }

        /// <summary>
        /// The bar counts down: Value is Maximum minus events received, kept within 0 and Maximum.
        /// With Maximum 4, the first event sets 3, and a fifth or later event leaves 0.
        /// </summary>
        private void PracticeBanksDB_onPractDelete(long IDBank, long IDDrill) {
            this.itemsProcessed++;
            this.progressBar1.Value = Math.Min(Math.Max(0, this.progressBar1.Maximum - this.itemsProcessed), this.progressBar1.Maximum);
        }

        private void Transferer_Click(object sender, System.EventArgs e) {
            if (!(App_Manager.BigBoss.ProEdition)) {
                MessageBox.Show(Practices_Ressource.getStringValue("frmPracticeBankChange.ProRequiredError.text"), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            }
            // Fewer than two banks leaves nothing to transfer between, so the dialog is not
            // opened.
            if (PracticeBanksDB.count() < 2) {
                MessageBox.Show(Practices_Ressource.getStringValue("frmPracticeBankChange.NeedTwoBanks.text"), "", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                return;
            } else {
                frmPracticeDBTransfer transferForm = new frmPracticeDBTransfer();
                // Drill counts can change in the transfer dialog, so the list is reloaded once it
                // closes.
                transferForm.ShowDialog();
                this.dtvPractice = PracticeBanksDB.getPracticeBanksListWithDrills();
                this.dtvPractice.AllowNew = false;
                dgPractices.DataSource = dtvPractice;
                this.recalcNumOfPracts();
            }
        }

        /// <summary>
        /// Opens the separate deletion form modally, with no edition check, then reloads counts
        /// because drills may have been removed.
        /// </summary>
        private void simpleButton1_Click(object sender, System.EventArgs e) {
            frmDeletePract form = new frmDeletePract();
            form.ShowDialog();
            form.Dispose();
            this.dtvPractice = PracticeBanksDB.getPracticeBanksListWithDrills();
            this.dtvPractice.AllowNew = false;
            dgPractices.DataSource = dtvPractice;
            this.recalcNumOfPracts();
        }

        /// <summary>
        /// Shows InputForm modally, centred on this form. It returns form.Result unless the dialog
        /// was cancelled or Result is null, and returns null in both of those cases.
        /// </summary>
        private object inputBox(string labeltext, string text, string defaultval) {
            InputForm form = new InputForm();
            form.Text = text;
            form.LabelText = labeltext;
            form.InitialValue = defaultval;
            form.StartPosition = FormStartPosition.CenterParent;
            System.Windows.Forms.DialogResult answer = form.ShowDialog();
            form.Dispose();
            if (answer != System.Windows.Forms.DialogResult.Cancel) {
                if (form.Result != null) {
                    return form.Result;
                }
            }
            return null;
        }

        /// <summary>
        /// The three buttons are enabled only while the grid reports at least one selected row.
        /// CreateNew is never disabled here.
        /// </summary>
        private void dvPractices_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            this.Rename.Enabled = this.dvPractices.SelectedRowsCount > 0;
            this.Delete.Enabled = this.dvPractices.SelectedRowsCount > 0;
            this.Transferer.Enabled = this.dvPractices.SelectedRowsCount > 0;

        }

    }
}
