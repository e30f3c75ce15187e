/*
 * Appends each non-empty context value to sMsg on its own line, labelled FORM, TABLE, QUERY or
 * ROUTINE in that order.
 */
using System;

namespace clUtilities
{
    public class CMsgFixed
    {
        public static string MsgFixed( string sMsg,  string sForm =  "", string sTable = "",string sQuery = "",  string sRoutine = "")
        {
            // Only the empty string is skipped; a null argument passes this check and adds a bare
            // label.
            if (sForm != "")
            {
                sMsg = sMsg + Environment.NewLine + "FORM: " + sForm;
            }

            if (sTable != "")
            {
                sMsg = sMsg + Environment.NewLine + "TABLE: " + sTable;
            }

            if (sQuery != "")
            {
                sMsg = sMsg + Environment.NewLine + "QUERY: " + sQuery;
            }

            if (sRoutine != "")
            {
                sMsg = sMsg + Environment.NewLine + "ROUTINE: " + sRoutine;
            }
            return sMsg;
        }

    }
}
