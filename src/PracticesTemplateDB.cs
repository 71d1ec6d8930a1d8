/*
 * Keeps the catalogue of practice templates: tblPracticeTemplates holds one row per template keyed
 * by PT_ID, and tblPracticeTemplatesSports links each template to the sub-sports it supports. Each
 * template's content lives as XML in a password-protected zip in the template folder, named after
 * its ID with the .tth extension. Every method works on one static data set taken from
 * QuabeLixDB.curDataSet on first use, and taken again whenever QuabeLixDB raises its reset event.
 * Changes are pushed to the database through save. Adding a template needs the database to assign
 * its ID before its file and sports rows can be written.
 */
using System;
using System.Data;
using System.IO;

using QuabeLix.Database;
using QuabeLix.DrawTools.Draw;
using QuabeLix.DrawTools.Utils;
using QuabeLix.Utils;
using QuabeLix.Exceptions;
using QuabeLix.Version;
using QuabeLix.App_Manager;
using Enums = QuabeLix.Utils.Enums;

namespace QuabeLix.Practices
{
    public sealed class PracticesTemplateDB
    {
        public const string PRACTICE_EXTENSION = ".tth";
        /// <summary>
        /// Shared by every method; it is null only between ResetDB's dispose and its re-read.
        /// </summary>
        static System.Data.DataSet dtDB = null;


        public PracticesTemplateDB()
        {
        }

        /// <summary>
        /// Runs once before the type is first used, so public methods find dtDB set and later
        /// database resets are followed.
        /// </summary>
        static PracticesTemplateDB()
        {
            initDB();
            QuabeLixDB.onDBReset += new QuabeLix.Database.Events.ResetHandler(QuabeLixDB_onDBReset);
        }

        public static void initDB()
        {
            // The null check keeps the current data set on repeated calls; ResetDB clears it first
            // so that a new one is read.
            if (dtDB == null)
            {
                dtDB = QuabeLixDB.curDataSet;
            }
        }

        public static void ResetDB()
        {
            // Disposes the shared data set before re-reading QuabeLixDB.curDataSet, so any view
            // still holding the old one is stale afterwards.
            dtDB.Dispose();
            dtDB = null;

            initDB();
        }

        public static void ClearAll()
        {
            // Walks backwards so that rows removed from the collection by a delete do not shift
            // the indices still to be visited. Each template's file is removed through
            // delTemplatePractice before the tables are emptied.
            for (int idx = dtDB.Tables["tblPracticeTemplates"].Rows.Count - 1; idx >= 0; idx--)
            {
                DataRow dRow = dtDB.Tables["tblPracticeTemplates"].Rows[idx];
                if (validateTemplatePractice(long.Parse(dRow["PT_ID"].ToString())))
                {
                    delTemplatePractice(long.Parse(dRow["PT_ID"].ToString()));
                }
            }
            
            // The in-memory table is emptied first, then both database tables including the sports
            // links, and the result is saved.
            dtDB.Tables["tblPracticeTemplates"].Clear();
            QuabeLixDB.ClearTable("tblPracticeTemplatesSports");
            QuabeLixDB.ClearTable("tblPracticeTemplates");

            save();
        }

        private static void save()
        {
            QuabeLixDB.updateTables(new string[] { "tblPracticeTemplatesSports", "tblPracticeTemplates" });

        }

        private static void QuabeLixDB_onDBReset()
        {
            ResetDB();

        }

        public static SeanceEntrainement readTemplate(long id)
        {
            if (validateTemplatePractice(id) || id >= 9000) // id superior to 9000 are the example loading the XML
            {
                // Only the archive's first entry is read; WritePractice creates exactly one entry.
                Chilkat.Zip myZip = new Chilkat.Zip();
                myZip.SetPassword("ZIP_PASSWORD_PLACEHOLDER");
                myZip.PasswordProtect = true;
                string sFileName = id.ToString() + PracticesTemplateDB.PRACTICE_EXTENSION;

                myZip.OpenZip(PracticesPrefs.PracticesTemplatePath + "\\" + sFileName);
                // The text is decoded as windows-1258, the charset WritePractice encodes it with.
                string uz = myZip.FirstEntry().UnzipToString(0, "windows-1258");
                myZip.CloseZip();

                SeanceEntrainement curSeance = new XmlToDDObject().loadXMLSeanceEntrainement(uz);
                // The loaded object's ID is replaced with the requested one, so later updates
                // target this file and row.
                curSeance.ID = id;

                return curSeance;
            }
            else
            {
                throw new InvalidIDException();
            }
        }

         /// <summary>
         /// Same zip read as readTemplate, but returns the unparsed XML text instead of building an
         /// object.
         /// </summary>
         public static string readTemplateXML(long id)
        {
            if (validateTemplatePractice(id) || id >= 9000 || id<=-9900) // id superior to 9000 and inferior to -9900 are the example loading the XML
            {
                Chilkat.Zip myZip = new Chilkat.Zip();
                myZip.SetPassword("ZIP_PASSWORD_PLACEHOLDER");
                myZip.PasswordProtect = true;
                string sFileName = id.ToString() + PracticesTemplateDB.PRACTICE_EXTENSION;

                myZip.OpenZip(PracticesPrefs.PracticesTemplatePath + "\\" + sFileName);
                string uz = myZip.FirstEntry().UnzipToString(0, "windows-1258");
                myZip.CloseZip();

                return uz;
            }
            else
            {
                throw new InvalidIDException();
            }
         }


        public static void addTemplatePractice(SeanceEntrainement seance)
        {
            if (!validateTemplatePractice(seance.ID))
            {
                try
                {
                    // Only the title, language and module go into the row; the full content goes
                    // into the zip file.
                    DataRow newPRow = dtDB.Tables["tblPracticeTemplates"].NewRow();
                    newPRow["PT_ID"] = seance.ID;
                    newPRow["PT_Title"] = seance.Title;
                    newPRow["PT_Language"] = seance.Language;
                    newPRow["PT_Module"] = seance.Module;

                    dtDB.Tables["tblPracticeTemplates"].Rows.Add(newPRow);
                    save();

                    // The new ID is taken from QuabeLixDB.LastID after the save, not from the ID
                    // passed in.
                    seance.ID = QuabeLixDB.LastID;

                    // The file and the sports rows are written after the ID is replaced, because
                    // the file name and PT_ID both use the final ID.
                    WritePractice(seance);
                    setTemplatePracticeSports(seance);

                }
                catch (System.Data.ConstraintException cEx)
                {
                    throw cEx;
                }

            }
            else
            {
                throw new InvalidIDException("Invalid Id, already exists");
            }

        }

        public static void saveTemplatePractice(SeanceEntrainement practice)
        {
            // Templates are matched by title, not by ID: saving a practice whose title already
            // exists overwrites that template, while FindID's -1 sends it to addTemplatePractice.
            // Example: title 'Warm up' found with PT_ID 12 sets ID 12 and rewrites 12.tth.
            practice.ID = FindID(practice.Title);
            if (practice.ID == -1) addTemplatePractice(practice); else updateTemplatePractice(practice);
            
        }

        public static void WritePractice(SeanceEntrainement practice)
        {
            Chilkat.Zip myZip = new Chilkat.Zip();
            myZip.SetPassword("ZIP_PASSWORD_PLACEHOLDER");
            myZip.PasswordProtect = true;
            string sFileName = practice.ID.ToString() + PracticesTemplateDB.PRACTICE_EXTENSION;

            // The archive holds one entry named after the ID, so ID 12 gives file 12.tth with
            // entry 12.
            myZip.NewZip(PracticesPrefs.PracticesTemplatePath + "\\" + sFileName);
            byte[] content = System.Text.Encoding.GetEncoding("windows-1258").GetBytes(practice.toXML());
            myZip.AppendData(practice.ID.ToString(), content);
            myZip.WriteZip();
            myZip.CloseZip();
        }

        public static void updateTemplatePractice(SeanceEntrainement seance)
        {
            if (validateTemplatePractice(seance.ID))
            {
                try
                {
                    // The content is written to the zip first; then the row's summary fields are
                    // edited in place between BeginEdit and EndEdit.
                    WritePractice(seance);


                    // Rows.Find uses the table's primary key, the same key
                    // validateTemplatePractice checked, so the row is found here.
                    DataRow newPRow = dtDB.Tables["tblPracticeTemplates"].Rows.Find(seance.ID);
                    newPRow.BeginEdit();
                    newPRow["PT_Title"] = seance.Title;
                    newPRow["PT_Language"] = seance.Language;
                    newPRow["PT_Module"] = seance.Module;

                    
                    newPRow.EndEdit();
                    save();

                    setTemplatePracticeSports(seance);


                }
                catch (System.Data.ConstraintException cEx)
                {
                    throw cEx;
                }


            }
            else
            {
                throw new InvalidIDException();
            }
        }



        private static void setTemplatePracticeSports(SeanceEntrainement seance)
        {
            // Existing links are deleted and rebuilt rather than compared, so the stored set
            // matches SportsSupported. An empty SportsSupported leaves the template with no link
            // rows, which hides it from every query in getTemplatePracticeList because they use
            // inner joins.
            DataTable dtSports = dtDB.Tables["tblPracticeTemplatesSports"];
            foreach (DataRow dRow in dtSports.Select("PT_ID=" + seance.ID.ToString()))
            {
                dRow.Delete();
            }

            foreach (SportInfo sInfo in seance.SportsSupported)
            {
                DataRow newPRow = dtDB.Tables["tblPracticeTemplatesSports"].NewRow();
                newPRow["PT_ID"] = seance.ID;
                // SS_ID holds the sub-sport as text, the same form compared in
                // getTemplatePracticeList.
                newPRow["SS_ID"] = sInfo.SubSport.ToString();

                dtDB.Tables["tblPracticeTemplatesSports"].Rows.Add(newPRow);
            }
            save();

        }

        public static DataView getTemplatePracticeList(Enums.TemplateOpenFilter filter)
        {
            string Requete = "";

            // Four queries. With the goalie add-in, templates of every module are listed; without
            // it, only those whose PT_Module is 'none'. The CurSport filter also keeps only
            // templates linked to the running program's sub-sport. DISTINCT collapses the
            // one-row-per-sport output of the join, and PT_ID and PT_Title are repeated as ID and
            // TITLE.
            if (BigBoss.GoalieDrillAddIn == true)
            {
                if (filter == Enums.TemplateOpenFilter.CurSport)
                    Requete = "SELECT distinct tblPracticeTemplates.*, tblPracticeTemplates.PT_ID as ID, tblPracticeTemplates.PT_Title as TITLE FROM " +
                    

                    " tblPracticeTemplates INNER JOIN tblPracticeTemplatesSports" + " ON tblPracticeTemplates.PT_ID = tblPracticeTemplatesSports.PT_ID" +
                    "    WHERE (tblPracticeTemplatesSports.SS_ID='" + QuabelixVersion.progSport.SubSport.ToString() + "')";
                else
                {
                    Requete = "SELECT distinct tblPracticeTemplates.*, tblPracticeTemplates.PT_ID as ID, tblPracticeTemplates.PT_Title as TITLE FROM " +
                    " tblPracticeTemplates INNER JOIN tblPracticeTemplatesSports" + " ON tblPracticeTemplates.PT_ID = tblPracticeTemplatesSports.PT_ID";
                }

            }
           else
            {

                if (filter == Enums.TemplateOpenFilter.CurSport)
                    Requete = "SELECT distinct tblPracticeTemplates.*, tblPracticeTemplates.PT_ID as ID, tblPracticeTemplates.PT_Title as TITLE FROM " +

                        " tblPracticeTemplates INNER JOIN tblPracticeTemplatesSports" + " ON tblPracticeTemplates.PT_ID = tblPracticeTemplatesSports.PT_ID" +
                        "    WHERE (tblPracticeTemplatesSports.SS_ID='" + QuabelixVersion.progSport.SubSport.ToString() + "' AND tblPracticeTemplates.PT_Module= 'none')";
                else
                {
                    Requete = "SELECT distinct tblPracticeTemplates.*, tblPracticeTemplates.PT_ID as ID, tblPracticeTemplates.PT_Title as TITLE FROM " +

                    " tblPracticeTemplates INNER JOIN tblPracticeTemplatesSports" + " ON tblPracticeTemplates.PT_ID = tblPracticeTemplatesSports.PT_ID WHERE tblPracticeTemplates.PT_Module= 'none' ";
                }
            }




            // The query runs through QuabeLixDB.SelectStatement rather than on dtDB, and its first
            // table is wrapped in a view.
            return new DataView(QuabeLixDB.SelectStatement(Requete).Tables[0]);
        }

        public static void delTemplatePractice(long id)
        {
            if (validateTemplatePractice(id))
            {
                // The row is deleted and saved before the file is removed; a file that is already
                // missing is skipped without error.
                dtDB.Tables["tblPracticeTemplates"].Rows.Find(id).Delete();
                save();

                string sFileName = id.ToString() + PracticesTemplateDB.PRACTICE_EXTENSION;

                if (File.Exists(PracticesPrefs.PracticesTemplatePath + "\\" + sFileName)) File.Delete(PracticesPrefs.PracticesTemplatePath + "\\" + sFileName);

            }
            else
            {
                throw new InvalidIDException();
            }
        }

        public static bool validateTemplatePractice(long id)
        {

            // Rows.Contains looks up the primary key, so an unknown ID gives false rather than an
            // exception.
            return dtDB.Tables["tblPracticeTemplates"].Rows.Contains(id);
        }

        public static long FindID(string title)
        {
            // Single quotes in the title are doubled for the filter expression, so O'Neil is
            // matched as 'O''Neil'. When several rows share a title, the first one returned is
            // used.
            DataRow[] row = dtDB.Tables["tblPracticeTemplates"].Select("PT_Title ='" + title.Replace("'", "''") + "'");

            if (row.Length == 0) return -1;

            return long.Parse(row[0]["PT_ID"].ToString());

        }

        public static long count()
        {
            // Counts the rows held in the in-memory table.
            return dtDB.Tables["tblPracticeTemplates"].Rows.Count;
        }
    }
}
