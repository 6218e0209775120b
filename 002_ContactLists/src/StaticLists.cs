/*
 * Holds state shared across the application in public static fields: trial limits, the main form,
 * list, log, sending result and database objects, and a culture. Only the two trial counts get
 * values here.
 */
using DevExpress.XtraBars;
using System.Windows.Forms;
using Common;

namespace ContactLists
{
    public class StaticLists
    {
        #region Trial
        public static int TrialListsCount = 5;
        public static int TrialEmailsCount = 20;
        #endregion

        #region MainLists
        public static global::Import.ImportAddresses.AddressLists OutlookContacts;

        public static Form MainForm;

        public static ListsManager ListManager;

        public static Lists Lists;



        public static Log Log;

        public static SendingResults SendingResults;
        public static DBConnectionsManager DatabaseManager;
        public static Databases Databases;

        public static System.Globalization.CultureInfo cultureInfo;
        #endregion

    }
}
