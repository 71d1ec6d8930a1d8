using System;

using QuabeLix.Utils;

namespace QuabeLix.Practices
{
    /// <summary>
    /// A lightweight record of one practice, with its ID, title, drill count, save date and bank.
    /// </summary>
    public class PracticeItem
    {
        long pID;
        string pTitle;
        long pNBDrills;
        DateTime pDateSave;

        /// <summary>
        /// -1 means no bank is set; only the five-argument constructor assigns another value.
        /// </summary>
        long pBankID = -1;

        public PracticeItem(long id)
        {
            pID = id;
        }

        public PracticeItem(string title)
        {
            pTitle = title;
            // The ID is the current local time formatted as year, month, day, 24-hour hour,
            // minutes, seconds and hundredths, each padded, so 5 March 2024 at 14:07:09.45 gives
            // 24030514070945. Two items made within one hundredth of a second share an ID.
            pID = long.Parse(DateTime.Now.ToString("yyMMddHHmmssff"));
        }

        public PracticeItem(long id, string title)
        {
            this.pID = id;
            this.pTitle = title;

        }

        public PracticeItem(long id, string title, DateTime datesave, long nbDrills)
        {
            this.pID = id;
            this.pTitle = title;
            this.pNBDrills = nbDrills;
            this.pDateSave = datesave;
        }

        public PracticeItem(long id, string title, DateTime datesave, long nbDrills, long BankID)
        {
            this.pID = id;
            this.pTitle = title;
            this.pNBDrills = nbDrills;
            this.pDateSave = datesave;
            this.pBankID = BankID;
        }


        public long ID { get { return this.pID; } set { this.pID = value; } }

        public long BankID { get { return this.pBankID; } set { this.pBankID = value; } }

        public string Title { get { return this.pTitle; } set { this.pTitle = value; } }

        public long NBDrills { get { return this.pNBDrills; } set { this.pNBDrills = value; } }

        public DateTime DateSave { get { return this.pDateSave; } set { this.pDateSave = value; } }


    }
}
