/*
 * Checks the number-theory worksheet functions: factoring, multiplicative order, Fermat, Mersenne
 * and Germain values, the base and modulus sequences, the timing wrappers, and conversion between
 * arrays and brace text. Array results are compared cell by cell with object equality, so a boxed
 * int 1 and a long 1 are treated as different. The expected arrays therefore record the element
 * types each function produces as well as the values. Results from the timing functions start with
 * a varying millisecond count, so only their trailing fields are compared.
 */
using System;
using System.Linq;
using System.Reflection;
using BigIntExcel;
using ExcelDna.Integration;
using Number_Theory;
using Xunit;

public class NumberTheoryTests
{
    [Fact]
    public void FactoringAndOrder()
    {
        // 1022117 = 1009 * 1013. An exponent of 1 is boxed as int, while the larger exponents for
        // 72 = 2^3 * 3^2 come back as long.
        Assert.Equal(new object[,] { { "1009", 1 }, { "1013", 1 } }, XlFunctions.Factor("1022117"));
        Assert.Equal(new object[,] { { "2", 3L }, { "3", 2L } }, XlFunctions.Factor("72"));
        Assert.Equal(2, XlFunctions.FactorBases("1022117"));
        Assert.Equal("3", XlFunctions.orderBig("7", 2));
        // A second argument of 0 gives the same order as 2 here: 2^3 = 8, which is 1 mod 7.
        Assert.Equal("3", XlFunctions.orderBig("7", 0));
        // 2047 = 23 * 89, and the call returns the factor 23.
        Assert.Equal("23", XlFunctions.EulerFactorBig("2047", "11"));
        Assert.EndsWith(" 7", (string)XlFunctions.EulerTime(new object[,] { { 3.0, 1.0 } }));
    }

    [Fact]
    public void FactorReturnsPrimesAndValuesBelowTwoUnchanged()
    {
        // A prime comes back as itself with exponent 1, and 1 comes back unchanged.
        Assert.Equal(new object[,] { { "1013", 1 } }, XlFunctions.Factor("1013"));
        Assert.Equal(new object[,] { { "1", 1 } }, XlFunctions.Factor("1"));
    }

    [Fact]
    public void FactorFindsFactorsPastTheSmallPrimeTable()
    {
        // 2044234 = 2 * 1022117, and 2035153 = 1009 * 2017.
        Assert.Equal(new object[,] { { "2", 1 }, { "1009", 1 }, { "1013", 1 } }, XlFunctions.Factor("2044234"));
        Assert.Equal(new object[,] { { "1009", 1 }, { "2017", 1 } }, XlFunctions.Factor("2035153"));
        // 276131137 = 5581 * 49477: the order steps miss 5581 and meet the root 16617 exactly.
        Assert.Equal(new object[,] { { "17", 1 }, { "5581", 1 }, { "49477", 1 } }, XlFunctions.Factor("4694229329"));
    }

    [Fact]
    public void SpecialNumbers()
    {
        // Traced from the expected values: 2^(2^3) + 1 = 257, 2^3 + 1 = 9, and 2^5 - 1 = 31.
        Assert.Equal("257", XlFunctions.Fermat(3));
        Assert.Equal("9", XlFunctions.FermatLucas(3));
        Assert.Equal("31", XlFunctions.Mersenne(5));
        Assert.True(XlFunctions.isFermat("257"));
        Assert.False(XlFunctions.isFermat("9"));
        Assert.True(XlFunctions.isFermatLucas("9"));
        Assert.True(XlFunctions.isMersenne("31"));
        Assert.False(XlFunctions.isMersenne("30"));
        Assert.True(XlFunctions.isPowerOf2("1024"));
        Assert.False(XlFunctions.isPowerOf2("1025"));
    }

    [Fact]
    public void BaseSequencesWithBlankOptions()
    {
        Assert.Equal(new object[] { "151" }, XlFunctions.baseA("3", "5", "", false, false, false));
        Assert.Equal(new object[] { "{7,4,1,2,0}" }, XlFunctions.baseA("3", "5", "", true, false, false));
        Assert.Equal("5", XlFunctions.bitsOn("3", "5"));
        // The timings vary from run to run, so only the shape of the text is checked.
        Assert.Matches("^(TRUE|FALSE) [0-9]+ [0-9]+$", (string)XlFunctions.compareBaseA2Time(3, 5));
    }

    [Fact]
    public void TimeTextIsElapsedMillisecondsThenTheResult()
    {
        // The method is wrapped in a Time.Func delegate; the text is split on spaces, with the
        // elapsed time first and the result values after it.
        string[] fields = new Time().TimeMethodBig(new Time.Func<long, object>(NumberTheory.Germain), 11).Split(' ');
        Assert.True(long.Parse(fields[0]) >= 0);
        Assert.Equal(new[] { "23", "89" }, fields.Skip(1));
        // The second field is the result, 151, the same value baseA returns for these arguments.
        Assert.Equal("151", new NumberTheory().baseSequenceTime("3", "5", false).ToString().Split(' ')[1]);
    }

    [Fact]
    public void ModuliAndBasesFromAStartIndex()
    {
        Assert.Equal(new object[] { "7", "17", "37", "47" }, XlFunctions.pMod_Bases("1", "5", 4, ""));
        // With a start of "4", the sequence skips 7 and begins at 17, the second entry of the
        // unrestricted list above.
        Assert.Equal(new object[] { "17", "37" }, XlFunctions.pMod_Bases("1", "5", 2, "4"));
        Assert.Equal(new object[,] { { "7", "13" }, { "17", "33" } }, XlFunctions.pModLen_Bases("1", "5", 2, ""));
        Assert.Equal("7", XlFunctions.pBase2("1", "5", ""));
        Assert.Equal("1", XlFunctions.pMod("5", "7"));
        Assert.Equal("H", XlFunctions.HL("12", "5", "7"));
        Assert.False(XlFunctions.TF("10", "3", "4"));
        // The result is a 2-D array; cell [1,1] holds the long 11.
        Assert.Equal(11L, XlFunctions.pModiMod(4)[1, 1]);
        Assert.Equal(new object[] { 2, 2 }, XlFunctions.nModSequence("3", "13", "17"));
        Assert.Equal("2", XlFunctions.seqBase("2", "3", "5"));
    }

    [Fact]
    public void GermainAndEulerTables()
    {
        // For 36, every divisor above 1 is listed in descending order, each paired with a boxed
        // int 1.
        Assert.Equal(new object[,] { { 36L, 1 }, { 18L, 1 }, { 12L, 1 }, { 9L, 1 }, { 6L, 1 }, { 4L, 1 }, { 3L, 1 }, { 2L, 1 } },
            XlFunctions.CombFactor(36));
        // The last row's count of 2 is a long, while the 1s are ints.
        Assert.Equal(new object[,] { { 12L, 1 }, { 6L, 1 }, { 4L, 1 }, { 3L, 1 }, { 2L, 2L } }, XlFunctions.Mersenne2Euler(12));
        Assert.Equal(new object[,] { { 12L, 1 }, { 4L, 1 } }, XlFunctions.FermatLucas2Euler(6));
        Assert.Equal(new object[] { "23", "89" }, XlFunctions.Germain(11));
        // 253 = 11 * 23, and the single row pairs 23 with 11.
        Assert.Equal(new object[,] { { "23", 1, 11L } }, XlFunctions.GermainFactor(253, true));
        Assert.EndsWith(" 23 89", (string)XlFunctions.GermainTime(11));
        Assert.EndsWith(" 23 89 2", (string)XlFunctions.GermainTime_i(11, "2047", "0", 1000));
    }

    [Fact]
    public void CombFactorOfThreePrimesListsEachDivisorOnceInDescendingOrder()
    {
        // Cast flattens the 2-D array row by row, so the even positions are the first column;
        // Convert.ToInt64 makes the comparison independent of the element type.
        Assert.Equal(new long[] { 30, 15, 10, 6, 5, 3, 2 }, XlFunctions.CombFactor(30).Cast<object>().Where((_, i) => i % 2 == 0).Select(Convert.ToInt64));
    }

    [Fact]
    public void ArrAddsARowToItsOwnOutputAndToSheetNumbers()
    {
        NumberTheory nt = new NumberTheory();
        Assert.Equal(new object[,] { { 1, 1 }, { 2L, null } }, nt.Arr(nt.Arr(nt.InitArr())));
        // Values read from a sheet arrive as doubles and the first row keeps them, but the
        // computed rows come back as longs with a trailing null.
        Assert.Equal(new object[,] { { 3.0, 1.0 }, { 5L, 3L }, { 4L, null } }, nt.Arr(new object[,] { { 3.0, 1.0 }, { 2.0, 2.0 } }));
    }

    [Fact]
    public void ArraysToTextAndBack()
    {
        // Whole doubles print without a decimal part; a comma separates columns and a semicolon
        // separates rows.
        Assert.Equal("{1,2;3,4}", XlFunctions.Array2String(new object[,] { { 1.0, 2.0 }, { 3.0, 4.0 } }));
        Assert.Equal("{1,2,3}", XlFunctions.Array2String(new object[] { 1, 2, 3 }));
        Assert.Equal(new object[,] { { 1L, 2L }, { 3L, 4L } }, XlFunctions.String2Array("{1,2;3,4}"));
        // A single row parses to a 1-D array unless the second argument asks for 2-D.
        Assert.Equal(new object[] { 5L, 6L }, XlFunctions.String2Array("{5,6}"));
        Assert.Equal(new object[,] { { 5L, 6L } }, XlFunctions.String2Array("{5,6}", true));
        Assert.Equal(new object[,] { { 1L, 2L, 3L }, { 4L, 5L, 6L } }, XlFunctions.String2Array("{1,2,3;4,5,6}"));
        // Only one String2Array overload is left to automatic registration, so Excel sees a single
        // function under that name.
        Assert.Single(typeof(XlFunctions).GetMethods(), m => m.Name == "String2Array" && m.GetCustomAttribute<ExcelFunctionAttribute>() is { ExplicitRegistration: false });
        Assert.Throws<FormatException>(() => XlFunctions.String2Array(""));
    }
}
