/*
 * Builds error-message text: ManageError formats an exception with its routine name, FormatMessage
 * appends one underscore-separated code entry ending in a slash, and ComposeMsg fills %V
 * placeholders.
 */
using System;

namespace clUtilities
{
    /// <summary>
    /// Collezione statica di gestione centralizzata delle eccezioni
    /// </summary>
    public class cExceptions
    {
        /// <summary>
        /// Sistema la variabile errore in caso di eccezione (lngErr, sErrMsg). 
        /// </summary>
        public static void ManageError(string sRoutine, Exception Ex, ref long lngErr, ref string sErrMsg)
        {
            // HResult goes both into lngErr and into the text, so sErrMsg reads "Error: <HResult>
            // - <message> - <routine>".
            lngErr = Ex.HResult;           
            string sMessage = Ex.Message;
            sErrMsg = "Error: " + lngErr.ToString() + " - " + sMessage + " - " + sRoutine;
        }   

        public static string FormatMessage(string sMsg, string sCode, dynamic vVal1 = null, dynamic vVal2 = null, int iUnit = -999)
        {
            // This is a substring check, so a code that is already present, or that is contained
            // in a longer code already present, leaves sMsg unchanged.
            if (sMsg.IndexOf(sCode) > -1 )
            { 
                return sMsg;
            }
            if (vVal1 == null)
            {
              vVal1 = Convert.ToString( DeclConst.flUNDEF);
            }
            else
            {
                vVal1 = Convert.ToString(vVal1);
            }

            if (vVal2 == null)
            {
                vVal2 = Convert.ToString(DeclConst.flUNDEF);
            }
            else
            {
                vVal2 = Convert.ToString(vVal2);
            }
            // For example, code "E1" with values 5 and null and the default unit appends "E1_5_",
            // then the flUNDEF text, then "_-999/".
            sMsg = sMsg + sCode + "_" + vVal1 + "_" + vVal2 + "_" + Convert.ToString( iUnit) + "/" ;

            return sMsg;
        }

        public static string ComposeMsg( ref string sMSG, int iUNIT, string[] sStr,string sDecSep, string sDecSepForbid)
        {
            string sFormat = "";
            int iInd = 0;
            string sInp = "%V";

            // Indices 1 and 2 replace the first two %V markers with sStr[1], then sStr[2]; sStr
            // needs four entries, and sStr[3] must parse as an integer, or the call throws.
            for ( iInd=1; iInd < 3; iInd++)
            {
                int i = Convert.ToInt32(sStr[3]);
                sFormat = sStr[iInd];
                sMSG = Utilities.ReplaceFirst(sMSG, sInp, sFormat);
            }
            sMSG = sMSG.Replace("  ", " ");
            return sMSG;
        }
    }
}
