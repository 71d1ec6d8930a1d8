/*
 * Stores the practices module's file locations and last-used selections as preferences, through
 * the get and set helpers inherited from UtilsPref. The four path properties use machine-level
 * preferences and pass a path built from the startup or user data folder along with the key. The
 * two Last... properties use user-level preferences and pass -1 along with the key.
 */
using QuabeLix.Utils;

namespace QuabeLix.Practices
{
    public sealed class PracticesPrefs : UtilsPref
    {
        public static string PracticeBanksDBPath
        {
            get
            {
                // The path passed with the key is the application's startup folder joined to the
                // file name with a backslash, so the result is a Windows-style path.
                return getMachinePref("PracticeBanksDBPath", System.Windows.Forms.Application.StartupPath + "\\" + "bankPractices.xml").ToString();
            }

            set
            {
                setMachinePref("PracticeBanksDBPath", value);
            }
        }


        public static string PracticesPath
        {
            get
            {
                // Unlike the two database files, which sit in the startup folder, the practice and
                // template folders sit under GlobalPrefs.UserDataFolder.
                return getMachinePref("PracticesPath", GlobalPrefs.UserDataFolder + "\\" + "PracticeDB").ToString();
            }

            set
            {
                setMachinePref("PracticesPath", value);
            }
        }

        public static string PracticesTemplateDB
        {
            get
            {
                return getMachinePref("PracticesTemplateDB", System.Windows.Forms.Application.StartupPath + "\\" + "bankPracticeTemplate.xml").ToString();
            }

            set
            {
                setMachinePref("PracticesTemplateDB", value);
            }
        }

        public static string PracticesTemplatePath
        {
            get
            {
                return getMachinePref("PracticesTemplatePath", GlobalPrefs.UserDataFolder + "\\" + "PracticeTemplate").ToString();
            }

            set
            {
                setMachinePref("PracticesTemplatePath", value);
            }
        }

        public static long LastPracticeBankID
        {
            get
            {
                // The stored value is turned into text and parsed. Any failure is swallowed and
                // gives -1, the same value passed with the key, for example when the stored value
                // is not a whole number.
                try
                {
                    return long.Parse(getUserPref("LastPracticeBankID", -1).ToString());
                }
                catch
                {
                    return -1;
                }
            }

            // The number is stored as given; the getter reads it back as text, so it must stay
            // parseable as a long.
            set
            {
                setUserPref("LastPracticeBankID", value);
            }
        }

        public static long LastPracticeTemplate
        {
            get
            {
                try
                {
                    return long.Parse(getUserPref("LastPracticeTemplate", -1).ToString());
                }
                catch
                {
                    return -1;
                }
            }

            set
            {
                setUserPref("LastPracticeTemplate", value);
            }


        }



    }
}
