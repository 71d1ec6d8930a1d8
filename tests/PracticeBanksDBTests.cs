/*
 * Tests PracticeBanksDB, PracticesTemplateDB, PracticeBankItem and PracticesPrefs directly,
 * without forms. Practices saved into fresh banks are read back from QuabeLixDB.curDataSet tables,
 * from their files on disk and from exported archives. Calling QuabeLixDB.Reset after writing
 * makes some asserts read state back as a restart would. Other tests pin how title clashes are
 * handled when moving or copying, how deletes are announced and how key point texts are stored.
 */
using System;
using System.Data;
using System.IO;
using System.Linq;
using QuabeLix.Database;
using QuabeLix.DrawTools.Draw;
using QuabeLix.DrawTools.Draw.Surface;
using QuabeLix.DrawTools.Enums;
using QuabeLix.Exceptions;
using QuabeLix.Practices;
using QuabeLix.Utils;
using Xunit;
using static Practices.Tests.Sandbox;

namespace Practices.Tests
{
	/// <summary>
	/// Shares the "Practices" collection with the dialog tests so xUnit never runs them alongside
	/// each other on the same static database state.
	/// </summary>
	[Collection("Practices")]
	public class PracticeBanksDBTests
	{
		/// <summary>
		/// After Reset, the two practices still have distinct IDs, both files, both bank list
		/// entries and a readable session with two exercises.
		/// </summary>
		[Fact]
		public void SavedPracticesKeepTheirOwnIDsAfterTheProgramStartsAgain()
		{
			long bank = Fresh("Bank A")[0];
			long one = Save(bank, "One");
			long two = Save(bank, "Two");

			QuabeLixDB.Reset();

			Assert.NotEqual(one, two);
			Assert.Equal("One,Two", Titles(bank));
			Assert.True(File.Exists(PracticeFile(one)) && File.Exists(PracticeFile(two)));
			Assert.Equal(2, PracticeBanksDB.getPracticeBank(bank).getPracticesList().Count);
			Assert.Equal(2, PracticeBanksDB.readPractice(two, false).ExerciceCount());
		}

		/// <summary>
		/// Sample normally stores 10 key points. Here one point is set to a text that already
		/// occurs, so 10 becomes 9 rows, with that text kept once. A 300-character point is stored
		/// cut to 255. Rows sorted by PP_ID start with the warm up text.
		/// </summary>
		[Fact]
		public void KeyPointsAreKeptOnceEachHeaderFirstAndCutTo255()
		{
			long bank = Fresh("Bank A")[0];
			SeanceEntrainement seance = Sample("Points");
			TextField twice = (TextField)seance.getExercice(1).getExerciSeq(0).getPtCle(0);
			twice.StraightText = "Chest pass to the partner";
			TextField longText = (TextField)seance.getExercice(1).getExerciSeq(0).getPtCle(1);
			longText.StraightText = new string('x', 300);
			seance.IDBank = bank;

			PracticeBanksDB.SavePractice(seance);

			DataRow[] rows = QuabeLixDB.curDataSet.Tables["tblPracticeKeyPoints"].Select("PR_ID=" + seance.ID, "PP_ID");
			Assert.Equal(9, rows.Length);
			Assert.Equal("Warm up for ten minutes before the first drill", rows[0]["PP_Value"]);
			Assert.Equal(1, rows.Count(r => (string)r["PP_Value"] == "Chest pass to the partner"));
			Assert.Equal(255, rows.Max(r => ((string)r["PP_Value"]).Length));
		}

		/// <summary>
		/// NBDrills counts per bank, including 0 for an empty bank. A second bank titled "Bank A"
		/// breaks a table constraint. A bank item added with a practice in it stores that practice
		/// too, so the fourth row counts 1.
		/// </summary>
		[Fact]
		public void BankListCountsThePracticesOfEachBank()
		{
			long[] banks = Fresh("Bank A", "Bank B", "Bank C");
			Save(banks[0], "One");
			Save(banks[0], "Two");
			Save(banks[2], "Three");

			DataView list = PracticeBanksDB.getPracticeBanksListWithDrills();

			Assert.Equal(new[] { "Bank A:2", "Bank B:0", "Bank C:1" }, list.Cast<DataRowView>().Select(r => r["PB_Title"] + ":" + r["NBDrills"]));
			Assert.Equal(banks[1], PracticeBanksDB.getPracticeBankID("Bank B"));
			Assert.Equal(-1, PracticeBanksDB.getPracticeBankID("None"));
			Assert.Throws<ConstraintException>(() => PracticeBanksDB.addPracticeBank(new PracticeBankItem(-1, "Bank A")));

			PracticeBankItem withPractice = new PracticeBankItem(-1, "Bank D");
			withPractice.addPractice(new PracticeItem(7, "Seven"));
			PracticeBanksDB.addPracticeBank(withPractice);
			Assert.Equal("Seven", Titles(withPractice.ID));
			Assert.Equal("1", PracticeBanksDB.getPracticeBanksListWithDrills()[3]["NBDrills"]);
		}

		/// <summary>
		/// A title already in the target bank makes moveValide false and getMoveCollission return
		/// the clashing ID; without a clash it returns -1. Unknown bank IDs throw
		/// InvalidIDException.
		/// </summary>
		[Fact]
		public void MoveChecksFindTitleClashesInTheTargetBank()
		{
			long[] banks = Fresh("Bank A", "Bank B");
			long one = Save(banks[0], "One");
			long two = Save(banks[0], "Two");
			long clash = Save(banks[1], "Two");

			Assert.True(PracticeBanksDB.moveValide(one, banks[0], banks[1]));
			Assert.False(PracticeBanksDB.moveValide(two, banks[0], banks[1]));
			Assert.Equal(-1, PracticeBanksDB.getMoveCollission(one, banks[0], banks[1]));
			Assert.Equal(clash, PracticeBanksDB.getMoveCollission(two, banks[0], banks[1]));
			Assert.Throws<InvalidIDException>(() => PracticeBanksDB.getMoveCollission(one, -5, -6));
			Assert.Throws<InvalidIDException>(() => PracticeBanksDB.moveValide(one, -5, banks[1]));
		}

		/// <summary>
		/// Moving without asking: "One" is rewritten with the new bank ID. "Two" clashes, so the
		/// moved copy is dropped with its file and the target's own "Two" stays.
		/// </summary>
		[Fact]
		public void MovingRewritesThePracticeInItsNewBankAndDropsItOnATitleClash()
		{
			long[] banks = Fresh("Bank A", "Bank B");
			long one = Save(banks[0], "One");
			long two = Save(banks[0], "Two");
			long clash = Save(banks[1], "Two");

			PracticeBanksDB.movePractice(one, banks[1]);
			PracticeBanksDB.movePractice(two, banks[1]);

			Assert.Equal("", Titles(banks[0]));
			Assert.Equal("One,Two", Titles(banks[1]));
			Assert.Equal(banks[1], PracticeBanksDB.readPractice(one, false).IDBank);
			Assert.False(PracticeBanksDB.validatePractice(two));
			Assert.False(File.Exists(PracticeFile(two)));
			Assert.True(PracticeBanksDB.validatePractice(clash));
		}

		/// <summary>
		/// The copy gets a new ID and its own readable file but keeps both dates, and the source
		/// bank still holds the original.
		/// </summary>
		[Fact]
		public void CopyGetsANewIDAndFileAndKeepsTheDates()
		{
			long[] banks = Fresh("Bank A", "Bank B");
			long one = Save(banks[0], "One");
			DataRow source = QuabeLixDB.curDataSet.Tables["tblPractices"].Rows.Find(one);

			PracticeBanksDB.CopyPractice(one, banks[0], banks[1]);

			DataRow copy = PracticeRows(banks[1]).Single();
			long copyID = (long)copy["PR_ID"];
			Assert.NotEqual(one, copyID);
			Assert.Equal(source["PR_DateCreation"], copy["PR_DateCreation"]);
			Assert.Equal(source["PR_DateModification"], copy["PR_DateModification"]);
			Assert.Equal("One", PracticeBanksDB.readPracticeTTH(PracticeFile(copyID)).Title);
			Assert.Equal("One", Titles(banks[0]));
		}

		/// <summary>
		/// onPractDelete fires once per practice with the bank and practice ID, here "Two" before
		/// "One". Afterwards the bank ID is unknown, so both a second delete and a lookup in it
		/// throw.
		/// </summary>
		[Fact]
		public void DeletingABankDeletesItsPracticesAndTellsEachOne()
		{
			long[] banks = Fresh("Bank A", "Bank B");
			long one = Save(banks[0], "One");
			long two = Save(banks[0], "Two");
			long kept = Save(banks[1], "Kept");
			string told = "";
			QuabeLix.Practices.Events.PractDeletedHandler handler = (bank, id) => told += bank + "/" + id + " ";
			PracticeBanksDB.onPractDelete += handler;

			PracticeBanksDB.delPracticeBank(banks[0]);
			// The event belongs to the type, so the handler is detached at once to stop later
			// tests appending to this test's string.
			PracticeBanksDB.onPractDelete -= handler;

			Assert.Equal(banks[0] + "/" + two + " " + banks[0] + "/" + one + " ", told);
			Assert.False(File.Exists(PracticeFile(one)) || File.Exists(PracticeFile(two)));
			Assert.False(PracticeBanksDB.validatePracticeBank(banks[0]));
			Assert.Equal(1, PracticeBanksDB.count());
			Assert.True(PracticeBanksDB.validatePractice(kept));
			Assert.Throws<InvalidIDException>(() => PracticeBanksDB.delPracticeBank(banks[0]));
			Assert.Throws<InvalidIDException>(() => PracticeBanksDB.getPracticeID(banks[0], "One"));
		}

		/// <summary>
		/// The animation source is deleted after saving and the animation folder emptied. That way
		/// the six bytes can only come back from the practice archive. With Fl0.tth already taken,
		/// the extracted file becomes Fl1.tth.
		/// </summary>
		[Fact]
		public void AFlashAnimationTravelsInTheArchiveAndComesOutInTheAnimationFolder()
		{
			long bank = Fresh("Bank A")[0];
			string anim = Path.Combine(GlobalPrefs.QuabeLixTempFolder, "jump.swf");
			File.WriteAllBytes(anim, new byte[] { 70, 87, 83, 1, 2, 3 });
			SeanceEntrainement seance = Sample("Animated");
			seance.getExercice(1).addSurface(new DrawSurface(AnimationType.flash, anim));
			seance.IDBank = bank;
			PracticeBanksDB.SavePractice(seance);
			File.Delete(anim);
			foreach (string old in Directory.GetFiles(GlobalPrefs.QuabeLixAnimFolder))
				File.Delete(old);
			File.WriteAllText(Path.Combine(GlobalPrefs.QuabeLixAnimFolder, "Fl0.tth"), "taken");

			DrawSurface surface = PracticeBanksDB.readPractice(seance.ID, false).getExercice(1).GetSurfaceWithFlashAnim(1);

			Assert.Equal(Path.Combine(GlobalPrefs.QuabeLixAnimFolder, "Fl1.tth"), surface.FlashAnimfilename);
			Assert.Equal(new byte[] { 70, 87, 83, 1, 2, 3 }, File.ReadAllBytes(surface.FlashAnimfilename));
		}

		/// <summary>
		/// Both exports are zip archives with an info entry naming the content kind. The export by
		/// ID holds exactly two entries, and its inner file, named by the ID, reads back as "One".
		/// The template export names its inner entry with 0.
		/// </summary>
		[Fact]
		public void ExportsHoldThePracticeArchiveAndItsInfo()
		{
			long bank = Fresh("Bank A")[0];
			long id = Save(bank, "One");

			string byID = PracticeBanksDB.ExportPracticeToTempFile(id);
			string byTemplate = Path.GetTempFileName();
			PracticeBanksDB.ExportPracticeTemlp(Sample("Template"), byTemplate);

			Chilkat.Zip zip = OpenExport(byID);
			Assert.Equal(2, zip.NumEntries);
			Assert.Contains("<Content>Practice</Content>", zip.GetEntryByName("info").UnzipToString(0, "utf-8"));
			Assert.Contains("<Title>One</Title>", zip.GetEntryByName("info").UnzipToString(0, "utf-8"));
			string inner = Path.Combine(GlobalPrefs.QuabeLixTempFolder, id + PracticeBanksDB.PRACTICE_EXTENSION);
			zip.GetEntryByName(id + PracticeBanksDB.PRACTICE_EXTENSION).Extract(GlobalPrefs.QuabeLixTempFolder);
			Assert.Equal("One", PracticeBanksDB.readPracticeTTH(inner).Title);

			zip = OpenExport(byTemplate);
			Assert.Contains("<Content>PracticeTemplate</Content>", zip.GetEntryByName("info").UnzipToString(0, "utf-8"));
			Assert.NotNull(zip.GetEntryByName("0" + PracticeBanksDB.PRACTICE_EXTENSION));
			// Reading a practice file that does not exist throws FileNotFoundException.
			Assert.Throws<FileNotFoundException>(() => PracticeBanksDB.readPracticeTTH(byTemplate + ".missing"));
		}

		/// <summary>
		/// Sets the archive password before OpenZip and returns the open archive for the caller to
		/// read entries from.
		/// </summary>
		private static Chilkat.Zip OpenExport(string file)
		{
			Chilkat.Zip zip = new Chilkat.Zip();
			zip.SetPassword("ZIP_PASSWORD_PLACEHOLDER");
			zip.OpenZip(file);
			return zip;
		}

		/// <summary>
		/// An accented title must come back unchanged both from a saved practice and from a saved
		/// template.
		/// </summary>
		[Fact]
		public void AccentedTitlesComeBackTheSameFromPracticesAndTemplates()
		{
			long bank = Fresh("Bank A")[0];
			string title = "\u00C9chauffement \u00E0 deux";
			long id = Save(bank, title);
			PracticesTemplateDB.saveTemplatePractice(Sample(title));

			Assert.Equal(title, PracticeBanksDB.readPractice(id, false).Title);
			Assert.Equal(title, PracticesTemplateDB.readTemplate(PracticesTemplateDB.FindID(title)).Title);
		}

		/// <summary>
		/// Both ClearAll calls followed by Reset leave no banks, practices, templates or key point
		/// rows, and remove the practice and template files.
		/// </summary>
		[Fact]
		public void ClearAllEmptiesBanksPracticesAndTemplatesInTheFile()
		{
			long bank = Fresh("Bank A")[0];
			long id = Save(bank, "One");
			PracticesTemplateDB.saveTemplatePractice(Sample("Template"));
			string template = Path.Combine(PracticesPrefs.PracticesTemplatePath, PracticesTemplateDB.FindID("Template") + PracticesTemplateDB.PRACTICE_EXTENSION);
			Assert.True(File.Exists(template));

			PracticeBanksDB.ClearAll();
			PracticesTemplateDB.ClearAll();
			QuabeLixDB.Reset();

			Assert.Equal(0, PracticeBanksDB.count());
			Assert.Equal(0, PracticeBanksDB.countPractice());
			Assert.Equal(0, PracticesTemplateDB.count());
			Assert.Equal(0, QuabeLixDB.curDataSet.Tables["tblPracticeKeyPoints"].Rows.Count);
			Assert.False(File.Exists(PracticeFile(id)) || File.Exists(template));
		}

		/// <summary>
		/// A PracticeBankItem in memory rejects a duplicate practice ID and throws
		/// InvalidIDException for any lookup, update or delete of an ID it does not hold.
		/// </summary>
		[Fact]
		public void ABankItemAddsOnlyNewIDsAndFindsOnlyKnownOnes()
		{
			PracticeBankItem bank = new PracticeBankItem(1, "Bank");
			bank.addPractice(new PracticeItem(5, "Five"));

			Assert.Throws<InvalidIDException>(() => bank.addPractice(new PracticeItem(5, "Again")));
			Assert.Throws<InvalidIDException>(() => bank.getPractice(6));
			Assert.Throws<InvalidIDException>(() => bank.updatePractice(new PracticeItem(6, "Six")));
			Assert.Throws<InvalidIDException>(() => bank.delPractice(6));
			bank.updatePractice(new PracticeItem(5, "Renamed"));
			Assert.Equal("Renamed", bank.getPractice(5).Title);
			bank.delPractice(5);
			Assert.False(bank.validatePractice(5));
		}

		/// <summary>
		/// A stored value that is not a number reads back as -1, while a number set through the
		/// property reads back as set.
		/// </summary>
		[Fact]
		public void AStoredBankIDThatIsNoNumberReadsAsNone()
		{
			UtilsPref.setUserPref("LastPracticeBankID", "abc");
			Assert.Equal(-1, PracticesPrefs.LastPracticeBankID);
			PracticesPrefs.LastPracticeBankID = 42;
			Assert.Equal(42, PracticesPrefs.LastPracticeBankID);
		}
	}
}
