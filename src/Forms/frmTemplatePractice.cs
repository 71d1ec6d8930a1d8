/*
 * A modal picker that lists template practices from PracticesTemplateDB, filtered by a
 * TemplateOpenFilter (ALL by default), in a read-only grid sorted by title. OK or a double-click
 * loads the focused template into a SeanceEntrainement, blanks its title, sets its module, fills a
 * missing header logo from a file and stores the template ID as the last one used. After
 * DialogResult.OK the caller reads getResult and getResultTitle. While the tutorial is running,
 * the form takes a fixed position and OK always loads template 9001, whatever row is selected.
 */
using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Data;
using QuabeLix.DrawTools.Draw;
using QuabeLix.Exceptions;
using QuabeLix.Version;
using QuabeLix.Utils;
using QuabeLix.Utils.Enums;
using QuabeLix.Version.Enums;
using QuabeLix.Tutorial;
using DevExpress.XtraGrid.Columns;
using DevExpress.XtraGrid.Views.Base;
using DevExpress.XtraGrid.Views.Grid;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;

namespace QuabeLix.Practices.Forms {
    public class frmTemplatePractice : System.Windows.Forms.Form {
        private System.Windows.Forms.ToolTip ToolTip1;
        private System.Windows.Forms.Label Label1;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Rows come from the template database; AllowNew is turned off so the grid offers no row
        /// for adding entries.
        /// </summary>
        private System.Data.DataView dtvList;
        private DevExpress.XtraGrid.GridControl dgList;
        private DevExpress.XtraGrid.Columns.GridColumn colTitle;
        private DevExpress.XtraGrid.Views.Grid.GridView dvList;
        private DevExpress.XtraEditors.SimpleButton Annuler;
        private DevExpress.XtraEditors.SimpleButton OK;

        /// <summary>
        /// Stays null until OK succeeds; templateTitle stays empty until then, and also after the
        /// tutorial path.
        /// </summary>
        private QuabeLix.DrawTools.Draw.SeanceEntrainement seance;
        private String templateTitle = "";

        /// <summary>
        /// Same setup as the filtered constructor, with TemplateOpenFilter.ALL.
        /// </summary>
        public frmTemplatePractice() {
            InitializeComponent();
            this.TopMost = true;
            this.dtvList = PracticesTemplateDB.getTemplatePracticeList(TemplateOpenFilter.ALL);
            this.dtvList.AllowNew = false;
            this.dgList.DataSource = this.dtvList;
        }

        public frmTemplatePractice(TemplateOpenFilter filter) {
            InitializeComponent();
            this.TopMost = true;
            this.dtvList = PracticesTemplateDB.getTemplatePracticeList(filter);
            this.dtvList.AllowNew = false;
            this.dgList.DataSource = this.dtvList;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing) {
                if (components != null) {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer dispose
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmTemplatePractice));
            this.ToolTip1 = new System.Windows.Forms.ToolTip();
            this.Label1 = new System.Windows.Forms.Label();
            this.dgList = new DevExpress.XtraGrid.GridControl();
            this.dvList = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.colTitle = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Annuler = new DevExpress.XtraEditors.SimpleButton();
            this.OK = new DevExpress.XtraEditors.SimpleButton();
            ((System.ComponentModel.ISupportInitialize)(this.dgList)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvList)).BeginInit();
            this.SuspendLayout();
            // 
            // Label1
            // 
            this.Label1.BackColor = System.Drawing.SystemColors.Control;
            this.Label1.Cursor = System.Windows.Forms.Cursors.Default;
            resources.ApplyResources(this.Label1, "Label1");
            this.Label1.ForeColor = System.Drawing.SystemColors.ControlText;
            this.Label1.Name = "Label1";
            // 
            // dgList
            // 
            resources.ApplyResources(this.dgList, "dgList");
            this.dgList.LookAndFeel.UseDefaultLookAndFeel = false;
            this.dgList.LookAndFeel.UseWindowsXPTheme = true;
            this.dgList.MainView = this.dvList;
            this.dgList.Name = "dgList";
            this.dgList.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.dvList});
            // 
            // dvList
            // 
            this.dvList.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.colTitle});
            this.dvList.FocusRectStyle = DevExpress.XtraGrid.Views.Grid.DrawFocusRectStyle.RowFocus;
            this.dvList.GridControl = this.dgList;
            this.dvList.Name = "dvList";
            this.dvList.OptionsBehavior.Editable = false;
            this.dvList.OptionsCustomization.AllowColumnMoving = false;
            this.dvList.OptionsCustomization.AllowFilter = false;
            this.dvList.OptionsCustomization.AllowGroup = false;
            this.dvList.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.dvList.OptionsView.ShowGroupPanel = false;
            this.dvList.OptionsView.ShowHorzLines = false;
            this.dvList.OptionsView.ShowIndicator = false;
            this.dvList.OptionsView.ShowVertLines = false;
            this.dvList.ShowButtonMode = DevExpress.XtraGrid.Views.Base.ShowButtonModeEnum.ShowOnlyInEditor;
            this.dvList.SortInfo.AddRange(new DevExpress.XtraGrid.Columns.GridColumnSortInfo[] {
            new DevExpress.XtraGrid.Columns.GridColumnSortInfo(this.colTitle, DevExpress.Data.ColumnSortOrder.Ascending)});
            this.dvList.FocusedRowChanged += new DevExpress.XtraGrid.Views.Base.FocusedRowChangedEventHandler(this.dvList_FocusedRowChanged);
            this.dvList.DoubleClick += new System.EventHandler(this.dvList_DoubleClick);
            // 
            // colTitle
            // 
            resources.ApplyResources(this.colTitle, "colTitle");
            this.colTitle.FieldName = "PT_Title";
            this.colTitle.Name = "colTitle";
            // 
            // Annuler
            // 
            this.Annuler.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.Annuler, "Annuler");
            this.Annuler.LookAndFeel.UseDefaultLookAndFeel = false;
            this.Annuler.LookAndFeel.UseWindowsXPTheme = true;
            this.Annuler.Name = "Annuler";
            this.Annuler.Click += new System.EventHandler(this.Annuler_Click);
            // 
            // OK
            // 
            this.OK.Appearance.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.OK.Appearance.Options.UseFont = true;
            resources.ApplyResources(this.OK, "OK");
            this.OK.LookAndFeel.UseDefaultLookAndFeel = false;
            this.OK.LookAndFeel.UseWindowsXPTheme = true;
            this.OK.Name = "OK";
            this.OK.Click += new System.EventHandler(this.OK_Click);
            // 
            // frmTemplatePractice
            // 
            resources.ApplyResources(this, "$this");
            this.CancelButton = this.Annuler;
            this.ControlBox = false;
            this.Controls.Add(this.OK);
            this.Controls.Add(this.Annuler);
            this.Controls.Add(this.dgList);
            this.Controls.Add(this.Label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmTemplatePractice";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Closed += new System.EventHandler(this.frmTemplatePractice_Closed);
            this.Load += new System.EventHandler(this.frmTemplatePractice_Load);
            ((System.ComponentModel.ISupportInitialize)(this.dgList)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dvList)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion Windows Form Designer dispose

        #region Evenement

        /// <summary>
        /// frmTemplatePractice - frmTemplatePractice_Load
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmTemplatePractice_Load(object sender, System.EventArgs e) {
            // Outside the tutorial the saved window layout is restored; during it the form is
            // placed at (65, 100).
            if (!TutorialControler.OnProcess) {
                GlobalPrefs.setFormConfig(this);
            } else {
                this.Location = new System.Drawing.Point(65, 100);
            }
            // Reports the Load call to the tutorial controller on both paths.
            TutorialControler.MethodCalled(this, MethodInfo.GetCurrentMethod());
        }

        /// <summary>
        /// frmTemplatePractice - frmTemplatePractice_Closed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void frmTemplatePractice_Closed(object sender, System.EventArgs e) {
            // When the tutorial forbids this step, the layout is not saved.
            if (!TutorialControler.CanCallMethod(this, MethodInfo.GetCurrentMethod())) {
                return;
            }
            GlobalPrefs.saveFormConfig(this);
        }

        /// <summary>
        /// frmTemplatePractice - Annuler_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void Annuler_Click(object sender, System.EventArgs e) {
            // The tutorial can block cancelling; if it does, the dialog stays open.
            if (!TutorialControler.CanCallMethod(this, MethodInfo.GetCurrentMethod()))
                return;

            this.DialogResult = DialogResult.Cancel;
            this.Close();
        }

        /// <summary>
        /// frmTemplatePractice - OK_Click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OK_Click(object sender, System.EventArgs e) {
            if (!TutorialControler.OnProcess) {
                // With no selected row, nothing happens and the dialog stays open.
                if (dvList.SelectedRowsCount > 0) {
                    System.Data.DataRow row = dvList.GetDataRow(dvList.FocusedRowHandle);

                    // PT_ID is parsed as a long to read the template; a non-numeric value throws
                    // FormatException.
                    this.seance = PracticesTemplateDB.readTemplate(long.Parse(row["PT_ID"].ToString()));
                    // The template's own title is kept here for getResultTitle, while the seance
                    // title is cleared so the new practice starts without one.
                    this.templateTitle = row["PT_Title"].ToString();
                    this.seance.Title = "";
                    this.seance.Module = row["PT_Module"].ToString();

                    // on charge le logo qu'il n'est pas sauvegardé dans le fichier
                    if (this.seance.Entete.Sequence.leftLogo != null && this.seance.Entete.Sequence.leftLogo.Image == null) {
                        // When the left logo has no image, the header logo file in the templates
                        // folder is loaded and copied into a new Bitmap; disposing the loaded
                        // image frees the file, and only the copy is kept.
                        using (System.Drawing.Image logo = System.Drawing.Image.FromFile(PracticesPrefs.PracticesTemplatePath + "\\PrHdLg.tth"))
                            this.seance.Entete.Sequence.leftLogo.TemplateLogoImage = new System.Drawing.Bitmap(logo);
                        this.seance.Entete.Sequence.leftLogo.ImgScale = 100;
                    } else if (this.seance.Entete.Sequence.leftLogo == null && this.seance.Entete.Sequence.rightLogo != null && this.seance.Entete.Sequence.rightLogo.Image == null) {
                        // The right logo is filled only when there is no left logo, so at most one
                        // side gets the template image.
                        using (System.Drawing.Image logo = System.Drawing.Image.FromFile(PracticesPrefs.PracticesTemplatePath + "\\PrHdLg.tth"))
                            this.seance.Entete.Sequence.rightLogo.TemplateLogoImage = new System.Drawing.Bitmap(logo);
                        this.seance.Entete.Sequence.rightLogo.ImgScale = 100;
                    }

                    // Stores the chosen template's ID as the last template used.
                    PracticesPrefs.LastPracticeTemplate = long.Parse(row["PT_ID"].ToString());

                    this.DialogResult = DialogResult.OK;
                    this.Close();
                }
            } else {
                // Tutorial path: the fixed template ID 9001 is read whatever the grid selection.
                this.seance = PracticesTemplateDB.readTemplate(9001);
                this.DialogResult = DialogResult.OK;
                this.Close();
            }
        }

        /// <summary>
        /// frmTemplatePractice - dvList_FocusedRowChanged
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dvList_FocusedRowChanged(object sender, FocusedRowChangedEventArgs e) {
            // OK is usable only while a row is selected.
            this.OK.Enabled = (dvList.SelectedRowsCount > 0);
        }

        /// <summary>
        /// frmTemplatePractice - dvList_DoubleClick
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void dvList_DoubleClick(object sender, System.EventArgs e) {
            // Routes through OK_Click, so the tutorial and selection checks apply to double-clicks
            // too.
            if (dvList.SelectedRowsCount > 0) {
                this.OK_Click(this, new System.EventArgs());
            }
        }

        #endregion Evenement

        #region Méthodes

        /// <summary>
        /// Null unless OK completed; on the tutorial path it holds template 9001.
        /// </summary>
        public SeanceEntrainement getResult() {
            return this.seance;
        }

        /// <summary>
        /// Empty unless a template was picked from the grid outside the tutorial.
        /// </summary>
        public string getResultTitle() {
            return this.templateTitle;
        }

        #endregion Méthodes
    }
}
