/*
 * Tests the practice template dialogs and store against the sandbox database: saving a template
 * through the save dialog, opening one through the template picker, and listing templates by
 * filter. Each test first calls Fresh(), which gives new folders and database, basketball as the
 * sport and the goalie add-in off. Tests in the "Practices" collection share one Sandbox and run
 * one after another. Dialogs are driven through their non-public controls with the Ui helpers.
 */
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using QuabeLix.App_Manager;
using QuabeLix.Database;
using QuabeLix.DrawTools.Draw;
using QuabeLix.Exceptions;
using QuabeLix.Practices;
using QuabeLix.Practices.Forms;
using QuabeLix.Utils.Enums;
using QuabeLix.Version;
using QuabeLix.Version.Enums;
using Xunit;
using static Practices.Tests.Sandbox;

namespace Practices.Tests
{
	[Collection("Practices")]
	public class TemplateTests
	{
		[Fact]
		public void SaveTemplateDialogSetsTitleAndSportsThenTheTemplateIsStored()
		{
			Fresh();
			SeanceEntrainement seance = Sample("Passing");
			using (frmSaveTemplatePractice form = Ui.Show(new frmSaveTemplatePractice(seance)))
			{
				CheckedListBoxControl sports = Ui.Field<CheckedListBoxControl>(form, "clbSportsSupport");
				Control save = Ui.Field<Control>(form, "sbSave");
				// The dialog starts with the current sport's entries checked, here BASKETBALL and
				// BASKETBALL_FEMALE.
				Assert.Equal(new object[] { "BASKETBALL", "BASKETBALL_FEMALE" }, Enumerable.Range(0, sports.CheckedItems.Count).Select(i => sports.CheckedItems[i]));
				Assert.Equal("Passing", Ui.Field<TextEdit>(form, "txtTitle").Text);
				// simpleButton1 checks all 18 entries, btClearAll unchecks them all, and sbSave is
				// enabled only while at least one entry is checked.
				Ui.Click(form, "simpleButton1");
				Assert.Equal(18, sports.CheckedItems.Count);
				Assert.True(save.Enabled);
				Ui.Click(form, "btClearAll");
				Assert.Empty(sports.CheckedItems);
				Assert.False(save.Enabled);
				// Entry 4 is the one that ends up as the single FOOTBALL sport after the dialog
				// closes.
				sports.SetItemChecked(4, true);
				Application.DoEvents();
				Assert.True(save.Enabled);
				Ui.Field<TextEdit>(form, "txtTitle").Text = "Drills";
				Ui.Click(form, "sbSave");
				Assert.Equal(DialogResult.OK, form.DialogResult);
			}
			Assert.Equal("Drills", seance.Title);
			Assert.Equal(TypeSubSports.FOOTBALL, seance.SportsSupported.Single().SubSport);

			// Saving sets the template's ID on the object, adds one tblPracticeTemplatesSports row
			// per sport, and writes a file named by ID in the template folder.
			PracticesTemplateDB.saveTemplatePractice(seance);
			long id = PracticesTemplateDB.FindID("Drills");
			Assert.Equal(id, seance.ID);
			Assert.Equal("FOOTBALL", QuabeLixDB.curDataSet.Tables["tblPracticeTemplatesSports"].Select("PT_ID=" + id).Single()["SS_ID"]);
			Assert.True(File.Exists(Path.Combine(PracticesPrefs.PracticesTemplatePath, id + PracticesTemplateDB.PRACTICE_EXTENSION)));

			// A title already stored shows lblOverwrite; saving it again keeps one template and
			// gives it the sample's two sports.
			using (frmSaveTemplatePractice form = Ui.Show(new frmSaveTemplatePractice(Sample("Drills"))))
				Assert.True(Ui.Field<Label>(form, "lblOverwrite").Visible);
			PracticesTemplateDB.saveTemplatePractice(Sample("Drills"));
			Assert.Equal(1, PracticesTemplateDB.count());
			Assert.Equal(2, QuabeLixDB.curDataSet.Tables["tblPracticeTemplatesSports"].Select("PT_ID=" + id).Length);
		}

		[Fact]
		public void TemplateDialogOpensTheChosenTemplateUntitled()
		{
			Fresh();
			PracticesTemplateDB.saveTemplatePractice(Sample("Passing"));
			long id = PracticesTemplateDB.FindID("Passing");
			using (frmTemplatePractice form = Ui.Show(new frmTemplatePractice()))
			{
				Assert.Equal(1, Ui.Field<GridView>(form, "dvList").DataRowCount);
				Ui.Click(form, "OK");
				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.Equal("Passing", form.getResultTitle());
				// The result comes back with an empty title so it opens untitled, while
				// getResultTitle still gives the template's name.
				Assert.Equal("", form.getResult().Title);
				Assert.Equal(id, form.getResult().ID);
				Assert.Equal(2, form.getResult().ExerciceCount());
			}
			// Confirming also records this template as the last one used.
			Assert.Equal(id, PracticesPrefs.LastPracticeTemplate);
		}

		/// <summary>
		/// Titles of the templates the filter returns, sorted and comma-joined, e.g. "Basket,Hand".
		/// </summary>
		private static string Titles(TemplateOpenFilter filter)
		{
			return string.Join(",", PracticesTemplateDB.getTemplatePracticeList(filter).ToTable().Select("", "PT_Title").Select(r => r["PT_Title"]));
		}

		[Fact]
		public void TemplateListShowsAddInTemplatesOnlyWithTheAddInAndFiltersBySport()
		{
			Fresh();
			PracticesTemplateDB.saveTemplatePractice(Sample("Basket"));
			SeanceEntrainement hand = Sample("Hand");
			hand.SportsSupported = new[] { new SportInfo(TypeSubSports.HANDBALL) };
			PracticesTemplateDB.saveTemplatePractice(hand);
			SeanceEntrainement goalie = Sample("Goalie");
			goalie.Module = "goalie";
			PracticesTemplateDB.saveTemplatePractice(goalie);

			// A template with Module "goalie" is listed only with the add-in on; CurSport leaves
			// out Hand because the sport is basketball.
			Assert.Equal("Basket,Hand", Titles(TemplateOpenFilter.ALL));
			Assert.Equal("Basket", Titles(TemplateOpenFilter.CurSport));
			BigBoss.GoalieDrillAddIn = true;
			Assert.Equal("Basket,Goalie,Hand", Titles(TemplateOpenFilter.ALL));
			Assert.Equal("Basket,Goalie", Titles(TemplateOpenFilter.CurSport));
			Assert.Throws<InvalidIDException>(() => PracticesTemplateDB.readTemplate(8999));
			// Once deleted, the goalie template is no longer listed, even with the add-in on.
			PracticesTemplateDB.delTemplatePractice(goalie.ID);
			Assert.Equal("Basket,Hand", Titles(TemplateOpenFilter.ALL));
		}
	}
}
