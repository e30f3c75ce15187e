/*
 * Static helpers for array setup, text and number formatting, string-to-number parsing,
 * interpolation and DataTable filtering and sorting. The class holds no state; callers pass arrays
 * and tables in and get them back changed in place, through ref parameters or as return values.
 * Error reporting follows a pair of ref values, a text and a numeric code: InitRoutine clears the
 * pair and CheckDataTable fills it. DM calls FindZeros to choose a format for small values, and
 * SplitString builds on PassStringToFloat.
 */
using System;
using System.Linq;
using System.Text;
using System.Data;
using System.Data.Sql;
using System.Data.SqlClient;

namespace clUtilities
{
    public class Utilities
    {

        public static void InitArrayFl(float[] flArray)
        {
            // Walks to GetUpperBound(0), so every element of the one-dimensional array gets the
            // DeclConst.flUNDEF marker.
            for (var iLoop = 0; iLoop <= flArray.GetUpperBound(0); iLoop++)
            {
                flArray[iLoop] = DeclConst.flUNDEF;
            }
        }

        public static void InitArrayD(double[] dblArray)
        {
            for (var iLoop = 0; iLoop <= dblArray.GetUpperBound(0); iLoop++)
            {
                dblArray[iLoop] = DeclConst.flUNDEF;
            }
        }
        
        public static Int16 Asc(string String)
        {
            // Latin1 maps each character to one byte, so the first byte is the code of the first
            // character.
            var chars = System.Text.Encoding.Latin1.GetBytes(String);
            return chars[0];
        }
        
        public static string Chr(int CharCode)
        {
            if ((CharCode > 255))
            {
                throw new System.ArgumentOutOfRangeException("CharCode", CharCode, "CharCode must be between 0 and 255.");
            }
            var chars = new byte[] { (System.Byte)CharCode };
            return System.Text.Encoding.Latin1.GetString(chars);
        }
        
        public static void FilterTable(ref DataTable myDTab, string strTarget, string strHeader, int iMaxFlag =0)
        {
            string strFilter = "";
            // Doubling single quotes keeps the target inside the quoted literal of the DataTable
            // filter expression.
            strTarget = strTarget.Replace("'", "''");

            // The rows that match are deleted, so a positive flag keeps rows at or below the
            // target, a negative flag keeps rows at or above it, and zero keeps only rows equal to
            // it. For example, with flag 1 and target 10, rows where the column is above 10 go.
            if (iMaxFlag > 0)
            {
                strFilter = strHeader + " > " + "'" + strTarget + "'";
            }
            else if (iMaxFlag < 0)
            {
                strFilter = strHeader + " < " + "'" + strTarget + "'";
            }
            else
            {
                strFilter = strHeader + " <> " + "'" + strTarget + "'";
            }

            var arr_DR = myDTab.Select(strFilter);

            foreach (DataRow DR in arr_DR) DR.Delete();
            // AcceptChanges removes the rows marked Deleted from the table for good.
            myDTab.AcceptChanges();
        }
        
        public static void InitRoutine(ref string sError, ref long lngError)
        {
            sError = "";
            lngError = 0;
        }

        public static void FindComponent(double ReferenceValue, double[] aVal, ref int J, ref int Jd, ref int Ju)
        {
            // Both brackets start at the lower bound, so a reference below every value leaves them
            // there.
            Jd = Ju = aVal.GetLowerBound(0);

            // Assumes aVal is in ascending order. An exact match, to four decimals, sets both
            // brackets to that index; otherwise the first i with aVal[i] below the reference and
            // the next value above it brackets the reference.
            for (var i = aVal.GetLowerBound(0); i <= aVal.GetUpperBound(0); i++)
            {
                if (Math.Round(aVal[i] - ReferenceValue,4) == 0)
                {
                    Jd = i;
                    Ju = i;
                    break;
                }
                else
                {
                    if (aVal[i] < ReferenceValue && (i == aVal.GetUpperBound(0) || aVal[i + 1] > ReferenceValue))
                    {
                        Jd = i;
                        Ju = Math.Min(i + 1, aVal.GetUpperBound(0));
                        break;
                    }
                }
            }

            // Picks the nearer bracket, and Ju on a tie. For aVal {1,2,3} and reference 2.4, Jd=1
            // and Ju=2; the distances are 0.4 and 0.6, so J=1.
            J = Math.Abs(aVal[Jd] - ReferenceValue) < Math.Abs(aVal[Ju] - ReferenceValue) ? Jd : Ju;
        }
        
        public static double Get_YLinear(double X, double X1, double y1, double X2, double y2)
        {
            double dblSlope = DeclConst.flUNDEF;
            double dblIntercept = DeclConst.flUNDEF;
            double result = DeclConst.flUNDEF;

            try
            {
                // Points that are equal to three decimals would give a near-zero divisor, so y1 is
                // returned instead.
                if (Math.Round(X1 - X2, 3) == 0)
                {
                    result = y1;
                }
                else
                {
                    dblSlope = (y1 - y2) / (X1 - X2);
                    dblIntercept = y1 - dblSlope * X1;
                    // For X=1.5 through (1,2) and (2,4): the slope is 2, the intercept 0, and the
                    // result is 3.
                    result = dblSlope * X + dblIntercept;
                }

                return result;
            }
            catch
            {
                return result;
            }
        }
        
        /// <summary>
        /// Picks the number of decimals from how many digits the integer part has: 123.456 gives
        /// "123.5", 0.5 gives "0.500", and 0.05 gives "5.00E-02".
        /// </summary>
        public static string DM(dynamic vIn, string sFormat = "", string sDS = "")
        {
            string sIn = Convert.ToString(vIn);
            string sOut = "";
            string sPost = "";
            string sPre = "";
            var iLong = 0;

            if (string.IsNullOrEmpty(sDS))
            {
                // The default separator matches the current culture that Convert.ToString used, so
                // the split below finds the fractional part.
                sDS = System.Threading.Thread.CurrentThread.CurrentCulture.NumberFormat.NumberDecimalSeparator;
            }

            if (sFormat.Length > 0)
            {
                sOut = vIn.ToString(sFormat);
                return sOut;
            }

            if (sIn.Contains("E"))
            {
                sOut = vIn.ToString("0.00E+00");
                return sOut;
            }

            var A = sIn.Split(new string[] { sDS }, StringSplitOptions.None);

            if(string.IsNullOrEmpty(A[0]))
            {
                A[0] = "0";
            }
            // Math.Abs drops the minus sign, so -12.3 counts as two digits.
            sPre = Convert.ToString(Math.Abs(Convert.ToDouble(A[0])));
            iLong = sPre.Length;

            if (A.GetUpperBound(0) == 1) { sPost = A[1]; }

            switch (iLong)
            {
                case >= 4:

                    sOut = vIn.ToString("0");
                    break;
                case 3:
                    sOut = vIn.ToString("0.0");
                    break;
                case 2:
                    sOut = vIn.ToString("0.00");
                    break;
                case 1:
                    {
                        if (sPre != "0")
                        {
                            sOut = vIn.ToString("0.00");
                        }
                        else
                        {
                            // A value like 0.05 has a leading zero after the separator, so it goes
                            // to scientific notation. Zero has no fractional part, FindZeros
                            // returns 0, and the result is "0.000".
                            var vFindZeros = FindZeros(sPost);

                            if (vFindZeros == 0)
                            {
                                sOut = vIn.ToString("0.000");
                            }
                            else if (vFindZeros >= 1)
                            {
                                sOut = vIn.ToString("0.00E+00");
                            }
                        }

                        break;
                    }
            }

            return sOut;
        }

        /// <summary>
        /// Counts the zeros before the first nonzero digit: "0045" gives 2. A string of only zeros,
        /// or an empty one, gives 0 because the loop never breaks.
        /// </summary>
        private static int FindZeros(string sPart)
        {
            int iAux = 1;
            int iZeros = 0;

            while (iAux <= sPart.Length)
            {
                if (sPart.Substring(iAux - 1, 1) != "0")
                {
                    iZeros = iAux - 1;
                    break;
                }
                iAux = iAux + 1;
            }

            return iZeros;
        }
        
        public static string ReplaceFirst(string text, string search, string replace)
        {
            int pos = text.IndexOf(search);

            if (pos < 0)
            {
                return text;
            }

            return text.Substring(0, pos) + replace + text.Substring(pos + search.Length);
        }
        
        /// <summary>
        /// Both arguments are evaluated before the call, unlike the ?: operator.
        /// </summary>
        public static T Iif<T>(bool cond, T left, T right)
        {
            return cond ? left : right;
        }
        
        /// <summary>
        /// flTarget must be at least as long as flInput.
        /// </summary>
        public static void CopyData(float[] flInput, ref float[] flTarget)
        {
            for (int i = 0; i < flInput.Length; i++)
                flTarget[i] = flInput[i];
        }

        /// <summary>
        /// For "1/2/3": the first and last parts parse to 1 and 3, and flNum is resized to 3. The
        /// loop then parses the parts in order and stops once a value reaches the last one, here
        /// after the third.
        /// </summary>
        public static void SplitString(ref float[] flNum, string strNum, string sDecSep, string sDecSepForbid)
        {
            float flAux1 = DeclConst.flUNDEF;
            float flAux2 = DeclConst.flUNDEF;
            int i = 0;

            string[] numbers = strNum.Split('/');

            PassStringToFloat(numbers.First(), sDecSep, sDecSepForbid, out flAux1);

            PassStringToFloat(numbers.Last(), sDecSep, sDecSepForbid, out flAux2);

            Array.Resize(ref flNum, numbers.Length);

            flNum[0] = flAux1;

            do
                PassStringToFloat(numbers[i], sDecSep, sDecSepForbid, out flNum[i++]);
            while (flNum[i - 1] < flAux2);
        }

        public static void PassStringToDouble(string strIn, string sDecSep, string sDecSepForbid, out double dblOut)
        {
            dblOut = DeclConst.flUNDEF;

            // InvariantCulture reads '.' as the decimal point, so the separator the caller forbids
            // is turned into the accepted one first. NumberStyles.Any also accepts signs,
            // thousands separators and exponents.
            strIn = strIn.Replace(sDecSepForbid, sDecSep);
            // When parsing fails, TryParse writes 0 to the output.
            double.TryParse(strIn, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out dblOut);
        }

        public static void PassStringToFloat(string strIn, string sDecSep, string sDecSepForbid, out float flOut)
        {
            flOut = DeclConst.flUNDEF;

            strIn = strIn.Replace(sDecSepForbid, sDecSep);
            float.TryParse(strIn, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out flOut);
        }
        public static void PassStringToShort(string strIn, string sDecSep, string sDecSepForbid, out short shOut)
        {
            shOut = 0;

            strIn = strIn.Replace(sDecSepForbid, sDecSep);
            short.TryParse(strIn, System.Globalization.NumberStyles.Any, System.Globalization.CultureInfo.InvariantCulture, out shOut);
        }

        public static DataTable SortedDataTable(DataTable DT, string strColHed, string strDirection)
        {
            // Sets the sort on the input table's default view; ToTable then returns a new table in
            // that order.
            DT.DefaultView.Sort = strColHed + " " + strDirection;
            DT = DT.DefaultView.ToTable();
            return DT;
        }

        public static void SortArray(float[] flArray, string strDirection)
        {
            if (flArray.Length > 1)
            {
                System.Array.Sort(flArray);

                // Any direction other than DESC, in any letter case, leaves the array ascending.
                if (strDirection.Equals("DESC", StringComparison.OrdinalIgnoreCase))
                    System.Array.Reverse(flArray);
            }
        }
        
        public static void CheckDataTable(DataTable InDT, string sECode, ref long lngError, ref string sError)
        {
            // A table with rows leaves the error pair as it was.
            if ((InDT == null || InDT.Rows.Count == 0))
            {
                lngError = 500000;
                sError = cExceptions.FormatMessage("", sECode, null, null, -999);
            }
        }
        
    }
}
