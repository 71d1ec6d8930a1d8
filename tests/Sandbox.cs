using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Microsoft.Win32;
using QuabeLix.App_Manager;
using QuabeLix.Database;
using QuabeLix.DrawTools.Draw;
using QuabeLix.Practices;
using QuabeLix.Utils;
using Xunit;

namespace Practices.Tests
{
	/// <summary>
	/// Points the program's data at a folder of its own for the tests, and puts the user's
	/// preferences back as they were afterwards.
	/// </summary>
	public class Sandbox : IDisposable
	{
		private static readonly string[] keys = { "Software\\QuabeLix\\Machine", "Software\\QuabeLix\\User" };
		private readonly Dictionary<string, Dictionary<string, object>> saved = new Dictionary<string, Dictionary<string, object>>();
		private static readonly string root = Path.Combine(Path.GetTempPath(), "practices-tests-" + Guid.NewGuid().ToString("N"));

		public Sandbox()
		{
			foreach (string name in keys)
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(name))
					saved[name] = key.GetValueNames().ToDictionary(v => v, v => key.GetValue(v));
			}
			UtilsPref.setMachinePref("progSport", "BASKETBALL");
			NewFolders();
		}

		/// <summary>
		/// Points the user data folder, the database file, PracticesPath and PracticesTemplatePath
		/// at new folders.
		/// </summary>
		private static void NewFolders()
		{
			string folder = Path.Combine(root, Guid.NewGuid().ToString("N"));
			UtilsPref.setMachinePref("UserDataFolder", folder);
			UtilsPref.setMachinePref("QuabeLixDBPath", Path.Combine(folder, "test.db3"));
			UtilsPref.setMachinePref("PracticesPath", Directory.CreateDirectory(Path.Combine(folder, "PracticeDB")).FullName);
			UtilsPref.setMachinePref("PracticesTemplatePath", Directory.CreateDirectory(Path.Combine(folder, "PracticeTemplate")).FullName);
		}

		public void Dispose()
		{
			foreach (string name in keys)
			{
				using (RegistryKey key = Registry.CurrentUser.CreateSubKey(name))
				{
					foreach (string value in key.GetValueNames())
						key.DeleteValue(value);
					foreach (KeyValuePair<string, object> value in saved[name])
						key.SetValue(value.Key, value.Value);
				}
			}
			Directory.Delete(root, true);
		}

		/// <summary>
		/// Starts on new folders and a new database without banks, the editions in the unpaid
		/// state and no dialog left following the sport, then creates the banks named, returning
		/// their IDs.
		/// </summary>
		public static long[] Fresh(params string[] banks)
		{
			NewFolders();
			QuabeLixDB.Reset();
			PracticeBanksDB.ClearAll();
			typeof(BigBoss).GetField("mainSportChangedEvent", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, null);
			BigBoss.ProEdition = false;
			BigBoss.DemoMode = true;
			BigBoss.GoalieDrillAddIn = false;
			return banks.Select(title =>
			{
				PracticeBankItem bank = new PracticeBankItem(-1, title);
				PracticeBanksDB.addPracticeBank(bank);
				return bank.ID;
			}).ToArray();
		}

		/// <summary>
		/// The example's sample session under another title.
		/// </summary>
		public static SeanceEntrainement Sample(string title)
		{
			SeanceEntrainement seance = PracticeBanksDB.readPracticeXML(File.ReadAllText("SamplePractice.xml"), false);
			seance.Title = title;
			return seance;
		}

		public static long Save(long bank, string title)
		{
			SeanceEntrainement seance = Sample(title);
			seance.IDBank = bank;
			PracticeBanksDB.SavePractice(seance);
			return seance.ID;
		}

		public static DataRow[] PracticeRows(long bank)
		{
			return PracticeBanksDB.getPracticesList(bank, "").ToTable().Select("", "PR_Title");
		}

		public static string Titles(long bank)
		{
			return string.Join(",", PracticeRows(bank).Select(r => r["PR_Title"]));
		}

		public static string PracticeFile(long id)
		{
			return Path.Combine(PracticesPrefs.PracticesPath, id + PracticeBanksDB.PRACTICE_EXTENSION);
		}
	}

	[CollectionDefinition("Practices")]
	public class PracticesCollection : ICollectionFixture<Sandbox>
	{
	}

	/// <summary>
	/// What a user does in a window: reads and fills its controls, clicks its buttons.
	/// </summary>
	public static class Ui
	{
		public static T Field<T>(object owner, string name)
		{
			return (T)owner.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);
		}

		public static T Show<T>(T form) where T : Form
		{
			form.Show();
			Application.DoEvents();
			return form;
		}

		public static void Click(Form form, string button)
		{
			Field<Button>(form, button).PerformClick();
			Application.DoEvents();
		}

		/// <summary>
		/// Selects these rows of a grid, as a Ctrl-click on each would.
		/// </summary>
		public static void SelectRows(Form form, string grid, params int[] rows)
		{
			DataGridView table = Field<Control>(form, grid).Controls.OfType<DataGridView>().Single();
			table.ClearSelection();
			foreach (int row in rows)
				table.Rows[row].Selected = true;
			Application.DoEvents();
		}

		/// <summary>
		/// Raises a mouse event of a control, e.g. OnMouseUp after a selection or OnMouseDown
		/// with two clicks.
		/// </summary>
		public static void Mouse(Control control, string method, MouseButtons button, int clicks)
		{
			control.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(control, new object[] { new MouseEventArgs(button, clicks, 5, 5, 0) });
			Application.DoEvents();
		}
	}

	/// <summary>
	/// Answers, in turn, the modal windows that the code under test opens, and keeps what they
	/// said.
	/// </summary>
	public sealed class Modals : IDisposable
	{
		private readonly Queue<Action<Form>> answers;
		private readonly Timer timer = new Timer();
		public readonly List<Form> Seen = new List<Form>();
		public readonly List<string> Messages = new List<string>();

		public Modals(params Action<Form>[] answers)
		{
			this.answers = new Queue<Action<Form>>(answers);
			timer.Interval = 20;
			timer.Tick += tick;
			timer.Start();
		}

		private void tick(object sender, EventArgs e)
		{
			foreach (Form form in Application.OpenForms.Cast<Form>().ToList())
			{
				if (form.Modal && form.Visible && !Seen.Contains(form) && answers.Count > 0)
				{
					Seen.Add(form);
					FieldInfo text = form.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic);
					Messages.Add(text == null ? form.Text : (string)text.GetValue(form));
					answers.Dequeue()(form);
					return;
				}
			}
		}

		public static Action<Form> Answer(DialogResult result)
		{
			return form => form.DialogResult = result;
		}

		public static Action<Form> Type(string text)
		{
			return form =>
			{
				form.Controls.OfType<TextBox>().Single().Text = text;
				((Button)form.AcceptButton).PerformClick();
			};
		}

		public void Dispose()
		{
			timer.Dispose();
		}
	}
}
