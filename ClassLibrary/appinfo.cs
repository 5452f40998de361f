/*
 * Keeps process-wide state in static members: a handler flag, a string array and a DataTable, all
 * shared by every caller without locking.
 */
using System.Data;

namespace ClassLibrary
{
    public class appinfo
    {
        private static bool handlerstate = false;
        /// <summary>
        /// Null until Args is assigned; the setter stores the array reference, so element changes
        /// stay visible.
        /// </summary>
        private static string[] args;
        public static bool HandlerState
        {
            get
            {
                return handlerstate;
            }
            set
            {
                handlerstate = value;
            }
        }
        public static string[] Args
        {
            get
            {
                return args;
            }
            set
            {
                args = value;
            }
        }
        public static DataTable MainDt { get; set; }
    }
}
