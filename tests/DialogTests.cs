/*
 * Drives the practice dialogs end to end. Each test builds fresh banks through the Sandbox helpers
 * and shows a real form. Ui fills fields and clicks buttons by control name, and a Modals scope
 * answers the dialogs the form raises and records what was shown. Answers are queued in the order
 * the test expects those dialogs to appear. Assertions check both the form's own state and the
 * database tables and practice files left behind. The tests rely on the standard edition and demo
 * mode being in force until they set the BigBoss flags themselves.
 */
using System;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid.Views.Grid;
using QuabeLix.App_Manager;
using QuabeLix.Database;
using QuabeLix.DrawTools.Draw;
using QuabeLix.Practices;
using QuabeLix.Practices.Forms;
using QuabeLix.Utils;
using QuabeLix.Version;
using QuabeLix.Version.Enums;
using Xunit;
using static Practices.Tests.Sandbox;

namespace Practices.Tests
{
	/// <summary>
	/// Sharing the "Practices" collection with PracticeBanksDBTests makes xUnit run these tests one
	/// at a time rather than in parallel. They need this because they all touch the static data
	/// set, preferences, BigBoss flags and program sport.
	/// </summary>
	[Collection("Practices")]
	public class DialogTests
	{
		/// <summary>
		/// Looks up a localized resource string by key. Assertions then compare against the message
		/// text the dialogs load, not a fixed translation.
		/// </summary>
		private static string Text(string name)
		{
			return Practices_Ressource.getStringValue(name);
		}

		/// <summary>
		/// The first save into an empty bank stores the typed title, a drill count of 2, the
		/// practice file and 10 key point rows. A second save of a sample already titled "Passing"
		/// must show the overwrite label and keep the same PR_ID instead of adding a row.
		/// </summary>
		[Fact]
		public void SaveDialogAddsAPracticeThenOverwritesTheSameTitle()
		{
			long bank = Fresh("Bank A")[0];
			using (frmSavePract form = Ui.Show(new frmSavePract(Sample("Draft"))))
			{
				Ui.Field<TextBox>(form, "txtTitle").Text = "Passing";
				// The label stays hidden because no practice with this title exists yet.
				Assert.False(Ui.Field<Label>(form, "lblOverwrite").Visible);
				Ui.Click(form, "cmdSave");
				Assert.Equal(DialogResult.OK, form.DialogResult);
			}
			DataRow saved = PracticeRows(bank).Single();
			long id = (long)saved["PR_ID"];
			Assert.Equal("Passing", saved["PR_Title"]);
			Assert.Equal(2L, saved["PR_NBDrills"]);
			Assert.True(File.Exists(PracticeFile(id)));
			Assert.Equal(10, QuabeLixDB.curDataSet.Tables["tblPracticeKeyPoints"].Select("PR_ID=" + id).Length);

			// The sample already carries the saved title, so the overwrite label shows without
			// typing anything.
			using (frmSavePract form = Ui.Show(new frmSavePract(Sample("Passing"))))
			{
				Assert.True(Ui.Field<Label>(form, "lblOverwrite").Visible);
				Ui.Click(form, "cmdSave");
			}
			// Single() proves no second row was added, and the ID check proves the first row was
			// reused.
			Assert.Equal(id, (long)PracticeRows(bank).Single()["PR_ID"]);
		}

		/// <summary>
		/// A title of spaces alone leaves Save disabled. The remote bank button closes the dialog
		/// with Retry instead of OK, and nothing is written.
		/// </summary>
		[Fact]
		public void SaveDialogWantsATitleAndHandsTheRemoteBankBack()
		{
			Fresh("Bank A");
			using (frmSavePract form = Ui.Show(new frmSavePract(Sample("Passing"))))
			{
				Ui.Field<TextBox>(form, "txtTitle").Text = "   ";
				Assert.False(Ui.Field<Control>(form, "cmdSave").Enabled);
				Ui.Click(form, "sbRemoteBank");
				Assert.Equal(DialogResult.Retry, form.DialogResult);
			}
			Assert.Equal(0, PracticeBanksDB.countPractice());
		}

		/// <summary>
		/// Fresh with no names leaves no bank to save into. Clicking Save must neither close with
		/// OK nor write a practice.
		/// </summary>
		[Fact]
		public void SaveDialogStaysOpenWhenNoBankIsSelected()
		{
			Fresh();
			using (frmSavePract form = Ui.Show(new frmSavePract(Sample("Passing"))))
			{
				Ui.Click(form, "cmdSave");
				Assert.NotEqual(DialogResult.OK, form.DialogResult);
			}
			Assert.Equal(0, PracticeBanksDB.countPractice());
		}

		/// <summary>
		/// With MultiSelect on, each selected row raises onPracticeOpen and then onPract_Path_Open.
		/// The second event gets the total and how many remain after this practice: 2/1 after
		/// "One", 2/0 after "Two". getResult then holds the last practice read, and the bank is
		/// remembered in preferences.
		/// </summary>
		[Fact]
		public void OpenListReadsEachSelectedPracticeAndCountsDown()
		{
			long bank = Fresh("Bank A")[0];
			Save(bank, "One");
			Save(bank, "Two");
			string told = "";
			Point? remote = null;
			using (frmOuvrirPractList form = new frmOuvrirPractList(bank))
			{
				form.MultiSelect = true;
				form.onPracticeOpen += se => told += se.Title + " ";
				form.onPract_Path_Open += (se, total, left) => { told += total + "/" + left + " "; return true; };
				// The point RemoteRequest carries must equal the form's own location.
				form.RemoteRequest += (pt, copy) => remote = pt;
				Ui.Show(form);
				Ui.Click(form, "sbRemoteBank");
				Assert.Equal(form.Location, remote);
				Ui.SelectRows(form, "PractList", 0, 1);
				Ui.Click(form, "OpenBut");
				Assert.Equal("One 2/1 Two 2/0 ", told);
				Assert.Equal("Two", form.getResult().Title);
			}
			Assert.Equal(bank, PracticesPrefs.LastPracticeBankID);
		}

		/// <summary>
		/// In the Pro edition the bank combo starts on the bank passed to the constructor, here the
		/// second one, and that bank becomes the remembered one.
		/// </summary>
		[Fact]
		public void OpenListStartsOnTheBankAskedFor()
		{
			long[] banks = Fresh("Bank A", "Bank B");
			// Pro is set first so the standard edition's bank selection prompt, checked in a later
			// test, does not appear.
			BigBoss.ProEdition = true;
			using (frmOuvrirPractList form = Ui.Show(new frmOuvrirPractList(banks[1])))
				Assert.Equal(banks[1], Ui.Field<ComboBox>(form, "cmbBank").SelectedValue);
			Assert.Equal(banks[1], PracticesPrefs.LastPracticeBankID);
		}

		/// <summary>
		/// Setting CancelMultipleOpen from the first onPracticeOpen stops the batch, so "Two" is
		/// never read. onPract_Path_Open arrives once more with a null practice and 0/0 to mark the
		/// end.
		/// </summary>
		[Fact]
		public void OpenListStopsTheBatchWhenAListenerCancels()
		{
			long bank = Fresh("Bank A")[0];
			Save(bank, "One");
			Save(bank, "Two");
			string told = "";
			using (frmOuvrirPractList form = new frmOuvrirPractList(bank))
			{
				form.MultiSelect = true;
				form.onPracticeOpen += se => form.CancelMultipleOpen = true;
				form.onPract_Path_Open += (se, total, left) => { told += (se == null ? "end" : se.Title) + " " + total + "/" + left + " "; return true; };
				Ui.Show(form);
				Ui.SelectRows(form, "PractList", 0, 1);
				Ui.Click(form, "OpenBut");
			}
			Assert.Equal("One 2/1 end 0/0 ", told);
		}

		/// <summary>
		/// In the standard edition with two banks, showing the list first opens the bank selection
		/// dialog. Cancelling it cancels the list and leaves the sport selector disabled. With Pro
		/// set, no modal appears and the selector is enabled.
		/// </summary>
		[Fact]
		public void OpenListAsksForABankFirstWhenTheStandardEditionHasSeveral()
		{
			long[] banks = Fresh("Bank A", "Bank B");
			using (Modals modals = new Modals(Modals.Answer(DialogResult.Cancel)))
			using (frmOuvrirPractList form = Ui.Show(new frmOuvrirPractList(banks[0])))
			{
				Assert.IsType<frmPracticeBankSelect>(modals.Seen.Single());
				Assert.Equal(DialogResult.Cancel, form.DialogResult);
				Assert.False(Ui.Field<Control>(form, "rgSportSelect").Enabled);
			}
			BigBoss.ProEdition = true;
			using (Modals modals = new Modals(Modals.Answer(DialogResult.Cancel)))
			using (frmOuvrirPractList form = Ui.Show(new frmOuvrirPractList(banks[0])))
			{
				Assert.Empty(modals.Seen);
				Assert.True(Ui.Field<Control>(form, "rgSportSelect").Enabled);
			}
		}

		/// <summary>
		/// In the standard edition, Preview only shows the pro-required message. In Pro it opens
		/// frmPracticePreview, and the list's result afterwards is the previewed practice.
		/// </summary>
		[Fact]
		public void ListPreviewNeedsTheProEdition()
		{
			long bank = Fresh("Bank A")[0];
			Save(bank, "One");
			using (frmOuvrirPractList form = Ui.Show(new frmOuvrirPractList(bank)))
			{
				using (Modals modals = new Modals(Modals.Answer(DialogResult.OK)))
				{
					Ui.Click(form, "PreviewDrill");
					Assert.Equal(Text("frmPracticeDBTransfer.ProRequiredError.text"), modals.Messages.Single());
				}
				BigBoss.ProEdition = true;
				using (Modals modals = new Modals(Modals.Answer(DialogResult.Cancel)))
				{
					Ui.Click(form, "PreviewDrill");
					Assert.IsType<frmPracticePreview>(modals.Seen.Single());
				}
				Assert.Equal("One", form.getResult().Title);
			}
		}

		/// <summary>
		/// While shown, both lists take a change of progSport into their first sport option. After
		/// they are closed, a further change leaves that option at handball. The finally block puts
		/// the program sport back for the tests that follow.
		/// </summary>
		[Fact]
		public void ListsFollowTheProgramsSportOnlyWhileOpen()
		{
			long bank = Fresh("Bank A")[0];
			Form[] forms = { Ui.Show(new frmOuvrirPractList(bank)), Ui.Show(new frmDeletePract()) };
			try
			{
				QuabelixVersion.progSport = new SportInfo(TypeSubSports.HANDBALL);
				foreach (Form form in forms)
				{
					Assert.Equal(SportStrings.GetSubSportString(TypeSubSports.HANDBALL), Ui.Field<RadioGroup>(form, "rgSportSelect").Properties.Items[0].Description);
					// Closing inside the loop means the second sport change is made with both
					// forms already closed.
					form.Close();
				}
				QuabelixVersion.progSport = new SportInfo(TypeSubSports.BASKETBALL);
				foreach (Form form in forms)
					Assert.Equal(SportStrings.GetSubSportString(TypeSubSports.HANDBALL), Ui.Field<RadioGroup>(form, "rgSportSelect").Properties.Items[0].Description);
			}
			finally
			{
				QuabelixVersion.progSport = new SportInfo(TypeSubSports.BASKETBALL);
			}
		}

		/// <summary>
		/// A 300x120 client area is shorter than the sample session, so the vertical bar shows and
		/// its value drives topOffset. At 600x900 the bar hides and the offset goes back to 0.
		/// Escape must dispose both the form and the session control.
		/// </summary>
		[Fact]
		public void PreviewScrollsWhenTheSessionIsTallerThanTheWindowAndClosesOnEscape()
		{
			SeanceEntrainement seance = Sample("Preview");
			frmPracticePreview form = Ui.Show(new frmPracticePreview(seance));
			form.ClientSize = new Size(300, 120);
			// DoEvents lets the resize and layout handlers run before the asserts read the scroll
			// bar.
			Application.DoEvents();
			Assert.True(seance.Seance_vScrollBar.Visible);
			// Any value inside the range would do; topOffset must match it exactly.
			seance.Seance_vScrollBar.Value = seance.Seance_vScrollBar.Maximum / 2;
			Assert.Equal(seance.Seance_vScrollBar.Value, seance.topOffset);

			form.ClientSize = new Size(600, 900);
			Application.DoEvents();
			Assert.False(seance.Seance_vScrollBar.Visible);
			Assert.Equal(0, seance.topOffset);

			// OnKeyDown is protected, so the key is raised through reflection on Control.
			typeof(Control).GetMethod("OnKeyDown", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(form, new object[] { new KeyEventArgs(Keys.Escape) });
			Application.DoEvents();
			Assert.True(form.IsDisposed);
			Assert.True(seance.IsDisposed);
		}

		/// <summary>
		/// Opening a session marked with a sport other than the program's shows the compatibility
		/// warning exactly once.
		/// </summary>
		[Fact]
		public void PreviewWarnsOfASessionOfAnotherSport()
		{
			SeanceEntrainement seance = Sample("Handball");
			seance.Sport = new SportInfo(TypeSubSports.HANDBALL);
			using (Modals modals = new Modals(Modals.Answer(DialogResult.OK)))
			using (Ui.Show(new frmPracticePreview(seance)))
				Assert.Equal(Text("WarningPractCompatible.text"), modals.Messages.Single());
		}

		/// <summary>
		/// In the standard edition each of the four bank actions only shows the pro-required
		/// message. That is why four OK answers are queued, and the single bank stays.
		/// </summary>
		[Fact]
		public void BankChangeTellsTheStandardEditionThatProIsRequired()
		{
			Fresh("Bank A");
			using (Modals modals = new Modals(Modals.Answer(DialogResult.OK), Modals.Answer(DialogResult.OK), Modals.Answer(DialogResult.OK), Modals.Answer(DialogResult.OK)))
			using (frmPracticeBankChange form = Ui.Show(new frmPracticeBankChange()))
			{
				foreach (string button in new[] { "CreateNew", "Rename", "Delete", "Transferer" })
					Ui.Click(form, button);
				Assert.Equal(Enumerable.Repeat(Text("frmPracticeBankChange.ProRequiredError.text"), 4), modals.Messages);
			}
			Assert.Equal(1, PracticeBanksDB.count());
		}

		/// <summary>
		/// In Pro, Delete and Transfer are refused with their own messages when only one bank
		/// exists. Creating "Bank B" twice adds it once, and the duplicate-name error is the third
		/// recorded message. Renaming row 1 updates the grid row. Deleting row 0 after Yes removes
		/// Bank A and the practice file it held.
		/// </summary>
		[Fact]
		public void BankChangeCreatesRenamesAndDeletesBanksInTheProEdition()
		{
			long bank = Fresh("Bank A")[0];
			long one = Save(bank, "One");
			BigBoss.ProEdition = true;
			using (frmPracticeBankChange form = Ui.Show(new frmPracticeBankChange()))
			{
				GridView view = Ui.Field<GridView>(form, "dvPractices");
				Assert.Equal("1", Ui.Field<Label>(form, "TotalValue").Text);
				using (Modals modals = new Modals(Modals.Answer(DialogResult.OK), Modals.Answer(DialogResult.OK)))
				{
					Ui.Click(form, "Delete");
					Ui.Click(form, "Transferer");
					Assert.Equal(new[] { Text("frmPracticeBankChange.CantDeleteLessOne.text"), Text("frmPracticeBankChange.NeedTwoBanks.text") }, modals.Messages);
				}
				using (Modals modals = new Modals(Modals.Type("Bank B"), Modals.Type("Bank B"), Modals.Answer(DialogResult.OK)))
				{
					Ui.Click(form, "CreateNew");
					Ui.Click(form, "CreateNew");
					Assert.Equal(Text("frmPracticeBankChange.msgError.Practice.New.NameDuplicate"), modals.Messages[2]);
				}
				Assert.Equal(2, view.DataRowCount);

				// Row 1 is the newly created Bank B.
				view.FocusedRowHandle = 1;
				using (new Modals(Modals.Type("Bank C")))
					Ui.Click(form, "Rename");
				Assert.Equal("Bank C", view.GetDataRow(1)["PB_Title"]);

				view.FocusedRowHandle = 0;
				using (new Modals(Modals.Answer(DialogResult.Yes)))
					Ui.Click(form, "Delete");
				Assert.Equal(1, view.DataRowCount);
				Assert.Equal("0", Ui.Field<Label>(form, "TotalValue").Text);
			}
			// getPracticeBankID gives -1 for a title no bank has.
			Assert.Equal(-1, PracticeBanksDB.getPracticeBankID("Bank A"));
			Assert.NotEqual(-1, PracticeBanksDB.getPracticeBankID("Bank C"));
			Assert.False(File.Exists(PracticeFile(one)));
		}

		/// <summary>
		/// In the current bank, rows 0 and 2 are selected and Yes is answered. The confirmation
		/// embeds the count 2 between its two resource parts. The grid keeps one row, "Two" is the
		/// only practice left, and the other two files are gone.
		/// </summary>
		[Fact]
		public void DeleteDialogDeletesTheSelectedPracticesAfterConfirming()
		{
			long[] banks = Fresh("Bank A", "Bank B");
			long one = Save(banks[1], "One");
			Save(banks[1], "Two");
			long three = Save(banks[1], "Three");
			BigBoss.CurrentPracticeBankID = banks[1];
			using (Modals modals = new Modals(Modals.Answer(DialogResult.Yes)))
			using (frmDeletePract form = Ui.Show(new frmDeletePract()))
			{
				Ui.SelectRows(form, "dgPractice", 0, 2);
				Ui.Click(form, "Delete");
				Assert.Equal(Text("frmDeletePract.msgError.Drills.delete_1") + "2" + Text("frmDeletePract.msgError.Drills.delete_2"), modals.Messages.Single());
				Assert.Equal(1, Ui.Field<GridView>(form, "dvPractice").DataRowCount);
			}
			Assert.Equal("Two", Titles(banks[1]));
			Assert.False(File.Exists(PracticeFile(one)) || File.Exists(PracticeFile(three)));
		}

		/// <summary>
		/// The first practice is deleted behind the form's back, so deleting its still-listed row
		/// fails. A second message follows the confirmation, and the grid is reloaded with the one
		/// practice left.
		/// </summary>
		[Fact]
		public void DeleteDialogTellsOfAFailedDeleteAndReloadsTheList()
		{
			long bank = Fresh("Bank A")[0];
			long one = Save(bank, "One");
			Save(bank, "Two");
			BigBoss.CurrentPracticeBankID = bank;
			using (Modals modals = new Modals(Modals.Answer(DialogResult.Yes), Modals.Answer(DialogResult.OK)))
			using (frmDeletePract form = Ui.Show(new frmDeletePract()))
			{
				PracticeBanksDB.delPractice(one);
				Ui.SelectRows(form, "dgPractice", 0);
				Ui.Click(form, "Delete");
				Assert.Equal(2, modals.Messages.Count);
				Assert.Equal(1, Ui.Field<GridView>(form, "dvPractice").DataRowCount);
			}
		}

		/// <summary>
		/// Selects the first two rows and raises a left mouse-up on the grid, as a user's click
		/// would end, before pressing the transfer button.
		/// </summary>
		private static void Transfer(Form form, string grid, string button)
		{
			Ui.SelectRows(form, grid, 0, 1);
			Ui.Mouse(Ui.Field<Control>(form, grid), "OnMouseUp", MouseButtons.Left, 1);
			Ui.Click(form, button);
		}

		/// <summary>
		/// Both of Bank A's practices move into Bank B, where a "Two" already exists, and one
		/// frmYesToAll prompt asks about the clash. Yes replaces the clashing practice, so the
		/// moved "Two" keeps its ID and the old one disappears. The counts read 0 and 2.
		/// </summary>
		[Fact]
		public void TransferMovesDownAndReplacesATitleClashWhenTheUserSaysYes()
		{
			long[] banks = Fresh("Bank A", "Bank B");
			Save(banks[0], "One");
			long two = Save(banks[0], "Two");
			long clash = Save(banks[1], "Two");
			BigBoss.CurrentPracticeBankID = banks[0];
			using (Modals modals = new Modals(Modals.Answer(DialogResult.Yes)))
			using (frmPracticeDBTransfer form = Ui.Show(new frmPracticeDBTransfer()))
			{
				Transfer(form, "DrillList1", "MoveDown");
				Assert.IsType<frmYesToAll>(modals.Seen.Single());
				Assert.Equal("0", Ui.Field<TextBox>(form, "Db1NumOfDrillsBox").Text);
				Assert.Equal("2", Ui.Field<TextBox>(form, "Db2NumOfDrillsBox").Text);
			}
			Assert.Equal("One,Two", Titles(banks[1]));
			Assert.False(PracticeBanksDB.validatePractice(clash));
			Assert.True(PracticeBanksDB.validatePractice(two));
		}

		/// <summary>
		/// Copying is refused in demo mode. Outside it, each title clash asks: No twice and a
		/// single Cancel both leave the lower IDs unchanged. Yes then Abort gives position 1 a new
		/// ID while position 0 keeps its own. A single Ignore then leaves no original lower ID.
		/// </summary>
		[Fact]
		public void TransferCopiesOnlyOutsideDemoModeAndFollowsTheAnswers()
		{
			long[] banks = Fresh("Bank A", "Bank B");
			Save(banks[0], "One");
			Save(banks[0], "Two");
			long[] lower = { Save(banks[1], "One"), Save(banks[1], "Two") };
			// Reads the lower bank's IDs afresh on each call, so a replaced practice shows up as a
			// new ID.
			Func<long[]> lowerIDs = () => PracticeRows(banks[1]).Select(r => (long)r["PR_ID"]).ToArray();
			BigBoss.CurrentPracticeBankID = banks[0];
			using (frmPracticeDBTransfer form = Ui.Show(new frmPracticeDBTransfer()))
			{
				using (Modals modals = new Modals(Modals.Answer(DialogResult.OK)))
				{
					Transfer(form, "DrillList1", "CopyDown");
					Assert.Equal(Text("frmPracticeDBTransfer.NotInDemoMode.text"), modals.Messages.Single());
				}
				BigBoss.DemoMode = false;
				using (Modals modals = new Modals(Modals.Answer(DialogResult.No), Modals.Answer(DialogResult.No)))
				{
					Transfer(form, "DrillList1", "CopyDown");
					Assert.Equal(2, modals.Seen.Count);
				}
				using (Modals modals = new Modals(Modals.Answer(DialogResult.Cancel)))
				{
					Transfer(form, "DrillList1", "CopyDown");
					Assert.Single(modals.Seen);
				}
				Assert.Equal(lower, lowerIDs());

				using (Modals modals = new Modals(Modals.Answer(DialogResult.Yes), Modals.Answer(DialogResult.Abort)))
				{
					Transfer(form, "DrillList1", "CopyDown");
					Assert.Equal(2, modals.Seen.Count);
				}
				Assert.Equal(lower[0], lowerIDs()[0]);
				Assert.NotEqual(lower[1], lowerIDs()[1]);

				using (Modals modals = new Modals(Modals.Answer(DialogResult.Ignore)))
				{
					Transfer(form, "DrillList1", "CopyDown");
					Assert.Single(modals.Seen);
				}
				Assert.Empty(lowerIDs().Intersect(lower));
			}
			Assert.Equal("One,Two", Titles(banks[0]));
			Assert.Equal("One,Two", Titles(banks[1]));
		}

		/// <summary>
		/// With only one bank there is no target, so MoveDown leaves both practices where they are.
		/// </summary>
		[Fact]
		public void TransferWithOneBankLeavesThePracticesAlone()
		{
			long bank = Fresh("Bank A")[0];
			Save(bank, "One");
			Save(bank, "Two");
			using (frmPracticeDBTransfer form = Ui.Show(new frmPracticeDBTransfer()))
				Transfer(form, "DrillList1", "MoveDown");
			Assert.Equal("One,Two", Titles(bank));
		}

		/// <summary>
		/// Each bank gets a handball and a basketball practice. Choosing sport item 0 narrows both
		/// counts from 2 to 1, leaving "Basket" in the lower grid.
		/// </summary>
		[Fact]
		public void TransferSportFilterNarrowsBothLists()
		{
			long[] banks = Fresh("Bank A", "Bank B");
			foreach (long bank in banks)
			{
				SeanceEntrainement hand = Sample("Hand");
				hand.Sport = new SportInfo(TypeSubSports.HANDBALL);
				hand.IDBank = bank;
				PracticeBanksDB.SavePractice(hand);
				Save(bank, "Basket");
			}
			BigBoss.CurrentPracticeBankID = banks[0];
			using (frmPracticeDBTransfer form = Ui.Show(new frmPracticeDBTransfer()))
			{
				Assert.Equal("2", Ui.Field<TextBox>(form, "Db1NumOfDrillsBox").Text);
				Ui.Field<RadioGroup>(form, "rgSportSelect").SelectedIndex = 0;
				Assert.Equal("1", Ui.Field<TextBox>(form, "Db1NumOfDrillsBox").Text);
				Assert.Equal("1", Ui.Field<TextBox>(form, "Db2NumOfDrillsBox").Text);
				Assert.Equal("Basket", Ui.Field<GridView>(form, "dvDrillList2").GetDataRow(0)["PR_Title"]);
			}
		}

		/// <summary>
		/// Continue stays disabled until an option is checked. With move-to-all, every practice
		/// goes into the focused bank, row 0 by default, and the other banks are deleted. A single
		/// Yes settles the "One" clash by keeping the moved practice and dropping Bank A's own,
		/// file included.
		/// </summary>
		[Fact]
		public void MergeMovesEveryPracticeIntoTheFocusedBank()
		{
			long[] banks = Fresh("Bank A", "Bank B", "Bank C");
			long replaced = Save(banks[0], "One");
			Save(banks[1], "Two");
			long moved = Save(banks[2], "One");
			using (Modals modals = new Modals(Modals.Answer(DialogResult.Yes)))
			using (frmPracticeBankSelect form = Ui.Show(new frmPracticeBankSelect()))
			{
				Assert.Equal("3", Ui.Field<Label>(form, "TotalValue").Text);
				Assert.False(Ui.Field<Control>(form, "sbCont").Enabled);
				Ui.Field<CheckEdit>(form, "cEdMoveToAllSelect").Checked = true;
				Ui.Click(form, "sbCont");
				Assert.IsType<frmYesToAll>(modals.Seen.Single());
				Assert.Equal(DialogResult.OK, form.DialogResult);
			}
			Assert.Equal(1, PracticeBanksDB.count());
			Assert.Equal("One,Two", Titles(banks[0]));
			Assert.Equal(banks[0], PracticeBanksDB.getPracticeInfo(moved).BankID);
			Assert.False(PracticeBanksDB.validatePractice(replaced) || File.Exists(PracticeFile(replaced)));
		}

		/// <summary>
		/// Abort at the clash stops the merge as a whole: all three banks remain, and banks B and C
		/// keep their practices.
		/// </summary>
		[Fact]
		public void MergeStopsWholeOnAbortAndKeepsTheBanksLeft()
		{
			long[] banks = Fresh("Bank A", "Bank B", "Bank C");
			Save(banks[0], "One");
			Save(banks[1], "Two");
			Save(banks[2], "One");
			using (new Modals(Modals.Answer(DialogResult.Abort)))
			using (frmPracticeBankSelect form = Ui.Show(new frmPracticeBankSelect()))
			{
				Ui.Field<CheckEdit>(form, "cEdMoveToAllSelect").Checked = true;
				Ui.Click(form, "sbCont");
			}
			Assert.Equal(3, PracticeBanksDB.count());
			Assert.Equal("One", Titles(banks[2]));
			Assert.Equal("Two", Titles(banks[1]));
		}

		/// <summary>
		/// The two options exclude each other: checking keep-one unchecks move-to-all. Continuing
		/// keeps the focused third bank with its practice and deletes the other banks along with
		/// theirs.
		/// </summary>
		[Fact]
		public void MergeCanKeepTheFocusedBankAndDeleteTheOthers()
		{
			long[] banks = Fresh("Bank A", "Bank B", "Bank C");
			long one = Save(banks[0], "One");
			Save(banks[2], "Two");
			using (frmPracticeBankSelect form = Ui.Show(new frmPracticeBankSelect()))
			{
				Ui.Field<GridView>(form, "dvPractices").FocusedRowHandle = 2;
				Ui.Field<CheckEdit>(form, "cEdMoveToAllSelect").Checked = true;
				Ui.Field<CheckEdit>(form, "cEdKeepOneSelect").Checked = true;
				Assert.False(Ui.Field<CheckEdit>(form, "cEdMoveToAllSelect").Checked);
				Ui.Click(form, "sbCont");
			}
			Assert.Equal(1, PracticeBanksDB.count());
			Assert.True(PracticeBanksDB.validatePracticeBank(banks[2]));
			Assert.Equal("Two", Titles(banks[2]));
			Assert.False(File.Exists(PracticeFile(one)));
		}

		/// <summary>
		/// sbCont closes with OK and the focused row's bank ID. sbCancel closes with Cancel and -1.
		/// </summary>
		[Fact]
		public void ChooseGivesTheFocusedBankOrNoneWhenCancelled()
		{
			long[] banks = Fresh("Bank A", "Bank B");
			using (frmPracticeBankSelection form = Ui.Show(new frmPracticeBankSelection()))
			{
				Ui.Field<GridView>(form, "dvPractices").FocusedRowHandle = 1;
				Ui.Click(form, "sbCont");
				Assert.Equal(DialogResult.OK, form.DialogResult);
				Assert.Equal(banks[1], form.SelectedPrBank);
			}
			using (frmPracticeBankSelection form = Ui.Show(new frmPracticeBankSelection()))
			{
				Ui.Click(form, "sbCancel");
				Assert.Equal(DialogResult.Cancel, form.DialogResult);
				Assert.Equal(-1, form.SelectedPrBank);
			}
		}
	}
}
