using System;
using System.IO;
using System.Windows.Forms;
using QuabeLix.App_Manager;
using QuabeLix.DrawTools.Draw;
using QuabeLix.Practices;
using QuabeLix.Practices.Forms;

namespace Example
{
	/// <summary>
	/// Does the calling program's part: opens each dialog of the practices module or calls one of
	/// its jobs, as told by the first argument.
	/// </summary>
	class Program
	{
		[STAThread]
		static int Main(string[] args)
		{
			BigBoss.CurrentPracticeBankID = PracticesPrefs.LastPracticeBankID;
			Directory.CreateDirectory(PracticesPrefs.PracticesPath);
			Directory.CreateDirectory(PracticesPrefs.PracticesTemplatePath);

			switch (args.Length > 0 ? args[0] : "")
			{
				case "save":
					if (new frmSavePract(PracticeBanksDB.readPracticeXML(File.ReadAllText(args[1]))).ShowDialog() == DialogResult.Retry)
						Console.WriteLine("online bank");
					break;
				case "open":
					frmOuvrirPractList open = new frmOuvrirPractList(BigBoss.CurrentPracticeBankID);
					open.onPracticeOpen += delegate(SeanceEntrainement se) { Console.WriteLine(se.ID + "\t" + se.Title + "\t" + se.NBDrills); };
					open.RemoteRequest += delegate { Console.WriteLine("online bank"); };
					Application.Run(open);
					break;
				case "preview":
					new frmPracticePreview(PracticeBanksDB.readPractice(long.Parse(args[1]))).ShowDialog();
					break;
				case "banks":
					new frmPracticeBankChange().ShowDialog();
					break;
				case "delete":
					new frmDeletePract().ShowDialog();
					break;
				case "transfer":
					new frmPracticeDBTransfer().ShowDialog();
					break;
				case "merge":
					new frmPracticeBankSelect().ShowDialog();
					break;
				case "choose":
					frmPracticeBankSelection choose = new frmPracticeBankSelection();
					choose.ShowDialog();
					Console.WriteLine(choose.SelectedPrBank);
					break;
				case "savetemplate":
					SeanceEntrainement seance = PracticeBanksDB.readPracticeXML(File.ReadAllText(args[1]));
					if (new frmSaveTemplatePractice(seance).ShowDialog() == DialogResult.OK)
						PracticesTemplateDB.saveTemplatePractice(seance);
					break;
				case "template":
					frmTemplatePractice template = new frmTemplatePractice();
					if (template.ShowDialog() == DialogResult.OK)
						Console.WriteLine(template.getResultTitle() + "\t" + template.getResult().Title);
					break;
				case "export":
					PracticeBanksDB.ExportPractice(long.Parse(args[1]), args[2]);
					break;
				case "read":
					SeanceEntrainement read = PracticeBanksDB.readPracticeTTH(args[1]);
					Console.WriteLine(read.Title + "\t" + read.NBDrills);
					break;
				default:
					Console.WriteLine("Example save FILE | open | preview ID | banks | delete | transfer | merge | choose | savetemplate FILE | template | export ID FILE | read FILE");
					return 1;
			}
			return 0;
		}
	}
}
