using System;
using System.Data;
using System.IO;
using System.Windows.Forms;
using QuabeLix.DrawTools.Draw;
using QuabeLix.DrawTools.Utils;
using QuabeLix.Utils;
using QuabeLix.Exceptions;
using QuabeLix.Database;
using Chilkat;


namespace QuabeLix.Practices
{
	#region PracticeBanksDB Class Definition

	/// <summary>
	/// This class manages the Practice Banks Database and the
	/// access to the Practicess.
	/// </summary>
	public sealed class PracticeBanksDB
	{
		private static string	c_PRACTICE_BANKS = PracticesPrefs.PracticeBanksDBPath;

		public const string	PRACTICE_EXTENSION	= ".tth";
		private static DataSet dtDB;

		// Progress Bar -------------------------------------------------
		private static ProgressWindow		progWin;
		// Progress Bar -------------------------------------------------


		#region Constructor Definitions

		/// <summary>
		/// Constructor definition for Component
		/// </summary>
		static PracticeBanksDB()
		{
			initDB();
			QuabeLixDB.onDBReset += new Database.Events.ResetHandler(QuabeLixDB_onDBReset);
		}

		#endregion



		#region Events
			/// <summary>
			/// Raised each time the database is reset.
			/// </summary>
			public static event Events.BankClearHandler onPracticeBanksReset;
			/// <summary>
			/// Called each time a change occur in the Practices banks.
			/// </summary>
			public static event Events.BankChangedHandler onPracticeBanksChanged;

			/// <summary>
			/// called each time a Practice is deleted from a Bank.
			/// </summary>
			public static event Events.PractDeletedHandler onPractDelete;
		#endregion


		#region Methods

		/// <summary>
		/// Delete the current instance and initialize a new one
		/// </summary>
		public static void ResetDB()
		{
			dtDB.Dispose();
			dtDB = null;

			initDB();
			if(onPracticeBanksReset != null)
				onPracticeBanksReset();
		}

		/// <summary>
		/// Delete the instance of the current Database.
		/// </summary>
		public static void CloseDB()
		{
			dtDB.Dispose();
			dtDB = null;
		}

		/// <summary>
		/// first initialisation of the database if the db is null.
		/// </summary>
		public static void initDB()
		{
			if(dtDB == null)
			{
				// dtDB is the shared QuabeLixDB dataset, not a copy, so disposing it in ResetDB or
				// CloseDB disposes that dataset as well.
				dtDB = QuabeLixDB.curDataSet;
			}
		}
        
		/// <summary>
		/// While false, save() does nothing; OpenTransaction and CloseTransaction bracket a batch
		/// of changes so it is written in one update.
		/// </summary>
		private static bool TransactionDone = true;

		/// <summary>
		/// Save to the DB
		/// </summary>
		private static void save()
		{
			if(TransactionDone)
			{
				// The three tables are passed to updateTables in this order: key points, then
				// practices, then banks.
				QuabeLixDB.updateTables(new string[]{"tblPracticeKeyPoints", "tblPractices", "tblPracticeBanks"});
			}
		}

		/// <summary>
		/// Clear all database, delete from DB
		/// </summary>
		public static void ClearAll()
		{
			// Delete Practice
			DataRow row;
			// Rows are walked from the end because delPractice deletes from this same table while
			// looping.
			for(int i =dtDB.Tables["tblPractices"].Rows.Count-1;i>=0;i--)
			{
				row = dtDB.Tables["tblPractices"].Rows[i];
				if(validatePractice(long.Parse(row["PR_ID"].ToString())))
					delPractice(long.Parse(row["PR_ID"].ToString()));
			}

			QuabeLixDB.ClearTable("tblPracticeKeyPoints");

			// Delete PracticeBank
			QuabeLixDB.ClearTable("tblPractices");
			QuabeLixDB.ClearTable("tblPracticeBanks");

			// QuabeLixDB.Reset raises onDBReset, which makes ResetDB reload dtDB from the reset
			// dataset.
			QuabeLixDB.Reset();

			if(onPracticeBanksChanged != null)
				onPracticeBanksChanged();
		}

		/// <summary>
		/// Reloads the practice banks when the main database is reset.
		/// </summary>
		private static void QuabeLixDB_onDBReset()
		{
			ResetDB();
		}

		/// <summary>
		/// Locks the updates.
		/// </summary>
		public static void OpenTransaction()
		{
			TransactionDone = false;
		}

		/// <summary>
		/// Unlocks the updates and saves.
		/// </summary>
		public static void CloseTransaction()
		{
			TransactionDone = true;
			save();
		}

		/// <summary>
		/// add a practiceBank from the Database or a file.
		/// PracticeBank must have previously the specified ID which is not
		/// contained into the Database
		/// </summary>
		/// <param name="BKpractice">the practice bank to add</param>
		public static void addPracticeBank(PracticeBankItem BKpractice)
		{
			if(!validatePracticeBank(BKpractice.ID))
			{
				DataRow row = dtDB.Tables["tblPracticeBanks"].NewRow();
				row["PB_ID"] = BKpractice.ID;
				row["PB_Title"] = BKpractice.Title;

				dtDB.Tables["tblPracticeBanks"].Rows.Add(row);

				// The bank row must be saved before QuabeLixDB.LastID is read; updatePractices
				// then stores and saves the practice rows under that database ID.
				save();
				BKpractice.ID = QuabeLixDB.LastID;
				updatePractices(BKpractice);

				if(onPracticeBanksChanged != null)
					onPracticeBanksChanged();
			}
			else
				throw new InvalidIDException("Invalid Id, already exists");
		}

		/// <summary>
		/// update a practice bank into the Database.
		/// the bank must have previously the specified ID which is
		/// contained into the Database
		/// </summary>
		/// <param name="BKpractice">the practice bank to update</param>
		public static void updatePracticeBank(PracticeBankItem BKpractice)
		{
			if(validatePracticeBank(BKpractice.ID))
			{
				DataRow row = dtDB.Tables["tblPracticeBanks"].Rows.Find(BKpractice.ID);

				row.BeginEdit();
				row["PB_Title"] = BKpractice.Title;
				row.EndEdit();

				updatePractices(BKpractice);
				save();
				if(onPracticeBanksChanged != null)
					onPracticeBanksChanged();
			}
			else
				throw new InvalidIDException();
		}

		/// <summary>
		/// Update all the Practices of a PracticeBank.
		/// This method is used at the same time as updatePracticeBank for consistence
		/// but is not usable from outside the class.
		/// </summary>
		/// <param name="BKpractice"></param>
		private static void updatePractices(PracticeBankItem BKpractice)
		{
			System.Collections.Hashtable h = BKpractice.getPracticesList();
			foreach(long id in h.Keys)
			{
				PracticeItem practice = (PracticeItem)h[id];
				DataRow row;
				if(!dtDB.Tables["tblPractices"].Rows.Contains(practice.ID))
				{
					//Practice is not present ADD
					row = dtDB.Tables["tblPractices"].NewRow();
					row["PR_ID"] = practice.ID;
					row["PR_Title"] = practice.Title;
					row["PR_NBDrills"] = practice.NBDrills;
					row["PR_DateModification"] = practice.DateSave;
					row["PB_ID"] = BKpractice.ID;
				
					dtDB.Tables["tblPractices"].Rows.Add(row);
				}
				else
				{
					row = dtDB.Tables["tblPractices"].Rows.Find(practice.ID);
					row.BeginEdit();
					row["PR_Title"] = practice.Title;
					row["PR_NBDrills"] = practice.NBDrills;
					row["PR_DateModification"] = practice.DateSave;
					row["PB_ID"] = BKpractice.ID;
					row.EndEdit();
				}

				save();
			}
			if(onPracticeBanksChanged != null)
				onPracticeBanksChanged();
		}


		/// <summary>
		/// Delete a practiceBank from the Database
		/// The practice bank must be identified by and ID into the Database
		/// </summary>
		/// <param name="id">the practice bank ID</param>
		public static void delPracticeBank(long id)
		{
			if(validatePracticeBank(id))
			{
				// The filter runs over a copy of the table, so delPractice can delete rows from
				// the real table without changing this view while the loop runs.
				DataView deleter = new DataView(dtDB.Tables["tblPractices"].Copy());
				deleter.RowFilter = "PB_ID="+id.ToString();

				// delete practices
				for (int ix = deleter.Count - 1; ix >=0; ix--)
				{
					DataRowView row= deleter[ix];
					if(validatePractice(long.Parse(row["PR_ID"].ToString())))
						delPractice(long.Parse(row["PR_ID"].ToString()));
				}

				// delete Bank
				dtDB.Tables["tblPracticeBanks"].Rows.Find(id).Delete();

				save();
				if(onPracticeBanksChanged != null)
					onPracticeBanksChanged();
			}
			else
				throw new InvalidIDException();
		}


		/// <summary>
		/// Return a list of PracticeBunks contents in a DataView (all columns)
		/// </summary>
		/// <returns></returns>
		public static DataView getPracticeBanksList()
		{
			DataView data   = new DataView(dtDB.Tables["tblPracticeBanks"]);
			data.Sort = "PB_Title"; 
			return data;
		}



		/// <summary>
		/// Return a list of PracticeBunks contents in a DataView (all columns)
		/// </summary>
		/// <returns></returns>
		public static DataView getPracticeBanksListWithDrills()
		{
			// Counts practices per bank on a copy with an added NBDrills column, sorted by PB_ID
			// so FindRows can look each bank up by ID. Every practice's PB_ID must match a bank,
			// or rowBank[0] throws.
			DataTable dtBank = dtDB.Tables["tblPracticeBanks"].Copy() ;

			dtBank.Columns.Add("NBDrills");
			DataView data = new DataView(dtBank); 
			data.Sort = "PB_ID"; 

			// init counters to 0.
			for(int i=0; i< data.Count; i++)
			{
				data[i]["NBDrills"]=0;
			}

			DataRow	row;
			DataRowView[] rowBank;
			for(int i=0; i< dtDB.Tables["tblPractices"].Rows.Count; i++)
			{
				row = dtDB.Tables["tblPractices"].Rows[i];
				rowBank =  data.FindRows(long.Parse(row["PB_ID"].ToString()));

				rowBank[0].BeginEdit();
				rowBank[0]["NBDrills"] = long.Parse(rowBank[0]["NBDrills"].ToString()) +1;
				rowBank[0].EndEdit();
			}

			// The sort switches to title only after counting, because FindRows searches on the
			// current sort key.
			data.Sort = "PB_Title"; 
			return data;
		}


		/// <summary>
		/// Method used to check if a practiceBank ID is valid for the database.
		/// </summary>
		/// <param name="id">the id to test</param>
		/// <returns>true if practiceBank exist into the database.</returns>
		public static bool validatePracticeBank(long id)
		{
			return dtDB.Tables["tblPracticeBanks"].Rows.Contains(id);
		}

		/// <summary>
		/// Return the Id of the PracticeBank corresponding to the provided title.
		/// Return -1 if the PracticeBank doen't exists
		/// </summary>
		/// <param name="title">the title of the bank in DB</param>
		/// <returns>the practice bank ID</returns>
		public static long getPracticeBankID(string title)
		{
			// Only the first bank with this title is returned if several share it; quotes are
			// doubled to keep the filter valid.
			DataRow[] rows  = dtDB.Tables["tblPracticeBanks"].Select("PB_Title='"+title.Replace("'","''")+"'");

			if(rows.Length >0)
				return long.Parse(rows[0]["PB_ID"].ToString());
			else
				return -1;
		}

		
		/// <summary>
		/// Get a PracticeBank from the data base. The PracticeBank must
		/// have a valid ID
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static PracticeBankItem getPracticeBank(long id)
		{
			if(validatePracticeBank(id))
			{
				DataRow rowBank = dtDB.Tables["tblPracticeBanks"].Rows.Find(id);
				PracticeBankItem bankItem = new PracticeBankItem(long.Parse(rowBank["PB_ID"].ToString()));
				bankItem.Title = rowBank["PB_Title"].ToString();	
				
				string filter = "PB_ID="+id.ToString();
				DataRow[] rows  = dtDB.Tables["tblPractices"].Select(filter);

				for(int i=0;i<rows.Length; i++)
				{
					DateTime m;
					try
					{
						// Dates are first parsed with the XML culture used when writing; if that
						// fails, parsing falls back to the current culture.
						m = DateTime.Parse(rows[i]["PR_DateModification"].ToString(), XmlGenUtils.XMLCulture);
					}
					catch ( Exception )
					{
						m = DateTime.Parse(rows[i]["PR_DateModification"].ToString());
					}
					PracticeItem practiceItem = new PracticeItem(long.Parse(rows[i]["PR_ID"].ToString()),
																	rows[i]["PR_Title"].ToString(),
																	m,
																	long.Parse(rows[i]["PR_NBDrills"].ToString()));
																	
					bankItem.addPractice(practiceItem);
				}

				return bankItem;
			}
			else
				throw new InvalidIDException();
		}

		/// <summary>
		/// Return the number of items contained into the database
		/// </summary>
		/// <returns>number of items</returns>
		public static long count()
		{
			return dtDB.Tables["tblPracticeBanks"].Rows.Count;
		}

		/// <summary>
		/// Call addPractice or updatePractice depending on the validity fo the id.
		/// </summary>
		/// <param name="practice"></param>
		public static void SavePractice(SeanceEntrainement practice)
		{
			// A practice is matched by bank and title, not by its own ID, so saving a session
			// whose title already exists in the bank overwrites that practice.
			int pracID = getPracticeID(practice);

			if(pracID == -1)// not exists
			{
				practice.ID = -1;
				addPractice(practice , true);
			}
			else
			{
				practice.ID = pracID;
				updatePractice(practice, true);
			}

			GlobalPrefs.Backup_CurrentSaves++;
			GlobalPrefs.CldBackup_CurrentSaves++;

			if(onPracticeBanksChanged != null)
				onPracticeBanksChanged();
		}

		/// <summary>
		/// Add a practice into a practice bank
		/// </summary>
		/// <param name="practice"></param>
		public static void addPractice(SeanceEntrainement practice , bool updateDates)
		{
			if(!validatePractice(practice.ID))
			{
				if(validatePracticeBank(practice.IDBank))
				{
					DataRow row = dtDB.Tables["tblPractices"].NewRow();
					row["PR_ID"] = practice.ID;
					row["PR_Title"] = practice.Title;
					row["PR_NBDrills"] = practice.NBDrills;
					row["PR_Language"] = practice.Language;
					row["SS_ID"] = practice.Sport.SubSport;

					if(updateDates)
					{
						row["PR_DateCreation"] = DateTime.Now;
						row["PR_DateModification"] = DateTime.Now;
					}
					else
					{
						row["PR_DateCreation"] = practice.DatePractice;
						row["PR_DateModification"] = practice.DateModified;
					}

					row["PB_ID"] = practice.IDBank;

					dtDB.Tables["tblPractices"].Rows.Add(row);

					// The row must be saved before QuabeLixDB.LastID is read; the archive file and
					// key points are then written under that database ID, not the one set on the
					// row.
					save();
					practice.ID = QuabeLixDB.LastID;
					// An empty path writes the archive to PracticesPath as "<ID>.tth";
					// readPractice and delPractice find it by that same name.
					WritePractice(practice, "");
					InsertKeyPoints(practice);
				

					if(onPracticeBanksChanged != null)
						onPracticeBanksChanged();
				}
				else
					throw new InvalidIDException("addPractice: Invalid Bank Id, already exists");
			}
			else
				throw new InvalidIDException("addPractice: Invalid Id, already exists");
		}

		/// <summary>
		/// Insert the key points of a practice!
		/// practice must be created but not contains any key points
		/// </summary>
		/// <param name="practice">the practice</param>
		private static void InsertKeyPoints(SeanceEntrainement practice)
		{
			// Collects distinct key-point texts, header sequence first, then each exercise's
			// sequences in order; a text seen twice is kept once at its first position. PP_ID is
			// the index in this list, e.g. texts "A","B","A" give rows 0 "A" and 1 "B".
			System.Collections.ArrayList list = new System.Collections.ArrayList();	


			if(practice.Entete != null)
			{
				for(int i=0;i<practice.Entete.Sequence.getPtCleCount();i++)
				{
					string st = ((TextField)practice.Entete.Sequence.getPtCle(i)).StraightText;
					if(!list.Contains(st))
						list.Add(st);
				}
			}

			// Go through all exercices
			for(int i=0; i<practice.ExerciceCount();i++)
			{
				Exercice theExercice = practice.getExercice(i);
				
				for(int j=0; j<theExercice.sequenceCount();j++)
				{
					ExerciceSequence seq = theExercice.getExerciSeq(j);

					for(int k=0;k<seq.getPtCleCount();k++)
					{
						string st = ((TextField)seq.getPtCle(k)).StraightText;
						if(!list.Contains(st))
							list.Add(st);
					}
				}
			}

			for(int i=0;i<list.Count;i++)
			{
				DataRow row = dtDB.Tables["tblPracticeKeyPoints"].NewRow();
				row["PR_ID"] = practice.ID;
				row["PP_ID"] = i;
				// Each value is cut to at most 255 characters; a 300-character text keeps its
				// first 255.
				row["PP_Value"] = list[i].ToString().Substring(0, Math.Min(255,list[i].ToString().Length));
				dtDB.Tables["tblPracticeKeyPoints"].Rows.Add(row);
			}

			save();
		}
		

		/// <summary>
		/// Write the practice file with zip encapsulation on the disk.
		/// The practice is identified by its ID
		/// </summary>
		/// <param name="practice">the practice</param>
		public static void WritePractice(SeanceEntrainement practice, string filePath)
		{
			// The archive holds one entry named after the practice ID with the session XML, plus
			// each flash animation file added under its own name.
			Chilkat.Zip zip = new Zip();

			zip.SetPassword("ZIP_PASSWORD_PLACEHOLDER");
			zip.PasswordProtect = true; 

			string file;
			if(filePath == "")
			{
				file = practice.ID.ToString()+PRACTICE_EXTENSION;
				zip.NewZip(PracticesPrefs.PracticesPath+"\\"+file);
			}
			else
			{
				file = filePath;
				zip.NewZip(file);
			}

			// The XML is encoded as windows-1258, the charset its readers decode.
			byte[] toWrite = System.Text.Encoding.GetEncoding("windows-1258").GetBytes(practice.toXML());
				

			zip.AppendData( practice.ID.ToString() ,  toWrite);

			for(int j= 0; j<practice.ExerciceCount(); j++)
			{
				Exercice ex = practice.getExercice(j);
				// Flash animations are numbered from 1 to GetFlashAnimationCount inclusive, not
				// from 0.
				for(int i=1;i<=ex.GetFlashAnimationCount();i++)
				{
					QuabeLix.DrawTools.Draw.Surface.DrawSurface dess = ex.GetSurfaceWithFlashAnim(i);

					if(dess.AnimType == QuabeLix.DrawTools.Enums.AnimationType.flash)					
						zip.AppendOneFileOrDir( dess.FlashAnimfilename ,  false);
				}
			}

			zip.WriteZip();
			zip.CloseZip();
			zip.Dispose();

			//very important used to permit network file writting.
			if(filePath == "")
				FileUtils.SetUsersFullControl(PracticesPrefs.PracticesPath+"\\"+file);
		}


		/// <summary>
		/// Update practice into the Database.
		/// practice must have previously the specified ID which is contained
		/// into the Database
		/// </summary>
		/// <param name="practice">the practice to update</param>
		public static void updatePractice(SeanceEntrainement practice, bool updateDate)
		{
			if(validatePractice(practice.ID))
			{
				if(validatePracticeBank(practice.IDBank))
				{
					//Write practice into file
					WritePractice(practice, "");

					DataRow row = dtDB.Tables["tblPractices"].Rows.Find(practice.ID);

					row.BeginEdit();
					row["PR_Title"] = practice.Title;
					row["PR_NBDrills"] = practice.NBDrills;
					if(updateDate)
						row["PR_DateModification"] = DateTime.Now;
					row["PB_ID"] = practice.IDBank;
					row["PR_Language"] = practice.Language;
					row["SS_ID"] = practice.Sport.SubSport;
					row.EndEdit();

					save();

					// Remove all the key points.
					DataTable dt = dtDB.Tables["tblPracticeKeyPoints"];
					DataRow[] rows = dt.Select("PR_ID="+practice.ID);
					foreach(DataRow r in rows)
						r.Delete();
					save();
					
					// insert again key points
					InsertKeyPoints(practice);

					if(onPracticeBanksChanged != null)
						onPracticeBanksChanged();
				}
				else
					throw new InvalidIDException("updatePractice: Invalid Bank Id, already exists");
			}
			else
				throw new InvalidIDException("Invalid Id, already exists");
		}

		/// <summary>
		/// method used to check if a practice ID is valid for the database.
		/// </summary>
		/// <param name="id">the id to test</param>
		/// <returns>true if the Practice exist in the database.</returns>
		public static bool validatePractice(long id)
		{
			return dtDB.Tables["tblPractices"].Rows.Contains(id);
		}
		
		/// <summary>
		/// delete a practice into the Database and its file.
		/// practice must be identified into the database by its id.
		/// </summary>
		/// <param name="id">the id of the practice to delete.</param>
		public static void delPractice(long id)
		{
			if(validatePractice(id))
			{
				// The file is deleted before the row, so a failed file delete leaves the row in
				// place.
				string file = id.ToString()+PRACTICE_EXTENSION;
		
				if(System.IO.File.Exists(PracticesPrefs.PracticesPath+"\\"+file))
					System.IO.File.Delete(PracticesPrefs.PracticesPath+"\\"+file);
				
				if(dtDB.Tables["tblPractices"].Rows.Contains(id))
				{
					DataRow row = dtDB.Tables["tblPractices"].Rows.Find(id);  
					long bankId = long.Parse(row["PB_ID"].ToString());
					row.Delete();
					save();

					// onPractDelete receives the bank ID read from the row before it was deleted.
					if(onPractDelete != null)
						onPractDelete(bankId, id);
				}

				if(onPracticeBanksChanged != null)
					onPracticeBanksChanged();
			}
			else
				throw new InvalidIDException();
		}

		/// <summary>
		/// return a practices ID corresponding to the provided values.
		/// -1 if not found
		/// </summary>
		/// <param name="seance">the training session to find.</param>
		/// <returns></returns>
		public static int getPracticeID(SeanceEntrainement seance)
		{
			if(validatePracticeBank(seance.IDBank))
			{
				string filter = "(PB_ID = "+ seance.IDBank.ToString()+")";
				filter += " and (PR_Title = '"+seance.Title.Replace("'","''")+"' )";
				
				DataRow[] rows = dtDB.Tables["tblPractices"].Select(filter);
				if(rows.Length == 0)
					return -1;
				else
					return int.Parse(rows[0]["PR_ID"].ToString());
			}
			else
				throw new InvalidIDException("getPracticeID: Invalid practice bank ID");
		}


		/// <summary>
		/// return a practices ID corresponding to the provided values.
		/// -1 if not found
		/// </summary>
		/// <param name="IDBank">the bank</param>
		/// <param name="title"> the title of the training session to find.</param>
		/// <returns></returns>
		public static int getPracticeID(long IDBank, string title)
		{
			if(validatePracticeBank(IDBank))
			{
				string filter = "(PB_ID = "+ IDBank.ToString()+")";
				filter += " and (PR_Title = '"+title.Replace("'","''")+"' )";

				
				DataRow[] rows = dtDB.Tables["tblPractices"].Select(filter);
				if(rows.Length == 0)
					return -1;
				else
					return int.Parse(rows[0]["PR_ID"].ToString());
			}
			else
				throw new InvalidIDException("getPracticeID: Invalid practice bank ID");
		}
		
		/// <summary>
		/// Return the brief description of a practices
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static PracticeItem getPracticeInfo(long id)
		{
			if(PracticeBanksDB.validatePractice(id))
			{
				DataRow rowPract = dtDB.Tables["tblPractices"].Rows.Find(id);
				DateTime mod;
				try
				{
					mod = DateTime.Parse(rowPract["PR_DateModification"].ToString(), XmlGenUtils.XMLCulture);
				}
				catch ( Exception )
				{
					mod = DateTime.Parse(rowPract["PR_DateModification"].ToString());
				}

				long BankID = long.Parse(rowPract["PB_ID"].ToString());

				PracticeItem practiceItem = new PracticeItem(long.Parse(rowPract["PR_ID"].ToString()),
					rowPract["PR_Title"].ToString(),
					mod,
					long.Parse(rowPract["PR_NBDrills"].ToString()),
					BankID
					);

				return practiceItem;
			}
			else
				throw new InvalidIDException("getPracticeInfo: Invalid practice ID");
		}

		/// <summary>
		/// read Practice from Database
		/// </summary>
		public static SeanceEntrainement readPractice(long id)
		{
			return readPractice(id , true);
		}


		/// <summary>
		/// read Practice from Database
		/// </summary>
		public static SeanceEntrainement readPractice(long id , bool showProgress)
		{
			SeanceEntrainement ret;

			string SRCtempF = "";
			string DSTtempF = "";

			if(validatePractice(id))
			{
				Chilkat.Zip zipEntry = new Chilkat.Zip();

				zipEntry.SetPassword("ZIP_PASSWORD_PLACEHOLDER");
				zipEntry.PasswordProtect = true; 
			
				string fileX = id.ToString()+PRACTICE_EXTENSION;

				zipEntry.OpenZip(PracticesPrefs.PracticesPath+"\\"+fileX);

				Chilkat.ZipEntry entry = zipEntry.GetEntryByName(id.ToString());
				// The XML is always parsed here without the progress window, whatever showProgress
				// says.
				ret = readPracticeXML(entry.UnzipToString(0, "windows-1258"), false);

				// When the archive holds more than the XML entry, each flash animation is
				// extracted to the temp folder and copied into the animation folder under the
				// first free name "Fl<n>.tth" with n from 0 to 9999, and the surface is pointed at
				// that copy. If all 10000 names are taken, the surface keeps its old path.
				if(zipEntry.NumEntries > 1)
				{
					// Translate anims oaths filenames.
					for(int j= 0; j<ret.ExerciceCount(); j++)
					{
						Exercice ex = ret.getExercice(j);
						if(ex.GetFlashAnimationCount() != 0)
						{
							for(int i=1;i<=ex.GetFlashAnimationCount();i++)
							{
								QuabeLix.DrawTools.Draw.Surface.DrawSurface dess = ex.GetSurfaceWithFlashAnim(i);
		
								try
								{
									Chilkat.ZipEntry tEntry = zipEntry.GetEntryByName(Path.GetFileName(dess.FlashAnimfilename));
									if(tEntry != null)
									{
										tEntry.Extract(GlobalPrefs.QuabeLixTempFolder);

										SRCtempF = Path.Combine(GlobalPrefs.QuabeLixTempFolder, tEntry.FileName);

										for(int count=0; count < 10000; count ++)
										{
											DSTtempF = Path.Combine(GlobalPrefs.QuabeLixAnimFolder, "Fl"+count.ToString()+PRACTICE_EXTENSION);
											if(!File.Exists(DSTtempF))
											{
												System.IO.File.Copy(SRCtempF, DSTtempF, false);
												dess.FlashAnimfilename = DSTtempF;
												System.IO.File.Delete(SRCtempF);
												break;
											}
										}
									}
								}
								catch{}
							}
						}
					}
				}
				zipEntry.CloseZip();
				entry.Dispose();
			}
			else
				throw new InvalidIDException();

			return ret;
		}



		/// <summary>
		/// read a Practice from an XML representation contained into a string
		/// </summary>
		/// <param name="args">string reprensenting the XML file</param>
		/// <returns>a practice</returns>
		public static SeanceEntrainement readPracticeXML(string args)
		{
			return readPracticeXML(args, true);
		}

		/// <summary>
		/// read a Practice from an XML representation contained into a string
		/// </summary>
		/// <param name="args">string reprensenting the XML file</param>
		/// <returns>a practice</returns>
		public static SeanceEntrainement readPracticeXML(string args, bool showProgress)
		{
			XmlToDDObject conv = new XmlToDDObject();

			if(showProgress)
				conv.PercentDone += new EventHandler(xmlTool_PercentDone);

			if(showProgress)
				ShowProgress_Start();

			SeanceEntrainement	Session = conv.loadXMLSeanceEntrainement(args);

			// The progress window is closed even when showProgress is false, which also closes one
			// left open from an earlier load.
			ShowProgress_End();
				
			if(progWin != null)
				progWin.Close();
			Application.DoEvents();

			return Session;
		}

		public static SeanceEntrainement readPracticeTTH(string filename)
		{
			if(File.Exists( filename))
			{
				Chilkat.Zip zip = new Zip();

				zip.SetPassword("ZIP_PASSWORD_PLACEHOLDER");
				zip.PasswordProtect = true; 
			
				zip.OpenZip(filename);
				Chilkat.ZipEntry entry= zip.FirstEntry();
				string args = entry.UnzipToString(0, "windows-1258");
				zip.CloseZip();
				entry.Dispose();

				return new XmlToDDObject().loadXMLSeanceEntrainement(args);
			}
			else
				throw new FileNotFoundException();
		}

		/// <summary>
		/// Return a list of PracticeBunks contents in a DataView (all columns)
		/// of a specified practice bank
		/// </summary>
		/// <param name="id">bank id</param>
		/// <returns></returns>
		public static DataView getPracticesList(long id , string SubSport)
		{
			DataView data = new DataView(dtDB.Tables["tblPractices"].Copy());
			
			if(SubSport == "")
				data.RowFilter = "PB_ID="+id.ToString();
			else
				data.RowFilter = "(PB_ID="+id.ToString()+") and (SS_ID = '"+SubSport.Replace("'","''")+"')";

			return data;
		}


		

		/// <summary>
		/// return the number of practice contained into the database
		/// </summary>
		/// <returns></returns>
		public static long countPractice()
		{
			return dtDB.Tables["tblPractices"].Rows.Count;
		}

		// Progress Bar -------------------------------------------------

		private static void ShowProgress_Start()
		{
			progWin = new ProgressWindow(new System.Drawing.Point(0,0), true,false,"","", true, false ,true, false, false);
			progWin.labelText = progWin.practLoad_Text;
			progWin.Show();
			Application.DoEvents();
		}

		private static void ShowProgress_Update(int percent)
		{
			progWin.progressBar1.Text = percent.ToString();
			Application.DoEvents();
		}

		private static void ShowProgress_End()
		{
			if(progWin != null)
				progWin.Close();
			Application.DoEvents();
		}

		private static void xmlTool_PercentDone(object percent, EventArgs e)
		{
			ShowProgress_Update((int)percent);
		}

		// Progress Bar -------------------------------------------------


		/// <summary>
		/// Exports the practice ID to a temporary file and returns its path.
		/// this file is a zip file containing the practice file and
		/// the export info
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		public static string ExportPracticeToTempFile(long id)
		{
			string emptyTmp = Path.GetTempFileName();
			// The empty file made to reserve the name is not the export; it is removed.
			File.Delete(emptyTmp);
			string fileTmp = emptyTmp+".dde";
			ExportPractice(id, fileTmp);
			return fileTmp;
		}
		

		/// <summary>
		/// Returns the content of practice into a zipped file with the specified name.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="sFilename"></param>
		public static void ExportPractice(long id, string sFilename)
		{
			string tth = PracticesPrefs.PracticesPath+"\\"+id.ToString()+PRACTICE_EXTENSION;
			PracticeItem practice = getPracticeInfo(id);

			ZipPractice(tth, practice, sFilename, false);
		}


		/// <summary>
		/// Returns the content of practice into a zipped file with the specified name.
		/// </summary>
		/// <param name="pract"></param>
		/// <param name="sFilename"></param>
		public static void ExportPractice(SeanceEntrainement pract, string sFilename)
		{
			ExportIt(pract, sFilename, false);
		}
		
		/// <summary>
		/// Returns the content of practice into a zipped file with the specified name.
		/// </summary>
		/// <param name="pract"></param>
		/// <param name="sFilename"></param>
		public static void ExportPracticeTemlp(SeanceEntrainement pract, string sFilename)
		{
			ExportIt(pract, sFilename, true);
		}

		private static void ExportIt(SeanceEntrainement pract, string sFilename, bool Templ)
		{
			// The archive is written to a fixed name in the temp folder and deleted afterwards, so
			// two exports running at once would share this file.
			string tth = Path.GetTempPath()+"0"+PRACTICE_EXTENSION;
			WritePractice(pract, tth);
			// Export info carries ID 0, since the session need not be stored in the database.
			PracticeItem practice = new PracticeItem(0, pract.Title, pract.DatePractice, pract.NBDrills);
			ZipPractice(tth, practice, sFilename, Templ);
			try{File.Delete(tth);}catch{}
		}
		

		/// <summary>
		/// Copy a practice tth/tthl to a zipped file with info
		/// </summary>
		/// <param name="PractFile"></param>
		/// <param name="sFilename"></param>
		public static void ZipPractice(string PractFile, PracticeItem info, string sFilename, bool isTempl)
		{
			Chilkat.Zip zip = new Zip();
			zip.SetPassword("ZIP_PASSWORD_PLACEHOLDER");
			zip.PasswordProtect = true; 
			zip.NewZip(sFilename);

			// The export archive holds the practice archive itself plus an "info" entry describing
			// content type, count and title.
			zip.AppendFiles(PractFile , false);

			string data = "<ExportInfo>\n";
			data += "<DateFile>"+DateTime.Now.ToString(XmlGenUtils.XMLCulture)+"</DateFile>\n";

			if(isTempl)
				data += "<Content>"+QuabeLix.Utils.Enums.ContentType.PracticeTemplate+"</Content>\n";
			else
				data += "<Content>"+QuabeLix.Utils.Enums.ContentType.Practice.ToString()+"</Content>\n";

			data += "<NBPractice>"+"1"+"</NBPractice>\n";

			data += "<Title>"+XmlGenUtils.NormalizeString(info.Title)+"</Title>\n";
			data+= "</ExportInfo>";

			byte[] toWrite = System.Text.Encoding.Default.GetBytes(data);
			zip.AppendData( "info" ,  toWrite);	
			
			zip.WriteZip();
			zip.CloseZip();
		}



		/// <summary>
		/// Checks that moving practice id from bankIDFrom into bankIDTo would not leave two
		/// practices with the same title in the target bank. The guard passes when either bank
		/// exists, but getPracticeBank(bankIDFrom) then throws InvalidIDException if the source
		/// bank is absent, which is rethrown with this method's name.
		/// </summary>
		public static bool moveValide(long id , long bankIDFrom, long bankIDTo)
		{
			bool ret = false;

			if(	dtDB.Tables["tblPracticeBanks"].Rows.Contains(bankIDFrom)
				|| dtDB.Tables["tblPracticeBanks"].Rows.Contains(bankIDTo)
				)
			{
				try
				{
					#region testVALIDATION !!

					PracticeItem pract = getPracticeBank(bankIDFrom).getPractice(id);

					// The practice's own row is excluded, so "moving" within the same bank never
					// counts as a clash with itself.
					string filter = "(PR_ID <> "+id.ToString()+") and (PB_ID = "+bankIDTo.ToString()+")";
					filter += " and (PR_Title = '"+pract.Title.Replace("'","''")+"' )";
					ret = dtDB.Tables["tblPractices"].Select(filter).Length == 0;

					#endregion
				}
				catch( InvalidIDException)
				{
					throw new InvalidIDException("moveValide: Invalid Practice ID");
				}
			}
			else
				throw new InvalidIDException("moveValide: Invalid practice bank ID");

			return ret;
		}


		/// <summary>
		/// Same check as moveValide, but returns the ID of the first practice in bankIDTo that has
		/// the same title, or -1 when there is none.
		/// </summary>
		public static long getMoveCollission(long id , long bankIDFrom, long bankIDTo)
		{
			long ret = 0;

			if(	dtDB.Tables["tblPracticeBanks"].Rows.Contains(bankIDFrom)
				|| dtDB.Tables["tblPracticeBanks"].Rows.Contains(bankIDTo)
				)
			{
				try
				{
					#region testVALIDATION !!

					PracticeItem pract = getPracticeBank(bankIDFrom).getPractice(id);

					string filter = "(PR_ID <> "+id.ToString()+") and (PB_ID = "+bankIDTo.ToString()+")";
					filter += " and (PR_Title = '"+pract.Title.Replace("'","''")+"' )";

					DataRow[] rows = dtDB.Tables["tblPractices"].Select(filter);


					if(rows.Length == 0)
						ret = -1;
					else
						ret = long.Parse(rows[0]["PR_ID"].ToString());
					#endregion
				}
				catch( InvalidIDException)
				{
					throw new InvalidIDException("getMoveCollission: Invalid Practice ID");
				}
			}
			else
				throw new InvalidIDException("getMoveCollission: Invalid practice bank ID");

			return ret;
		}


		/// <summary>
		/// copy a practice from a Bank to another Blank.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="bankIDFrom"></param>
		/// <param name="bankIDTo"></param>
		public static void CopyPractice(long id , long bankIDFrom, long bankIDTo)
		{
			// Like moveValide, the guard passes if either bank exists; addPractice later throws if
			// bankIDTo is not a bank.
			if(	dtDB.Tables["tblPracticeBanks"].Rows.Contains(bankIDFrom)
				|| dtDB.Tables["tblPracticeBanks"].Rows.Contains(bankIDTo)
				)
			{
				if(dtDB.Tables["tblPractices"].Rows.Contains(id))
				{
					DataRow row = dtDB.Tables["tblPractices"].Rows.Find(id);

					// Get XML
					SeanceEntrainement newPract 
							= readPractice(id);

					// update info
					newPract.ID = -1;
					newPract.IDBank = bankIDTo;
					newPract.DatePractice = (DateTime)row["PR_DateCreation"];
					newPract.DateModified = (DateTime)row["PR_DateModification"];
					
					// false keeps the source creation and modification dates instead of stamping
					// the copy with now.
					addPractice(newPract , false);
				}
				else
					throw new InvalidIDException("Invalid Practice Id");
			}
			else
				throw new InvalidIDException("Invalid Practice bank Id");
		}

		/// <summary>
		/// move a practice to another Bank.
		/// </summary>
		/// <param name="id"></param>
		/// <param name="bankID"></param>
		public static void movePractice(long id , long bankID)
		{
			// Moves a practice by first retargeting its row, then rewriting its archive and key
			// points through updatePractice with the modification date left unchanged.
			if(dtDB.Tables["tblPracticeBanks"].Rows.Contains(bankID))
			{
				if(dtDB.Tables["tblPractices"].Rows.Contains(id))
				{
					DataRow row = dtDB.Tables["tblPractices"].Rows.Find(id);

					// Update Row
					row.BeginEdit();
					row["PB_ID"] = bankID;
					row.EndEdit();

					// Rewrite File
					SeanceEntrainement newPract 
							= readPractice(id);

					// update info
					newPract.IDBank = bankID;

					updatePractice(newPract , false);


					// After the move the practice is looked up in its new bank; if another
					// practice there already has the same title, the moved practice itself is
					// deleted, row and file.
					PracticeItem pract = getPracticeBank(bankID).getPractice(id);

					string filter = "(PR_ID <> "+id.ToString()+") and (PB_ID = "+bankID.ToString()+")";
					filter += " and (PR_Title = '"+pract.Title.Replace("'","''")+"' )";

					if(dtDB.Tables["tblPractices"].Select(filter).Length != 0)
					{
						// row still refers to the moved practice, so its PR_ID is id; it is read
						// from the row before delPractice deletes it.
						delPractice(long.Parse(row["PR_ID"].ToString()));
					}


					save();
				}
				else
					throw new InvalidIDException("Invalid Practice Id");
			}
			else
				throw new InvalidIDException("Invalid practice bank Id");
		}

		#endregion
	}
	#endregion
}
