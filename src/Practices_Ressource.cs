/*
 * Exposes the practices module's string resources through one shared instance, made by the static
 * constructor, whose inherited getString lookup getStringValue calls.
 */
using System.Resources;


using QuabeLix.Utils;

namespace QuabeLix.Practices
{
    public class Practices_Ressource: RessourceMng
    {
        private static Practices_Ressource instance;
        static Practices_Ressource()
        {
            instance = new Practices_Ressource();
        }


        public Practices_Ressource()
        {
            

        }

         public static string getStringValue(string name)
        {
            return instance.getString(name);
        }

        
    }
}
