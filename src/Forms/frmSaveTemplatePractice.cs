/*
 * A dialog that edits a practice's title and supported sports before it is saved as a template.
 * The seance constructor builds the sport list and a matching index table, binds the list to the
 * checked list box and pre-checks the seance's current sports. Load then copies the title into the
 * text box. Save writes the checked sports and the typed title back into that same
 * SeanceEntrainement object, which the caller keeps. While the user types, a label shows whether a
 * template with that title already exists.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using QuabeLix.DrawTools.Draw;
using QuabeLix.Version;
using System.Windows.Forms;
using Microsoft.Win32;
using QuabeLix.Utils;
using QuabeLix.Version.Enums;

namespace QuabeLix.Practices.Forms {
    /// <summary>
    /// Dialog used to save a practice as a template.
    /// </summary>
    public class frmSaveTemplatePractice : System.Windows.Forms.Form {
        private QuabeLix.DrawTools.Draw.SeanceEntrainement CurrentSeance;
        private System.Windows.Forms.Label lblOverwrite;
        private System.Windows.Forms.GroupBox Title_lbl;
        private DevExpress.XtraEditors.SimpleButton sbCancel;
        private DevExpress.XtraEditors.SimpleButton sbSave;
        private DevExpress.XtraEditors.TextEdit txtTitle;
        private System.Windows.Forms.GroupBox gbSports;
        private DevExpress.XtraEditors.CheckedListBoxControl clbSportsSupport;
        private DevExpress.XtraEditors.SimpleButton simpleButton1;
        private DevExpress.XtraEditors.SimpleButton btClearAll;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public frmSaveTemplatePractice() {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
            // Keeps the dialog above the application's other windows.
            this.TopMost = true;
        }

        /// <summary>
        /// Chains to the designer constructor so the controls exist before they are filled and
        /// checked below.
        /// </summary>
        public frmSaveTemplatePractice(SeanceEntrainement seance)
            : this() {
            this.CurrentSeance = seance;
            // arl holds the list items in display order, and ht maps each TypeSubSports to that
            // item's position in arl, so the two must be kept in step: FOOTBALL is the fifth item
            // added, so ht maps it to 4.
            ArrayList arl = new ArrayList();
            Hashtable ht = new Hashtable();

            #region ajout des items dans l'arraylist et la hashtable
            arl.Add(new ComboValue(TypeSubSports.BASKETBALL.ToString(), SportStrings.GetSubSportString(TypeSubSports.BASKETBALL)));
            arl.Add(new ComboValue(TypeSubSports.BASKETBALL_FEMALE.ToString(), SportStrings.GetSubSportString(TypeSubSports.BASKETBALL_FEMALE)));
            arl.Add(new ComboValue(TypeSubSports.HANDBALL.ToString(), SportStrings.GetSubSportString(TypeSubSports.HANDBALL)));
            arl.Add(new ComboValue(TypeSubSports.HANDBALL_FEMALE.ToString(), SportStrings.GetSubSportString(TypeSubSports.HANDBALL_FEMALE)));
            arl.Add(new ComboValue(TypeSubSports.FOOTBALL.ToString(), SportStrings.GetSubSportString(TypeSubSports.FOOTBALL)));
            arl.Add(new ComboValue(TypeSubSports.BASEBALL.ToString(), SportStrings.GetSubSportString(TypeSubSports.BASEBALL)));
            arl.Add(new ComboValue(TypeSubSports.VOLLEYBALL.ToString(), SportStrings.GetSubSportString(TypeSubSports.VOLLEYBALL)));
            arl.Add(new ComboValue(TypeSubSports.VOLLEYBALL_FEMALE.ToString(), SportStrings.GetSubSportString(TypeSubSports.VOLLEYBALL_FEMALE)));
            arl.Add(new ComboValue(TypeSubSports.STREET_BALL.ToString(), SportStrings.GetSubSportString(TypeSubSports.STREET_BALL)));
            arl.Add(new ComboValue(TypeSubSports.PETANQUE.ToString(), SportStrings.GetSubSportString(TypeSubSports.PETANQUE)));
            arl.Add(new ComboValue(TypeSubSports.SOFTBALL.ToString(), SportStrings.GetSubSportString(TypeSubSports.SOFTBALL)));
            arl.Add(new ComboValue(TypeSubSports.FUTSAL.ToString(), SportStrings.GetSubSportString(TypeSubSports.FUTSAL)));
            arl.Add(new ComboValue(TypeSubSports.FOOTSALLE.ToString(), SportStrings.GetSubSportString(TypeSubSports.FOOTSALLE)));
            arl.Add(new ComboValue(TypeSubSports.WATERPOLO.ToString(), SportStrings.GetSubSportString(TypeSubSports.WATERPOLO)));
            arl.Add(new ComboValue(TypeSubSports.ULTIMATE.ToString(), SportStrings.GetSubSportString(TypeSubSports.ULTIMATE)));
            arl.Add(new ComboValue(TypeSubSports.ULTIMATE_FEMALE.ToString(), SportStrings.GetSubSportString(TypeSubSports.ULTIMATE_FEMALE)));
            arl.Add(new ComboValue(TypeSubSports.FLOORBALL.ToString(), SportStrings.GetSubSportString(TypeSubSports.FLOORBALL)));
            arl.Add(new ComboValue(TypeSubSports.FIELD_HOCKEY.ToString(), SportStrings.GetSubSportString(TypeSubSports.FIELD_HOCKEY)));

            ht.Add(TypeSubSports.BASKETBALL, 0);
            ht.Add(TypeSubSports.BASKETBALL_FEMALE, 1);
            ht.Add(TypeSubSports.HANDBALL, 2);
            ht.Add(TypeSubSports.HANDBALL_FEMALE, 3);
            ht.Add(TypeSubSports.FOOTBALL, 4);
            ht.Add(TypeSubSports.BASEBALL, 5);
            ht.Add(TypeSubSports.VOLLEYBALL, 6);
            ht.Add(TypeSubSports.VOLLEYBALL_FEMALE, 7);
            ht.Add(TypeSubSports.STREET_BALL, 8);
            ht.Add(TypeSubSports.PETANQUE, 9);
            ht.Add(TypeSubSports.SOFTBALL, 10);
            ht.Add(TypeSubSports.FUTSAL, 11);
            ht.Add(TypeSubSports.FOOTSALLE, 12);
            ht.Add(TypeSubSports.WATERPOLO, 13);
            ht.Add(TypeSubSports.ULTIMATE, 14);
            ht.Add(TypeSubSports.ULTIMATE_FEMALE, 15);
            ht.Add(TypeSubSports.FLOORBALL, 16);
            ht.Add(TypeSubSports.FIELD_HOCKEY, 17);
            #endregion

            // Sets the member names before DataSource so the bound items are read through these
            // properties.
            this.clbSportsSupport.ValueMember = "Key";
            this.clbSportsSupport.DisplayMember = "ValueText";
            this.clbSportsSupport.DataSource = arl;

            // Each supported sport is checked through its ht index; a sub-sport missing from ht
            // gives null, and the (int) unboxing cast then throws.
            foreach (SportInfo si in seance.SportsSupported) {
                this.clbSportsSupport.SetItemChecked((int)ht[si.SubSport], true);
            }
            // Save stays disabled while no sport is checked.
            this.sbSave.Enabled = (this.clbSportsSupport.CheckedItems.Count > 0);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            // Designer components are released only on an explicit Dispose, not during
            // finalization.
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmSaveTemplatePractice));
            this.sbCancel = new DevExpress.XtraEditors.SimpleButton();
            this.sbSave = new DevExpress.XtraEditors.SimpleButton();
            this.lblOverwrite = new System.Windows.Forms.Label();
            this.Title_lbl = new System.Windows.Forms.GroupBox();
            this.txtTitle = new DevExpress.XtraEditors.TextEdit();
            this.clbSportsSupport = new DevExpress.XtraEditors.CheckedListBoxControl();
            this.gbSports = new System.Windows.Forms.GroupBox();
            this.simpleButton1 = new DevExpress.XtraEditors.SimpleButton();
            this.btClearAll = new DevExpress.XtraEditors.SimpleButton();
            this.Title_lbl.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtTitle.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbSportsSupport)).BeginInit();
            this.gbSports.SuspendLayout();
            this.SuspendLayout();
            // 
            // sbCancel
            // 
            this.sbCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.sbCancel, "sbCancel");
            this.sbCancel.LookAndFeel.UseDefaultLookAndFeel = false;
            this.sbCancel.LookAndFeel.UseWindowsXPTheme = true;
            this.sbCancel.Name = "sbCancel";
            this.sbCancel.Click += new System.EventHandler(this.sbCancel_Click);
            // 
            // sbSave
            // 
            this.sbSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.sbSave, "sbSave");
            this.sbSave.Image = ((System.Drawing.Image)(resources.GetObject("sbSave.Image")));
            this.sbSave.LookAndFeel.UseDefaultLookAndFeel = false;
            this.sbSave.LookAndFeel.UseWindowsXPTheme = true;
            this.sbSave.Name = "sbSave";
            this.sbSave.Click += new System.EventHandler(this.sbSave_Click);
            // 
            // lblOverwrite
            // 
            this.lblOverwrite.BackColor = System.Drawing.Color.White;
            this.lblOverwrite.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.lblOverwrite, "lblOverwrite");
            this.lblOverwrite.ForeColor = System.Drawing.Color.Black;
            this.lblOverwrite.Name = "lblOverwrite";
            // 
            // Title_lbl
            // 
            this.Title_lbl.Controls.Add(this.txtTitle);
            resources.ApplyResources(this.Title_lbl, "Title_lbl");
            this.Title_lbl.Name = "Title_lbl";
            this.Title_lbl.TabStop = false;
            // 
            // txtTitle
            // 
            resources.ApplyResources(this.txtTitle, "txtTitle");
            this.txtTitle.Name = "txtTitle";
            this.txtTitle.Properties.LookAndFeel.UseDefaultLookAndFeel = false;
            this.txtTitle.Properties.LookAndFeel.UseWindowsXPTheme = true;
            this.txtTitle.EditValueChanged += new System.EventHandler(this.txtTitle_EditValueChanged);
            // 
            // clbSportsSupport
            // 
            this.clbSportsSupport.CheckOnClick = true;
            this.clbSportsSupport.ColumnWidth = 100;
            resources.ApplyResources(this.clbSportsSupport, "clbSportsSupport");
            this.clbSportsSupport.LookAndFeel.UseDefaultLookAndFeel = false;
            this.clbSportsSupport.LookAndFeel.UseWindowsXPTheme = true;
            this.clbSportsSupport.MultiColumn = true;
            this.clbSportsSupport.Name = "clbSportsSupport";
            this.clbSportsSupport.ItemCheck += new DevExpress.XtraEditors.Controls.ItemCheckEventHandler(this.clbSportsSupport_ItemCheck);
            // 
            // gbSports
            // 
            this.gbSports.Controls.Add(this.simpleButton1);
            this.gbSports.Controls.Add(this.btClearAll);
            this.gbSports.Controls.Add(this.clbSportsSupport);
            resources.ApplyResources(this.gbSports, "gbSports");
            this.gbSports.Name = "gbSports";
            this.gbSports.TabStop = false;
            // 
            // simpleButton1
            // 
            resources.ApplyResources(this.simpleButton1, "simpleButton1");
            this.simpleButton1.LookAndFeel.UseDefaultLookAndFeel = false;
            this.simpleButton1.LookAndFeel.UseWindowsXPTheme = true;
            this.simpleButton1.Name = "simpleButton1";
            this.simpleButton1.Click += new System.EventHandler(this.simpleButton1_Click);
            // 
            // btClearAll
            // 
            resources.ApplyResources(this.btClearAll, "btClearAll");
            this.btClearAll.LookAndFeel.UseDefaultLookAndFeel = false;
            this.btClearAll.LookAndFeel.UseWindowsXPTheme = true;
            this.btClearAll.Name = "btClearAll";
            this.btClearAll.Click += new System.EventHandler(this.btClearAll_Click);
            // 
            // frmSaveTemplatePractice
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.gbSports);
            this.Controls.Add(this.Title_lbl);
            this.Controls.Add(this.sbCancel);
            this.Controls.Add(this.sbSave);
            this.Controls.Add(this.lblOverwrite);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmSaveTemplatePractice";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.frmSaveTemplatePractice_Load);
            this.Title_lbl.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtTitle.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.clbSportsSupport)).EndInit();
            this.gbSports.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion

        #region event
        private void frmSaveTemplatePractice_Load(object sender, System.EventArgs e) {
            // Seeds the title box from the seance, so the seance constructor must have been used.
            this.txtTitle.Text = this.CurrentSeance.Title;
        }

        private void sbSave_Click(object sender, System.EventArgs e) {
            // The array is sized to the checked count, so the new SportsSupported holds exactly
            // the checked sports and replaces the old list rather than merging with it.
            SportInfo[] sia = new SportInfo[this.clbSportsSupport.CheckedItems.Count];
            for (int i = 0; i < this.clbSportsSupport.CheckedItems.Count; i++) {
                // Enum.Parse expects each checked item's ToString() to give a TypeSubSports name;
                // any other text throws ArgumentException.
                sia[i] = new SportInfo((TypeSubSports)Enum.Parse(typeof(TypeSubSports), this.clbSportsSupport.CheckedItems[i].ToString()));
            }

            this.CurrentSeance.SportsSupported = sia;
            this.CurrentSeance.Title = this.txtTitle.Text;
            // Closes the modal dialog with OK; the caller then reads the changed seance.
            this.DialogResult = DialogResult.OK;

        }

        private void sbCancel_Click(object sender, System.EventArgs e) {
            this.DialogResult = DialogResult.Cancel;
        }

        private void txtTitle_EditValueChanged(object sender, System.EventArgs e) {
            // The title is trimmed before the lookup; FindID returning anything other than -1
            // means a template with that title exists, and the overwrite warning is shown.
            this.lblOverwrite.Visible = (PracticesTemplateDB.FindID(this.txtTitle.EditValue.ToString().Trim()) != -1);
        }

        private void clbSportsSupport_ItemCheck(object sender, DevExpress.XtraEditors.Controls.ItemCheckEventArgs e) {
            // Keeps Save disabled whenever no sport is checked.
            this.sbSave.Enabled = (this.clbSportsSupport.CheckedItems.Count > 0);
        }

        private void btClearAll_Click(object sender, EventArgs e) {
            // Unchecks every item, then disables Save directly, since none remain checked.
            for (int i = 0; i < this.clbSportsSupport.ItemCount; i++) {
                this.clbSportsSupport.SetItemCheckState(i, CheckState.Unchecked);
            }
            this.sbSave.Enabled = false;
        }

        private void simpleButton1_Click(object sender, EventArgs e) {
            // Checks every item; Save can be enabled outright because at least one sport is now
            // checked.
            for (int i = 0; i < this.clbSportsSupport.ItemCount; i++) {
                this.clbSportsSupport.SetItemCheckState(i, CheckState.Checked);
            }
            this.sbSave.Enabled = true;
        }
        #endregion
    }
}
