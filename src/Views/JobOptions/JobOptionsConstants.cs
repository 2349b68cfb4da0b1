/*
 * Keys and values for job options kept in user settings.
 */
namespace FendeVel.Unity.Jobs.Views.JobOptions
{
    public class JobOptionsConstants
    {
		public JobOptionsConstants()
		{}

        /// <summary>
        /// Section name passed with the AutoPassThru key when the pass-through mode is read or
        /// written.
        /// </summary>
        public static string ARCHITECT = "ARCHITECT";

        public static string AUTOPASSTHRU = "AutoPassThru";

        /// <summary>
        /// Codes stored for the pass-through mode, as JobOptionsPresenter maps them: 0 target, 1
        /// source and target, 2 all, 3 none.
        /// </summary>
        public static string AUTOPASSTHRU_TARGET = "0";
        public static string AUTOPASSTHRU_SOURCEANDTARGET = "1";
        public static string AUTOPASSTHRU_ALL = "2";
        public static string AUTOPASSTHRU_NONE = "3";

        public static string SORTBYTES = "SORTBYTES";
        public static string CLUSTERBYTES = "CLUSTERBYTES";
        public static string VERIFYCACHE = "VERIFYCACHE";

		public static string USEDPV = "USEDPV";
		public static string USERDI = "USERDI";
		public static string USELACS = "USELACS";
		public static string USEELOT = "USEELOT";

		public static string LOADALLDATA = "LOADALLDATA";

		public static string LOCALES = "LOCALES";
		public static string DEFAULTLOCALE = "DEFAULTLOCALE";

    }
}
