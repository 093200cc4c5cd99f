/*
 * Exercises the big-integer worksheet functions, which take and return decimal text, on values
 * well beyond the range of long. It also calls the BigInteger library class directly for the prime
 * table, the prime-index round trip and primality. Results are compared as exact strings, so
 * formatting, sign handling and rounding are all part of what is checked. Bad input has to raise a
 * specific exception type rather than return an error value.
 */
using System;
using BigIntegerLibrary;
using BigIntExcel;
using Xunit;

public class BigIntegerTests
{
    [Fact]
    public void ArithmeticOnNumbersPastTwentyDigits()
    {
        Assert.Equal("1111111110111111111011111111100", XlFunctions.addBig("123456789012345678901234567890", "987654321098765432109876543210"));
        Assert.Equal("-99999999999999999999999", XlFunctions.subBig("1", "100000000000000000000000"));
        Assert.Equal("12193263113702179522473403443222511812210", XlFunctions.mulBig("123456789012345678901", "98765432109876543210"));
        // Division truncates: 10^23 = 7 * 14285714285714285714285 + 5, and the remainder is what
        // modBig returns on the next line.
        Assert.Equal("14285714285714285714285", XlFunctions.divBig("100000000000000000000000", "7"));
        Assert.Equal("5", XlFunctions.modBig("100000000000000000000000", "7"));
        Assert.Equal("717897987691852588770249", XlFunctions.powerBig("3", 50));
        // 4^13 = 67108864, which leaves 445 when divided by 497.
        Assert.Equal("445", XlFunctions.modExpBig("4", "13", "497"));
        // 3 * 4 = 12, which is 1 mod 11, so 4 is the inverse.
        Assert.Equal("4", XlFunctions.modInvBig("3", "11"));
        Assert.Equal("36", XlFunctions.lcmBig("12", "18"));
        // One argument is negative, yet the gcd comes back positive.
        Assert.Equal("110680464442257309696", XlFunctions.gcdBig("123962120175328186859520", "-3652455326594491219968"));
        Assert.Equal("123456789012345678901234", XlFunctions.absBig("-123456789012345678901234"));
    }

    [Fact]
    public void IntegerSqrtIsExactAtASquareAndJustBelowIt()
    {
        // The root is the floor: 10^38 gives 10^19, 10^38 - 1 gives 10^19 - 1, and 3 gives 1.
        Assert.Equal("10000000000000000000", XlFunctions.intSqRtBig("100000000000000000000000000000000000000"));
        Assert.Equal("9999999999999999999", XlFunctions.intSqRtBig("99999999999999999999999999999999999999"));
        Assert.Equal("1", XlFunctions.intSqRtBig("3"));
    }

    [Fact]
    public void ComparisonsOnNumbersPastTwentyDigits()
    {
        Assert.True(XlFunctions.equalBig("12345678901234567890123", "12345678901234567890123"));
        Assert.True(XlFunctions.notEqualBig("12345678901234567890123", "12345678901234567890124"));
        Assert.True(XlFunctions.greaterBig("100000000000000000000001", "100000000000000000000000"));
        Assert.True(XlFunctions.greaterEqualBig("5", "5"));
        Assert.True(XlFunctions.lessBig("-100000000000000000000000", "1"));
        Assert.False(XlFunctions.lessEqualBig("7", "6"));
    }

    [Fact]
    public void BitsAreSetClearedAndListedHighestFirst()
    {
        // unsetbitBig(3) returns a mask that clears bit 3 when ANDed: 15 (1111) becomes 7 (0111).
        Assert.Equal("7", XlFunctions.bitANDBig("15", (string)XlFunctions.unsetbitBig(3)));
        // setbitBig(70) is 2^70 = 1180591620717411303424, and ORing in 15 adds 15 to it.
        Assert.Equal("1180591620717411303439", XlFunctions.bitORBig("15", (string)XlFunctions.setbitBig(70)));
        Assert.Equal("6", XlFunctions.bitXORBig("12", "10"));
        Assert.Equal("1267650600228229401496703205376", XlFunctions.shiftLeftBig("1", 100));
        // 2^100 shifted right by 98 leaves 2^2 = 4.
        Assert.Equal("4", XlFunctions.shiftRightBig("1267650600228229401496703205376", 98));
        // The most significant bit is counted from zero, so 2^70 reports 70.
        Assert.Equal(70, XlFunctions.msbBig("1180591620717411303424"));
        Assert.True(XlFunctions.isBitSetBig("5", 2));
        Assert.False(XlFunctions.isBitSetBig("5", 1));
        Assert.Equal(new object[] { 5L, 2L, 0L }, XlFunctions.bitsSetBig("37"));
    }

    [Fact]
    public void PrimesByIndexAndIndexOfPrimes()
    {
        // Prime indices start at 1: index 1 is 2 and index 6 is 13.
        Assert.Equal("2", XlFunctions.primeBig(1));
        Assert.Equal("13", XlFunctions.primeBig(6));
        Assert.Equal(6, XlFunctions.primeIndexBig("13"));
        // For a composite, the result is the negated count of primes below it; 14 has six primes
        // below it (2 through 13), giving -6. Values of 1 or less give 0.
        Assert.Equal(-6, XlFunctions.primeIndexBig("14"));
        Assert.Equal(0, XlFunctions.primeIndexBig("1"));
        Assert.Equal(0, XlFunctions.primeIndexBig("-5"));
        Assert.True(XlFunctions.isPrimeBig("2305843009213693951"));
    }

    [Fact]
    public void PrimeAndPrimeIndexRoundTripAsTheSieveGrows()
    {
        // 168 is the size of the small-prime table checked below, so 169 and the larger indices
        // fall past it.
        foreach (int index in new[] { 168, 169, 9001, 20000 })
            Assert.Equal(index, BigInteger.PrimeIndex(BigInteger.Prime(index)));
        // One more than a prime above 2 is even and therefore composite, so its index comes back
        // negated.
        Assert.Equal(-9001, BigInteger.PrimeIndex(BigInteger.Prime(9001) + 1));
    }

    [Fact]
    public void IsPrimeSeparatesLargePrimesFromLargeComposites()
    {
        Assert.False(BigInteger.IsPrime("18446744073709551617"));   // 2^64+1 = 274177 * 67280421310721
        Assert.False(BigInteger.IsPrime("3825123056546413051"));    // strong pseudoprime to bases 2..23
        Assert.True(BigInteger.IsPrime("170141183460469231731687303715884105727"));   // 2^127-1
        Assert.True(BigInteger.IsPrime(997));
        Assert.False(BigInteger.IsPrime(1));
        Assert.Equal(168, BigInteger.SmallPrimes().Count);
    }

    [Fact]
    public void RegisterSizeIsSetAboveOneAndReadOtherwise()
    {
        // A value above 1 sets the register size and returns it; passing 1 then reads the size
        // back, so the second line depends on the first having run.
        Assert.Equal(64, XlFunctions.regSizeBig(64));
        Assert.Equal(64, XlFunctions.regSizeBig(1));
    }

    [Fact]
    public void BadInputThrows()
    {
        // 6 and 9 share the factor 3, so 6 has no inverse mod 9.
        Assert.Throws<ArithmeticException>(() => XlFunctions.modInvBig("6", "9"));
        Assert.Throws<DivideByZeroException>(() => XlFunctions.divBig("5", "0"));
        Assert.Throws<DivideByZeroException>(() => XlFunctions.modBig("5", "0"));
        Assert.Throws<FormatException>(() => XlFunctions.addBig("12x", "1"));
        Assert.Throws<ArithmeticException>(() => XlFunctions.intSqRtBig("-4"));
    }
}
