using System;
using System.Collections.Generic;
using System.Collections;
using QuabeLix.Exceptions;
namespace QuabeLix.Practices
{
    /// <summary>
    /// Holds drills keyed by their ID. Adding needs an unused ID, while update, lookup and removal
    /// need one already present; otherwise InvalidIDException is thrown.
    /// </summary>
    public class PracticeBankItem
    {
        private long pID;
        private string pTitle;
        private Hashtable arPractices;
        /// <summary>
        /// Create a bank practice by id
        /// </summary>
        /// <param name="id">Id for the practice</param>
        public PracticeBankItem(long id)
        {
            pID = id;
            init();
        }
        /// <summary>
        /// Title of the practice bank item
        /// </summary>
        /// <param name="title">Title of the practice bank</param>
        public PracticeBankItem(string title)
        {
            pTitle = title;
            // Builds the ID from the local time with padded month and day and the 24-hour hour. For
            // example, 5 March 2024 at 2:07:09.12 PM gives "24" "03" "05" "14" "07" "09" "12",
            // which parses to 24030514070912.
            pID = Int64.Parse(System.DateTime.Now.ToString("yyMMddHHmmssff"));
            init();
        }
        /// <summary>
        /// Bank practice
        /// </summary>
        /// <param name="id">Id of the practice</param>
        /// <param name="title">Bank practice title</param>
        public PracticeBankItem(long id, string title)
        {
            pID = id;
            pTitle = title;
            init();
        }
        /// <summary>
        /// Init and gets ready
        /// </summary>
        private void init()
        {
            this.arPractices = new Hashtable();
        }
        /// <summary>
        /// Add a new practice to the bank
        /// </summary>
        /// <param name="practice">Item to add</param>
        public void addPractice(PracticeItem practice)
        {
            // The ID must not already be present, because Hashtable.Add would throw on a duplicate
            // key. A null practice fails on reading its ID.
            if (!validatePractice(practice.ID))
            {
                this.arPractices.Add(practice.ID, practice);
            }
            else
            {
                throw new InvalidIDException("Invalid Id, already exists");
            }
        }
        /// <summary>
        /// Updates the practice item
        /// </summary>
        /// <param name="practice">Practice to update</param>
        public void updatePractice(PracticeItem practice)
        {
            if (validatePractice(practice.ID))
            {
                // Remove must come first, because Add throws for a key that is still present.
                this.arPractices.Remove(practice.ID);
                this.arPractices.Add(practice.ID, practice);
            }
            else
            {
                throw new InvalidIDException();
            }
        }
        /// <summary>
        /// Gets a practice item by its id
        /// </summary>
        /// <param name="id">Practice needed</param>
        /// <returns>Practice the query needed</returns>
        public PracticeItem getPractice(long id)
        {
            if (validatePractice(id))
            {
                // The stored value is always a PracticeItem, since only the add and update methods
                // insert values.
                return ((PracticeItem)this.arPractices[id]);
            }
            else
            {
                throw new InvalidIDException();
            }
        }
        /// <summary>
        /// Removes a practice item by id
        /// </summary>
        /// <param name="id">Identification to remove the practice</param>
        public void delPractice(long id)
        {
            if (validatePractice(id))
            {
                this.arPractices.Remove(id);
            }
            else
            {
                throw new InvalidIDException();
            }
        }
        /// <summary>
        /// Gets all practices inside the bank
        /// </summary>
        /// <returns>Collection of all the practices</returns>
        public Hashtable getPracticesList()
        {
            // This is the live table, not a copy. Changes made through it skip the ID checks
            // above.
            return this.arPractices;
        }
        /// <summary>
        /// Checks if a certain id is already in the bank
        /// </summary>
        /// <param name="id">Specific id to find inside the bank</param>
        public Boolean validatePractice(long id)
        {
            // True means the ID is taken. Add needs false; the other methods need true.
            return arPractices.ContainsKey(id);
        }
        /// <summary>
        /// ID of the practice bank
        /// </summary>
        public long ID
        {
            set
            {
                this.pID = value;
            }
            get
            {
                return this.pID;
            }
        }
        /// <summary>
        /// Title of the practice bank
        /// </summary>
        public string Title
        {
            set
            {
                this.pTitle = value;
            }
            get
            {
                return this.pTitle;
            }
        }
    }
}
