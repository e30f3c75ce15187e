/*
 * Checks the Utilities helpers on small in-memory data: array initialisers, character codes,
 * DataTable filtering, sorting and emptiness checks, grid lookup, interpolation, number
 * formatting, string parsing and small string and array utilities; two private helpers build and
 * read a one-column integer table.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;

namespace clUtilities.Tests
{
    public class UtilitiesTests
    {
        /// <summary>
        /// Builds a table with one int column N holding the given values in the given order.
        /// </summary>
        private static DataTable Table(params int[] values)
        {
            var dt = new DataTable();
            dt.Columns.Add("N", typeof(int));
            foreach (var v in values) dt.Rows.Add(v);
            return dt;
        }

        private static int[] Column(DataTable dt) => dt.Rows.Cast<DataRow>().Select(r => (int)r["N"]).ToArray();

        [Fact]
        public void InitArraysFillWithUndefined()
        {
            var fl = new float[3];
            var d = new double[2];
            Utilities.InitArrayFl(fl);
            Utilities.InitArrayD(d);
            Assert.All(fl, v => Assert.Equal(DeclConst.flUNDEF, v));
            Assert.All(d, v => Assert.Equal((double)DeclConst.flUNDEF, v));
        }

        [Fact]
        public void AscAndChrConvertBetweenCharacterAndCode()
        {
            Assert.Equal(65, Utilities.Asc("A"));
            Assert.Equal("A", Utilities.Chr(65));
            Assert.Equal(233, Utilities.Asc("\u00e9"));
            Assert.Equal("\u00e9", Utilities.Chr(233));
            // Code 233 round-trips in both directions, while 256 throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => Utilities.Chr(256));
        }

        /// <summary>
        /// With rows 3, 1, 2 and target 2, flag 1 drops values above 2, flag -1 drops values below
        /// it, and flag 0 keeps only the equal row.
        /// </summary>
        [Theory]
        [InlineData(1, new[] { 1, 2 })]
        [InlineData(-1, new[] { 2, 3 })]
        [InlineData(0, new[] { 2 })]
        public void FilterTableRemovesRowsOnTheFlaggedSide(int iMaxFlag, int[] kept)
        {
            var dt = Table(3, 1, 2);
            Utilities.FilterTable(ref dt, "2", "N", iMaxFlag);
            // Sorted before comparing, since only which rows survive is checked, not their order.
            Assert.Equal(kept, Column(dt).OrderBy(n => n));
        }

        [Fact]
        public void FilterTableTakesATargetWithAQuote()
        {
            var dt = new DataTable();
            dt.Columns.Add("S");
            dt.Rows.Add("O'Brien");
            dt.Rows.Add("Smith");
            // With the flag omitted only the equal row stays, and the apostrophe in the target
            // does not stop the match.
            Utilities.FilterTable(ref dt, "O'Brien", "S");
            Assert.Equal("O'Brien", Assert.Single(dt.Rows.Cast<DataRow>())["S"]);
        }

        [Fact]
        public void SortedDataTableAndSortArrayFollowTheDirection()
        {
            var dt = Table(2, 3, 1);
            Assert.Equal(new[] { 3, 2, 1 }, Column(Utilities.SortedDataTable(dt, "N", "DESC")));
            var fl = new float[] { 2, 3, 1 };
            Utilities.SortArray(fl, "desc");
            Assert.Equal(new float[] { 3, 2, 1 }, fl);
            Utilities.SortArray(fl, "ASC");
            Assert.Equal(new float[] { 1, 2, 3 }, fl);
        }

        [Fact]
        public void CheckDataTableSetsCodedErrorOnlyForEmptyOrNullTable()
        {
            string sError = "old";
            long lngError = 7;
            Utilities.InitRoutine(ref sError, ref lngError);
            Utilities.CheckDataTable(Table(1), "CODE", ref lngError, ref sError);
            // Starting from "old" and 7, InitRoutine plus a check of a one-row table leave an
            // empty message and a zero code.
            Assert.Equal(("", 0L), (sError, lngError));
            foreach (var dt in new[] { new DataTable(), null })
            {
                Utilities.InitRoutine(ref sError, ref lngError);
                Utilities.CheckDataTable(dt, "CODE", ref lngError, ref sError);
                // An empty table and null give the same code and the same entry built from the
                // given code.
                Assert.Equal((500000L, "CODE_-1E+35_-1E+35_-999/"), (lngError, sError));
            }
        }

        /// <summary>
        /// Against the grid 10, 20, 30, 22 lies between indexes 1 and 2 with J on the nearer lower
        /// point, 28 moves J to 2, and values outside the grid put all three indexes on the end
        /// they pass.
        /// </summary>
        [Theory]
        [InlineData(20.0, 1, 1, 1)]
        [InlineData(22.0, 1, 2, 1)]
        [InlineData(28.0, 1, 2, 2)]
        [InlineData(35.0, 2, 2, 2)]
        [InlineData(5.0, 0, 0, 0)]
        public void FindComponentLocatesTheValue(double value, int jd, int ju, int j)
        {
            int J = -1, Jd = -1, Ju = -1;
            Utilities.FindComponent(value, new[] { 10.0, 20.0, 30.0 }, ref J, ref Jd, ref Ju);
            Assert.Equal((j, jd, ju), (J, Jd, Ju));
        }

        [Fact]
        public void GetYLinearFollowsTheLineThroughTwoPoints()
        {
            Assert.Equal(5.0, Utilities.Get_YLinear(2, 0, 1, 4, 9), 10);
            // When both points share X = 3, the first Y, 7, is returned.
            Assert.Equal(7.0, Utilities.Get_YLinear(2, 3, 7, 3, 9));
        }

        /// <summary>
        /// Fewer decimals as magnitude grows: 1234.56 keeps none, 123.456 one, 12.3456 and 1.23456
        /// two, 0.123456 three; below 0.1 scientific notation with two decimals is used, 3E+9 stays
        /// plain, and a given format wins.
        /// </summary>
        [Theory]
        [InlineData(1234.56, "", "1235")]
        [InlineData(123.456, "", "123.5")]
        [InlineData(12.3456, "", "12.35")]
        [InlineData(1.23456, "", "1.23")]
        [InlineData(0.123456, "", "0.123")]
        [InlineData(0.0123, "", "1.23E-02")]
        [InlineData(1.5E-10, "", "1.50E-10")]
        [InlineData(3E+9, "", "3000000000")]
        [InlineData(double.NaN, "", "NaN")]
        [InlineData(1.23456, "0.0000", "1.2346")]
        public void DMFormatsByMagnitude(double value, string sFormat, string expected)
        {
            Assert.Equal(expected, Utilities.DM(value, sFormat));
        }

        [Fact]
        public void PassStringReplacesForbiddenSeparatorAndGivesZeroForNoNumber()
        {
            Utilities.PassStringToDouble("1,25", ".", ",", out double d);
            Utilities.PassStringToFloat("2,5", ".", ",", out float f);
            Utilities.PassStringToShort("42", ".", ",", out short s);
            // With these separator arguments a comma input parses as a decimal point, and text
            // that is not a number gives zero for each type.
            Assert.Equal((1.25, 2.5f, (short)42), (d, f, s));
            Utilities.PassStringToDouble("abc", ".", ",", out d);
            Utilities.PassStringToFloat("abc", ".", ",", out f);
            Utilities.PassStringToShort("abc", ".", ",", out s);
            Assert.Equal((0.0, 0f, (short)0), (d, f, s));
        }

        [Fact]
        public void SplitStringParsesEachPart()
        {
            var fl = new float[0];
            // The empty array comes back with one parsed entry for each slash-separated part.
            Utilities.SplitString(ref fl, "1,5/2/3,5", ".", ",");
            Assert.Equal(new[] { 1.5f, 2f, 3.5f }, fl);
        }

        [Fact]
        public void ReplaceFirstIifAndCopyData()
        {
            // Only the first match is replaced, and no match leaves the text unchanged.
            Assert.Equal("xba", Utilities.ReplaceFirst("aba", "a", "x"));
            Assert.Equal("aba", Utilities.ReplaceFirst("aba", "c", "x"));
            Assert.Equal("L", Utilities.Iif(true, "L", "R"));
            Assert.Equal("R", Utilities.Iif(false, "L", "R"));
            var target = new float[2];
            Utilities.CopyData(new[] { 1f, 2f }, ref target);
            Assert.Equal(new[] { 1f, 2f }, target);
        }
    }
}
