/*
 * Exposes big-integer arithmetic, bit operations, comparisons, number-theory routines and
 * array-to-text conversions to Excel as worksheet functions through Excel-DNA. Each method takes
 * its Excel arguments, mostly as strings so long integers arrive intact, and hands them to
 * BigInteger parsing and operators, to a NumberTheory call or to a Support call. The answer goes
 * back as a string, a bool, a long or an array. The only shared state set from here is
 * BigInteger.RegisterSize, which regSizeBig writes and the library reads on later calls. The Check
 * helper replaces blank optional arguments with defaults before they reach NumberTheory.
 */
namespace BigIntExcel {

    using System;
    using ExcelDna.Integration;
    using BigIntegerLibrary;
    using Number_Theory;
    using Support_Methods;
    using static System.Convert;
    using static System.Math;

    using BigInteger = BigIntegerLibrary.BigInteger;

    using System.Runtime.InteropServices;

    /// <summary>
    /// Excel-DNA finds the worksheet functions by their ExcelFunction attribute, so the class does
    /// not need to be visible to COM.
    /// </summary>
    [ComVisible(false)]
    public class XlFunctions {

        // The user function MUST be public, and the class it is in MUST be public.
        // If the class is not public, you will get a #NAME error in Excel.
        // If the method is not public or if it doesn't have the ExcelFunction attribute
        // then you will get a #VALUE error when you try to use the spreadsheet function

        internal static T Check<T>(object arg, T defaultValue) {

            // && binds tighter than ||, so this is (empty string) or (missing argument). Either
            // case yields defaultValue, and any other value is cast straight to T. For example, ""
            // or an omitted cell gives "1" for the multiplier in baseA, while "7" is returned
            // unchanged.
            if (arg is string && arg.ToString() == "" || arg is ExcelMissing)
                return defaultValue;
            else
                return (T)arg;
        }

        /// <summary>
        /// Returns true when the runtime type of myObject is T or derives from it. A null object
        /// gives false, because an is test never matches null.
        /// </summary>
        internal static bool Is<T>(object myObject) {
            return myObject is T;
        }

        /// <summary>
        /// The negation of Is&lt;T&gt;, so a null object gives true here.
        /// </summary>
        internal static bool IsNot<T>(object myObject) {
            return !(myObject is T);
        }

        /// <summary>
        /// Nothing in this class catches exceptions. A number string that BigInteger cannot parse,
        /// or a failure inside the library, reaches Excel-DNA unhandled and shows as an error value
        /// in the cell.
        /// </summary>
        [ExcelFunction(Description = "Big Integer absolute function",
                           Category = "BigInteger")]
        public static object absBig(
            [ExcelArgument(Name = "Number",
                     Description = "Returns the absolute value")]
            string number) {

            // Every function here takes its numbers as strings and returns the result as a string.
            // This keeps values longer than Excel's 15 significant digits exact.
            var result = BigInteger.Abs(new BigInteger(number));

            // The result leaves as text. Feeding it into ordinary Excel arithmetic turns it back
            // into a double and loses digits, so chain it into another ...Big function instead.
            return result.ToString();
        }

        /// <summary>
        /// Example: "99999999999999999999" plus "1" gives "100000000000000000000", a 21-digit
        /// result that Excel's own addition could not hold exactly.
        /// </summary>
        [ExcelFunction(Description = "Big Integer add function",
                           Category = "BigInteger")]
        public static object addBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            // Both operands are parsed fresh on each call, and no state is kept between worksheet
            // calculations.
            var result = new BigInteger(number1) + new BigInteger(number2);

            return result.ToString();
        }

        [ExcelFunction(Description = "Big Integer bitwise AND function",
                           Category = "BigInteger")]
        public static object bitANDBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            // Example: 12 is binary 1100 and 10 is 1010, and ANDing them gives 1000, so "12" and
            // "10" return "8".
            var result = new BigInteger(number1) & new BigInteger(number2);

            return result.ToString();
        }

        [ExcelFunction(Description = "Big Integer bitwise OR function",
                           Category = "BigInteger")]
        public static object bitORBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            // Example: 1100 | 1010 = 1110, so "12" and "10" return "14".
            var result = new BigInteger(number1) | new BigInteger(number2);

            return result.ToString();
        }

        /// <summary>
        /// The default-constructed BigInteger exists only so that the instance method BitsSet can
        /// be called. Its own value is not used here, and the raw string goes to BitsSet unparsed.
        /// </summary>
        [ExcelFunction(Description = "Creates a series from two prime bases",
                           Category = "BigInteger")]
        public static object[] bitsSetBig(
            [ExcelArgument(Name = "Number",
                     Description = "The BigInteger number")]
            string number) {

            BigInteger bi1 = new BigInteger();

            // The one-dimensional object array is returned as it is. Excel-DNA lays a 1-D array
            // out as a single row, so the formula needs a horizontal range wide enough to show
            // every element.
            return bi1.BitsSet(number);

        }

        [ExcelFunction(Description = "Big Integer bitwise XOR function",
                           Category = "BigInteger")]
        public static object bitXORBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            // Example: 1100 ^ 1010 = 0110, so "12" and "10" return "6".
            var result = new BigInteger(number1) ^ new BigInteger(number2);

            return result.ToString();
        }

        /// <summary>
        /// The quotient comes from BigInteger's / operator. No zero-divisor test is made here, so a
        /// divisor of "0" is left entirely to the library.
        /// </summary>
        [ExcelFunction(Description = "Big Integer divide function",
                           Category = "BigInteger")]
        public static object divBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            var result = new BigInteger(number1) / new BigInteger(number2);

            return result.ToString();
        }

        /// <summary>
        /// Both strings are parsed before the comparison. Equality therefore follows the values the
        /// strings parse to, not their text.
        /// </summary>
        [ExcelFunction(Description = "Big Integer equal function",
                           Category = "BigInteger")]
        public static bool equalBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            // The comparison functions return a real Excel boolean rather than a string, so they
            // can be used directly in IF.
            return new BigInteger(number1) == new BigInteger(number2);
        }

        /// <summary>
        /// Parsing first makes the comparison numeric. "10" against "9" returns TRUE, whereas
        /// comparing the two strings as text would put "10" first and give FALSE.
        /// </summary>
        [ExcelFunction(Description = "Big Integer greater than function",
                           Category = "BigInteger")]
        public static bool greaterBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            // Example: "-1" against "-2" returns TRUE, since -1 is the larger value.
            return new BigInteger(number1) > new BigInteger(number2);
        }

        /// <summary>
        /// Example: "12" and "18" give "6", the largest number dividing both.
        /// </summary>
        [ExcelFunction(Description = "Big Integer greatest common divisor function",
                           Category = "BigInteger")]
        public static object gcdBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            // Gcd takes the two strings directly, with no explicit BigInteger construction here.
            return BigInteger.Gcd(number1, number2).ToString();
        }

        /// <summary>
        /// Example: "4" and "6" give "12", the smallest number both divide into.
        /// </summary>
        [ExcelFunction(Description = "Big Integer least common multiple function",
                           Category = "BigInteger")]
        public static object lcmBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            // Lcm also takes the raw strings.
            return BigInteger.Lcm(number1, number2).ToString();
        }

        [ExcelFunction(Description = "Big Integer greater than or equal function",
                           Category = "BigInteger")]
        public static bool greaterEqualBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            // TRUE when the values are equal or the first is larger. "5" against "5" gives TRUE
            // here but FALSE from greaterBig.
            return new BigInteger(number1) >= new BigInteger(number2);
        }

        /// <summary>
        /// Example: "16" gives "4". Because the root is a BigInteger, it keeps every digit even
        /// when the input has hundreds of digits.
        /// </summary>
        [ExcelFunction(Description = "Big Integer square root function",
                           Category = "BigInteger")]
        public static object intSqRtBig(
            [ExcelArgument(Name = "Number",
                     Description = "The number to find the square root")]
            string number) {

            // The integer square root is returned as a string.
            return BigInteger.IntegerSqrt(new BigInteger(number)).ToString();
        }

        /// <summary>
        /// Excel's numeric argument is converted to a long before IsBitSet sees it. The number
        /// string is parsed the same way as in the other functions.
        /// </summary>
        [ExcelFunction(Description = "Big Integer isBitSet function",
                           Category = "BigInteger")]
        public static bool isBitSetBig(
            [ExcelArgument(Name = "Number",
                     Description = "The number to determine if bit set")]
            string number,
            [ExcelArgument(Name = "Bit",
                     Description = "The bit to be tested")]
            long bit) {

            // Bit numbers are long, so positions past the Int32 range can be addressed.
            return BigInteger.IsBitSet(new BigInteger(number), bit);
        }

        /// <summary>
        /// The test runs on the parsed value on every recalculation of the cell, since nothing is
        /// cached here. The bool result can drive IF or conditional formatting directly.
        /// </summary>
        [ExcelFunction(Description = "Big Integer isPrime function",
                           Category = "BigInteger")]
        public static bool isPrimeBig(
            [ExcelArgument(Name = "Number",
                     Description = "The number to determine if prime")]
            string number) {

            return BigInteger.IsPrime(new BigInteger(number));
        }

        [ExcelFunction(Description = "Big Integer zero base most significant bit function",
                           Category = "BigInteger")]
        public static long msbBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1) {

            // The result is a long bit index, so it fits directly in a cell.
            return BigInteger.Msb(new BigInteger(number1));
        }

        /// <summary>
        /// Pairs with primeBig by argument and return types: here a prime goes in as text and a
        /// long comes out, while primeBig takes an int and returns text.
        /// </summary>
        [ExcelFunction(Description = "Big Integer primeIndex function",
                           Category = "BigInteger")]
        public static long primeIndexBig(
            [ExcelArgument(Name = "Prime",
                     Description = "The n th prime")]
            string prime) {

            // The index comes back as a long rather than a string.
            return BigInteger.PrimeIndex(new BigInteger(prime));
        }

        [ExcelFunction(Description = "Big Integer prime function",
                           Category = "BigInteger")]
        public static object primeBig(
            [ExcelArgument(Name = "Index",
                     Description = "Prime p of index")]
            int index) {

            // The prime index is an Int32 and the prime itself is returned as a string.
            return BigInteger.Prime(index).ToString();
        }

        /// <summary>
        /// Excel orders recalculation by cell dependencies. No other function here takes a
        /// regSizeBig cell as an input, so nothing guarantees that the register size is set before
        /// the cells that rely on it are calculated.
        /// </summary>
        [ExcelFunction(Description = "Big Integer register size function",
                           Category = "BigInteger")]
        public static object regSizeBig(
            [ExcelArgument(Name = "Power of 2 {2, 4, 8, 16, 32, 64}",
                     Description = "Sets and Returns the register size")]
            int PowerOf2) {

            // Only values above 1 change the register size. Passing 0 or 1 just reads back the
            // current size, so =regSizeBig(0) works as a query. The size is static and is shared
            // by every later BigInteger call in the session.
            if (PowerOf2 > 1)
                BigInteger.RegisterSize = PowerOf2;

            // RegisterSize is read after the assignment. The cell therefore shows the property's
            // value as the library keeps it, not simply the argument that was passed.
            return BigInteger.RegisterSize;
        }

        [ExcelFunction(Description = "Big Integer less than function",
                           Category = "BigInteger")]
        public static bool lessBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            // Example: "-5" against "3" returns TRUE.
            return new BigInteger(number1) < new BigInteger(number2);
        }

        [ExcelFunction(Description = "Big Integer less than or equal function",
                           Category = "BigInteger")]
        public static bool lessEqualBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            // Example: "7" against "7" gives TRUE, and "8" against "7" gives FALSE.
            return new BigInteger(number1) <= new BigInteger(number2);
        }

        [ExcelFunction(Description = "Big Integer not equal function",
                           Category = "BigInteger")]
        public static bool notEqualBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            return new BigInteger(number1) != new BigInteger(number2);
        }

        /// <summary>
        /// Example: base "4", exponent "13" and modulus "497" give "445". 4^13 = 67108864, and
        /// 67108864 - 497 * 135027 = 445.
        /// </summary>
        [ExcelFunction(Description = "Big Integer modular exponentiation function",
                           Category = "BigInteger")]
        public static object modExpBig(
            [ExcelArgument(Name = "Base",
                     Description = "The base number")]
            string Base,
            [ExcelArgument(Name = "Exponent",
                     Description = "The exponent number")]
            string Exponent,
            [ExcelArgument(Name = "Modulus",
                     Description = "The modulus number")]
            string Modulus) {

            // All three arguments are passed as strings and the result is converted to a string.
            return BigInteger.ModularExponentiation(
                   Base, Exponent,
                   Modulus).ToString();
        }

        /// <summary>
        /// The two strings go to ModularInverse in the order given, without parsing here. For
        /// example, the inverse of 3 modulo 11 is 4, because 3 * 4 = 12 leaves remainder 1.
        /// </summary>
        [ExcelFunction(Description = "Big Integer modular inverse function",
                           Category = "BigInteger")]
        public static object modInvBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            // The result of the modular inverse is converted to a string.
            return BigInteger.ModularInverse(
                number1, number2).ToString();
        }

        [ExcelFunction(Description = "Big Integer modulo function",
                           Category = "BigInteger")]
        public static object modBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            // The remainder comes from BigInteger's % operator. Its sign for negative operands
            // follows the library, and a divisor of "0" is also left to the library.
            var result = new BigInteger(number1) % new BigInteger(number2);

            return result.ToString();
        }

        [ExcelFunction(Description = "Big Integer multiply function",
                           Category = "BigInteger")]
        public static object mulBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            // Example: "123456789012345678" times "1000" gives "123456789012345678000", which
            // already exceeds Excel's native precision.
            var result = new BigInteger(number1) * new BigInteger(number2);

            return result.ToString();
        }

        /// <summary>
        /// Example: base "2" with exponent 100 gives "1267650600228229401496703205376", a 31-digit
        /// number.
        /// </summary>
        [ExcelFunction(Description = "Big Integer power function",
                           Category = "BigInteger")]
        public static object powerBig(
            [ExcelArgument(Name = "Base",
                     Description = "The base number")]
            string Base,
            [ExcelArgument(Name = "Exponent",
                     Description = "The exponent number")]
            int Exponent) {

            // The exponent is an Int32, while the base can be arbitrarily large.
            return BigInteger.Power(new BigInteger(Base), Exponent).ToString();
        }

        /// <summary>
        /// Unlike shiftLeftBig or bitANDBig, this function takes no number argument. setBit
        /// receives only the bit position, and the BigInteger it returns is formatted as text.
        /// </summary>
        [ExcelFunction(Description = "Big Integer setbit function",
                           Category = "BigInteger")]
        public static object setbitBig(
            [ExcelArgument(Name = "Bitnum",
                     Description = "The bit number to set")]
            long bitnum) {

            // A single bit number is passed in, and the resulting BigInteger is returned as a
            // string.
            return BigInteger.setBit(bitnum).ToString();
        }

        /// <summary>
        /// Example: "3" shifted left by 4 is 3 * 2^4, so the result is "48".
        /// </summary>
        [ExcelFunction(Description = "Big Integer shift left function",
                           Category = "BigInteger")]
        public static object shiftLeftBig(
            [ExcelArgument(Name = "Number",
                     Description = "The number to be shifted")]
            string number,
            [ExcelArgument(Name = "Shift",
                     Description = "The number of bits to shift left")]
            int shift) {

            // The shift count is an Int32.
            var result = new BigInteger(number) << shift;

            return result.ToString();
        }

        /// <summary>
        /// Example: "48" shifted right by 4 gives "3". Bits shifted out on the right are dropped,
        /// so "50" (binary 110010) also gives "3".
        /// </summary>
        [ExcelFunction(Description = "Big Integer shift right function",
                           Category = "BigInteger")]
        public static object shiftRightBig(
            [ExcelArgument(Name = "Number",
                     Description = "The number to be shifted")]
            string number,
            [ExcelArgument(Name = "Shift",
                     Description = "The number of bits to shift right")]
            int shift) {

            var result = new BigInteger(number) >> shift;

            return result.ToString();
        }

        /// <summary>
        /// Example: "1" minus "100000000000000000000" gives "-99999999999999999999", so negative
        /// results come back with a leading minus sign.
        /// </summary>
        [ExcelFunction(Description = "Big Integer subtract function",
                           Category = "BigInteger")]
        public static object subBig(
            [ExcelArgument(Name = "Number 1",
                     Description = "The first number")]
            string number1,
            [ExcelArgument(Name = "Number 2",
                     Description = "The second number")]
            string number2) {

            var result = new BigInteger(number1) - new BigInteger(number2);

            return result.ToString();
        }

        /// <summary>
        /// Mirrors setbitBig: only the bit position goes to unsetBit, and the BigInteger it returns
        /// is formatted as text.
        /// </summary>
        [ExcelFunction(Description = "Big Integer unsetbit function",
                           Category = "BigInteger")]
        public static object unsetbitBig(
                  [ExcelArgument(Name = "Bitnum",
                     Description = "The bit number to unset")]
            long bitnum) {

            // Only the bit number is passed in, and the result is returned as a string.
            return BigInteger.unsetBit(bitnum).ToString();
        }

        /// <summary>
        /// Euler is called statically on NumberTheory, while EulerFactorBig creates an instance
        /// first. Which form a wrapper uses depends on how each NumberTheory member is declared.
        /// </summary>
        [ExcelFunction(Description = "Euler function E(number) = Order number 2",
                           Category = "Number Theory 1")]
        public static object Euler(
            [ExcelArgument(Name = "Euler index",
                     Description = "The index of the number")]
            long number) {

            // The index is a long, and the Euler value is returned as a string.
            return NumberTheory.Euler(number).ToString();
        }

        [ExcelFunction(Description = "Big Integer Euler factoring function",
                           Category = "Number Theory 1")]
        public static object EulerFactorBig(
            [ExcelArgument(Name = "Number",
                     Description = "The Euler number")]
            string number,
            [ExcelArgument(Name = "Order",
                     Description = "The Euler order")]
            string order) {

            // A fresh NumberTheory is created on every call and then dropped. No instance is
            // shared between cells or between recalculations, and the same holds for every wrapper
            // below that creates one.
            var numberTheory = new NumberTheory();

            // Both number and order are passed as strings.
            return numberTheory.EulerFactor(number, order).ToString();
        }

        /// <summary>
        /// The factored range can be any rectangular block of cells. Excel-DNA delivers it as
        /// object[,] with one element per cell, and the returned object becomes the cell value.
        /// </summary>
        [ExcelFunction(Description = "Euler function execution time",
                           Category = "Number Theory 1")]
        public static object EulerTime(
            [ExcelArgument(Name = "Factored Array",
                     Description = "The factors of the number")]
            object[,] number) {

            var numberTheory = new NumberTheory();

            // The 2-D range arrives from Excel as object[,] and is passed on unchanged.
            return numberTheory.EulerTime(number);
        }
        
        /// <summary>
        /// NumberTheory.Factor decides the size of the 2-D result. Cells of the selected output
        /// range beyond that size show #N/A, as Excel does for any array formula larger than its
        /// result.
        /// </summary>
        [ExcelFunction(Description = "Factor function Factor(number)",
                           Category = "Number Theory 1")]
        public static object[,] Factor(
            [ExcelArgument(Name = "Number",
                     Description = "The number to be factored")]
            string number) {

            var numberTheory = new NumberTheory();

            // Returns a 2-D array, so in Excel it is entered as an array formula over a range.
            return numberTheory.Factor(number);
        }

        /// <summary>
        /// Whatever object NumberTheory.FactorBases produces is handed straight to Excel, with no
        /// ToString applied.
        /// </summary>
        [ExcelFunction(Description = "Factor Bases function FactorBases(number) = number of prime bases",
                           Category = "Number Theory 1")]
        public static object FactorBases(
            [ExcelArgument(Name = "Number",
                     Description = "The number to be factored into bases")]
            string number) {

            var numberTheory = new NumberTheory();

            return numberTheory.FactorBases(number);
        }

        /// <summary>
        /// The argument is an Int32, but the bit length of 2^2^n doubles at each step. Even n = 5
        /// gives 4294967297, and larger n quickly produce very long strings.
        /// </summary>
        [ExcelFunction(Description = "Fermat function F(number) = 2 ^ 2 ^ number",
                           Category = "Number Theory 1")]
        public static object Fermat(
            [ExcelArgument(Name = "Number",
                     Description = "The number (n) F(n) = 2^2^n + 1")]
            Int32 number) {

            // The Int32 argument n gives 2^2^n + 1. For example, n = 3 gives 257.
            return NumberTheory.Fermat(number).ToString();
        }

        /// <summary>
        /// Mersenne and FermatLucas differ by 2 for the same n. For example, n = 5 gives 33 here
        /// and 31 from Mersenne.
        /// </summary>
        [ExcelFunction(Description = "Fermat-Lucas function FL(number) = 2 ^ number + 1",
                           Category = "Number Theory 1")]
        public static object FermatLucas(
            [ExcelArgument(Name = "Number",
                     Description = "The number (n) FL(n) = 2^n + 1")]
            Int32 number) {

            // The Int32 argument n gives 2^n + 1. For example, n = 3 gives 9.
            return NumberTheory.FermatLucas(number).ToString();
        }

        /// <summary>
        /// isFermat, isFermatLucas, isMersenne and isPowerOf2 all follow one pattern: parse the
        /// string, call the static NumberTheory test, and return its bool.
        /// </summary>
        [ExcelFunction(Description = "Is Fermat?",
                           Category = "Number Theory 1")]
        public static bool isFermat(
            [ExcelArgument(Name = "Number",
                     Description = "The number to be tested")]
            string number) {

            return NumberTheory.IsFermat(new BigInteger(number));

        }

        [ExcelFunction(Description = "Is Fermat Lucas?",
                           Category = "Number Theory 1")]
        public static bool isFermatLucas(
            [ExcelArgument(Name = "Number",
                     Description = "The number to be tested")]
            string number) {

            return NumberTheory.IsFermatLucas(new BigInteger(number));

        }

        [ExcelFunction(Description = "Is Mersenne?",
                           Category = "Number Theory 1")]
        public static bool isMersenne(
            [ExcelArgument(Name = "Number",
                     Description = "The number to be tested")]
            string number) {

            return NumberTheory.IsMersenne(new BigInteger(number));
        }

        /// <summary>
        /// Example: n = 7 gives 127, and n = 61 gives a 19-digit value that is still returned
        /// exactly as text.
        /// </summary>
        [ExcelFunction(Description = "Mersenne function M(number) = 2 ^ number - 1",
                           Category = "Number Theory 1")]
        public static object Mersenne(
            [ExcelArgument(Name = "Number",
                     Description = "The number (n) M(n) = 2^n - 1")]
            Int32 number) {

            // The Int32 argument n gives 2^n - 1. For example, n = 5 gives 31.
            return NumberTheory.Mersenne(number).ToString();
        }

        /// <summary>
        /// Base is a plain int. When the Base argument is left blank, Excel-DNA supplies 0, and
        /// that 0 is what Order receives inside the array.
        /// </summary>
        [ExcelFunction(Description = "Big Integer order function",
                           Category = "Number Theory 1")]
        public static object orderBig(
            [ExcelArgument(Name = "Number",
                     Description = "The number to find the order")]
            string number,
            [ExcelArgument(Name = "Base",
                     Description = "Optional base -- default 2")]
            Int32 Base) {

            // Base is passed wrapped in a one-element object array, which is the form the Order
            // call takes.
            return NumberTheory.Order(number, new object[] { Base }).ToString();
        }

        [ExcelFunction(Description = "Is Power of 2?",
                           Category = "Number Theory 1")]
        public static bool isPowerOf2(
            [ExcelArgument(Name = "Number",
                     Description = "The number to be tested")]
            string number) {

            return NumberTheory.IsPowerOf2(new BigInteger(number));

        }

        /// <summary>
        /// Everything after the two primes is optional. The defaults are settled here so that
        /// baseA2 always receives all six arguments.
        /// </summary>
        [ExcelFunction(Description = "Creates a series from two prime bases",
                           Category = "Number Theory 2")]
        public static object[] baseA(
            [ExcelArgument(Name = "Prime 1",
                     Description = "The first prime base")]
            string prime1,
            [ExcelArgument(Name = "Prime 2",
                     Description = "The second prime base > the first")]
            string prime2,
            [ExcelArgument(Name = "Multiplier",
                     Description = "The series multiplier",
                     AllowReference = true)]
            string multiplier,
           [ExcelArgument(Name = "Bit Numeric?",
                     Description = "Boolean to return the bit numeric",
                     AllowReference = true)]
            bool numeric,
           [ExcelArgument(Name = "Bit Array?",
                     Description = "Boolean to return the bit numeric as an array",
                     AllowReference = true)]
            bool bitArray,
           [ExcelArgument(Name = "Ordered Numeric?",
                     Description = "Boolean to return an ordered numeric",
                     AllowReference = true)]
            bool orderedNumeric) {

            // Any of these options can be left blank. The multiplier then defaults to "1" and each
            // flag defaults to false.
            string multi = Check(multiplier, "1");
            bool num = Check(numeric, false);
            bool bits = Check(bitArray, false);
            bool ordered = Check(orderedNumeric, false);

            // All six values go to one baseA2 call. The array it returns becomes a single Excel
            // row.
            var numberTheory = new NumberTheory();

            // The options are passed on in the order multiplier, bit numeric, bit array, ordered.
            return numberTheory.baseA2(prime1, prime2, multi, num, bits, ordered);
        }

        /// <summary>
        /// The primes arrive as longs and are turned back into decimal strings with ToString,
        /// because baseA2 takes strings.
        /// </summary>
        [ExcelFunction(Description = "Compares the non-ordered sequence to the ordered sequence",
                           Category = "Number Theory 2")]
        public static bool compareBaseA2(
                [ExcelArgument(Name = "Prime 1",
                     Description = "The first prime base")]
            long prime1,
            [ExcelArgument(Name = "Prime 2",
                     Description = "The second prime base > the first")]
            long prime2) {

            // Returns TRUE when the unordered and ordered sequence methods give the same leading
            // value for the two prime bases.
            var numberTheory = new NumberTheory();
            // Both calls use the same pair of primes. The first relies on baseA2's default
            // options, and the second asks for the ordered numeric with multiplier "1". Only
            // element 0 of each returned array is parsed and compared.
            BigInteger unordered = new BigInteger(((object[])numberTheory.baseA2(prime1.ToString(), prime2.ToString()))[0].ToString());
            BigInteger ordered = new BigInteger(((object[])numberTheory.baseA2(prime1.ToString(), prime2.ToString(), "1", false, false, true))[0].ToString());

            // The two leading values are compared as parsed BigIntegers rather than as strings, so
            // differences in formatting alone do not give FALSE.
            return unordered == ordered;

        }

        /// <summary>
        /// Each token 0 is copied into the result text without being parsed.
        /// </summary>
        [ExcelFunction(Description = "Base sequence function execution time",
                           Category = "Number Theory 2")]
        public static object compareBaseA2Time(
                [ExcelArgument(Name = "Prime 1",
                     Description = "The first prime base")]
            long prime1,
            [ExcelArgument(Name = "Prime 2",
                     Description = "The second prime base > the first")]
            long prime2) {

            // Times the base sequence both ways, with the flag false and then true, and reports
            // whether they agree.
            var numberTheory = new NumberTheory();

            // The results are split on single spaces. Token 0 of each run is kept for the output
            // and token 1 is compared, so both results need at least two space-separated tokens.
            string[] unordered = numberTheory.baseSequenceTime(prime1.ToString(), prime2.ToString(), false).ToString().Split(' ');
            // Both runs use the same two prime strings and differ only in the final boolean. Any
            // difference in token 1 therefore comes from that flag.
            string[] ordered = numberTheory.baseSequenceTime(prime1.ToString(), prime2.ToString(), true).ToString().Split(' ');

            // The result has the form "<TRUE|FALSE> <token0 of unordered> <token0 of ordered>". An
            // example is "TRUE 12 9".
            string result = "FALSE ";
            // Only token 1 decides between TRUE and FALSE. Token 0 never affects the verdict.
            if (unordered[1] == ordered[1]) result = "TRUE ";
            result = result + unordered[0] + " " + ordered[0];

            // Returned as object, so Excel receives the combined text as a string cell.
            return result;

        }

        /// <summary>
        /// Both primes stay strings, and the result of bitsOn goes through ToString. The cell
        /// therefore receives text whatever type bitsOn returns.
        /// </summary>
        [ExcelFunction(Description = "Calculates the set bits of two prime bases",
                           Category = "Number Theory 2")]
        public static string bitsOn(
            [ExcelArgument(Name = "Prime 1",
                     Description = "The first prime base")]
            string prime1,
            [ExcelArgument(Name = "Prime 2",
                     Description = "The second prime base > the first")]
            string prime2) {

            var numberTheory = new NumberTheory();

            return numberTheory.bitsOn(prime1, prime2).ToString();
        }

        /// <summary>
        /// Unlike its neighbours, HL's result is returned without ToString, so NumberTheory.HL
        /// returns a string. TF below takes the same three arguments and returns a bool.
        /// </summary>
        [ExcelFunction(Description = "Calculates highs and lows between segments of two prime bases",
                           Category = "Number Theory 2")]
        public static string HL(
            [ExcelArgument(Name = "pMod",
                     Description = "The pMod")]
            string pMod,
            [ExcelArgument(Name = "iMod",
                     Description = "The iMod")]
            string iMod,
            [ExcelArgument(Name = "nMod",
                     Description = "The nMod")]
            string nMod) {

            var numberTheory = new NumberTheory();

            return numberTheory.HL(pMod, iMod, nMod);
        }

        /// <summary>
        /// The method shares its name with the NumberTheory member it calls. The call goes through
        /// the numberTheory instance, so it does not recurse into this worksheet method.
        /// </summary>
        [ExcelFunction(Description = "Calculates the iMod of two prime bases",
                           Category = "Number Theory 2")]
        public static string iMod(
            [ExcelArgument(Name = "Prime 1",
                     Description = "The first prime base")]
            string prime1,
            [ExcelArgument(Name = "Prime 2",
                     Description = "The second prime base > the first")]
            string prime2) {

            var numberTheory = new NumberTheory();

            return numberTheory.iMod(prime1, prime2).ToString();
        }

        /// <summary>
        /// The pMod, prime1 and index strings go to NumberTheory.pBase2 in that order, after a
        /// blank index has been replaced.
        /// </summary>
        [ExcelFunction(Description = "Calculates the prime 2 base",
                           Category = "Number Theory 2")]
        public static string pBase2(
                   [ExcelArgument(Name = "pMod",
                     Description = "The pMod")]
            string pMod,
             [ExcelArgument(Name = "Prime 1",
                     Description = "The first prime base")]
            string prime1,
             [ExcelArgument(Name = "Index 2",
                     Description = "The prime 2 index",
                     AllowReference = true)]
            string index) {

            // A blank or omitted index argument becomes "0".
            string index2 = Check(index, "0");

            var numberTheory = new NumberTheory();

            return numberTheory.pBase2(pMod, prime1, index2).ToString();
        }

        /// <summary>
        /// As with iMod, the call is made through the instance. In methods such as HL and
        /// pMod_Bases, the parameter named pMod hides this method.
        /// </summary>
        [ExcelFunction(Description = "Calculates the pMod of two prime bases",
                           Category = "Number Theory 2")]
        public static string pMod(
            [ExcelArgument(Name = "Prime 1",
                     Description = "The first prime base")]
            string prime1,
            [ExcelArgument(Name = "Prime 2",
                     Description = "The second prime base > the first")]
            string prime2) {

            var numberTheory = new NumberTheory();

            return numberTheory.pMod(prime1, prime2).ToString();
        }

        /// <summary>
        /// A negative numBases makes the local array creation throw OverflowException, which
        /// reaches the cell as an error value.
        /// </summary>
        [ExcelFunction(Description = "Calculates n pBase2s for a given pMod and pBase1",
                           Category = "Number Theory 2")]
        public static object[] pMod_Bases(
            [ExcelArgument(Name = "pMod",
                     Description = "The pMod")]
            string pMod,
             [ExcelArgument(Name = "Prime 1",
                     Description = "The first prime base")]
            string prime1,
            [ExcelArgument(Name = "NumberBases",
                     Description = "The number of bases to be generated")]
            long numBases,
             [ExcelArgument(Name = "Index 2",
                     Description = "The prime 2 index",
                     AllowReference = true)]
            string index) {

            // A blank or omitted index argument becomes "0".
            string index2 = Check(index, "0");

            var numberTheory = new NumberTheory();

            // numBases is passed to the library and is then also used here as the number of
            // elements to copy, starting at index 0.
            BigInteger[] num = numberTheory.pMod_Bases(pMod, prime1, numBases, index2);
            // The output holds exactly numBases entries, taken from the front of the returned
            // array. That array must therefore hold at least numBases items, and numBases 0
            // returns an empty array.
            object[] num2 = new object[numBases];

            // Each value is turned into a string so that Excel shows every digit instead of
            // rounding it to a double.
            for (long i = 0; i < numBases; i++)
                num2[i] = num[i].ToString();

            // The result is an object array of strings, which Excel-DNA lays out as one row of
            // text cells.
            return num2;

        }

        /// <summary>
        /// pMod is taken as a long here, unlike the string pMod of HL and pBase2. Excel passes it
        /// as a number, so values outside a long's range cannot reach this function.
        /// </summary>
        [ExcelFunction(Description = "Calculates the pMod and iMod table",
                           Category = "Number Theory 2")]
        public static object[,] pModiMod(
            [ExcelArgument(Name = "pMod",
                     Description = "The pMod")]
           long pMod) {

            var numberTheory = new NumberTheory();

            return numberTheory.pModiMod(pMod);
        }

        /// <summary>
        /// Takes the same arguments as pMod_Bases, but NumberTheory's 2-D array is returned
        /// unchanged, with no conversion of elements to strings.
        /// </summary>
        [ExcelFunction(Description = "Calculates n pBase2s for a given pMod and pBase1",
                           Category = "Number Theory 2")]
        public static object[,] pModLen_Bases(
                    [ExcelArgument(Name = "pMod",
                     Description = "The pMod")]
            string pMod,
             [ExcelArgument(Name = "Prime 1",
                     Description = "The first prime base")]
            string prime1,
            [ExcelArgument(Name = "NumberBases",
                     Description = "The number of bases to be generated")]
            long numBases,
             [ExcelArgument(Name = "Index 2",
                     Description = "The prime 2 index",
                     AllowReference = true)]
            string index) {

            // A blank or omitted index argument becomes "0".
            string index2 = Check(index, "0");

            var numberTheory = new NumberTheory();

            // index2 already has any blank replaced by "0" when it reaches the library.
            return numberTheory.pModLen_Bases(pMod, prime1, numBases, index2);

        }

        /// <summary>
        /// seqBase, seqIntegerPart and seqRemainderPart take the same index, prime1 and prime2
        /// strings in the same order. They differ only in the NumberTheory method called, and each
        /// result goes through ToString.
        /// </summary>
        [ExcelFunction(Description = "Calculates the sequence segments of two prime bases",
                           Category = "Number Theory 2")]
        public static string seqBase(
            [ExcelArgument(Name = "Index",
                     Description = "The pMod index")]
            string index,
            [ExcelArgument(Name = "Prime 1",
                     Description = "The first prime base")]
            string prime1,
            [ExcelArgument(Name = "Prime 2",
                     Description = "The second prime base > the first")]
            string prime2) {

            var numberTheory = new NumberTheory();

            return numberTheory.SeqBase(index, prime1, prime2).ToString();
        }

        [ExcelFunction(Description = "Calculates the sequence integer between segments of two prime bases",
                           Category = "Number Theory 2")]
        public static string seqIntegerPart(
            [ExcelArgument(Name = "Index",
                     Description = "The pMod index")]
            string index,
            [ExcelArgument(Name = "Prime 1",
                     Description = "The first prime base")]
            string prime1,
            [ExcelArgument(Name = "Prime 2",
                     Description = "The second prime base > the first")]
            string prime2) {

            var numberTheory = new NumberTheory();

            return numberTheory.SeqIntegerPart(index, prime1, prime2).ToString();
        }

        [ExcelFunction(Description = "Calculates the sequence remainder between segments of two prime bases",
                           Category = "Number Theory 2")]
        public static string seqRemainderPart(
            [ExcelArgument(Name = "Index",
                     Description = "The pMod index")]
            string index,
            [ExcelArgument(Name = "Prime 1",
                     Description = "The first prime base")]
            string prime1,
            [ExcelArgument(Name = "Prime 2",
                     Description = "The second prime base > the first")]
            string prime2) {

            var numberTheory = new NumberTheory();

            return numberTheory.SeqRemainderPart(index, prime1, prime2).ToString();

        }
        
        /// <summary>
        /// The array from nModSequence goes to Excel without conversion, so its element types are
        /// whatever the library placed in it.
        /// </summary>
        [ExcelFunction(Description = "Calculates the binary sequence between segments of two prime bases",
                           Category = "Number Theory 2")]
        public static object[] nModSequence(
            [ExcelArgument(Name = "pMod",
                     Description = "The pMod")]
            string pMod,
            [ExcelArgument(Name = "Prime 1",
                     Description = "The first prime base")]
            string prime1,
            [ExcelArgument(Name = "Prime 2",
                     Description = "The second prime base > the first")]
            string prime2) {

            var numberTheory = new NumberTheory();

            return numberTheory.nModSequence(pMod, prime1, prime2);
        }

        /// <summary>
        /// Takes the same three strings as HL, in the same order, but returns the library's bool
        /// instead of its text.
        /// </summary>
        [ExcelFunction(Description = "Calculates highs and lows between segments of two prime bases and returns true if high",
                           Category = "Number Theory 2")]
        public static bool TF(
            [ExcelArgument(Name = "pMod",
                     Description = "The pMod")]
            string pMod,
            [ExcelArgument(Name = "iMod",
                     Description = "The iMod")]
            string iMod,
            [ExcelArgument(Name = "nMod",
                     Description = "The nMod")]
            string nMod) {

            var numberTheory = new NumberTheory();

            return numberTheory.TF(pMod, iMod, nMod);
        }

        /// <summary>
        /// The worksheet name CombFactor maps to NumberTheory.Combination. The Int64 argument
        /// limits the input to the range of a long.
        /// </summary>
        [ExcelFunction(Description = "Combination function Combination(number)",
                           Category = "Number Theory 3")]
        public static object[,] CombFactor(
            [ExcelArgument(Name = "Number",
                     Description = "The number to be factored into combinations")]
            Int64 number) {

            var numberTheory = new NumberTheory();

            return numberTheory.Combination(number);
        }

        /// <summary>
        /// The exponent arrives as Int64, and the library's 2-D result is returned unchanged.
        /// </summary>
        [ExcelFunction(Description = "Convert FermatLucas to Euler numbers function Mersenne2Euler(number)",
                           Category = "Number Theory 3")]
        public static object[,] FermatLucas2Euler(
            [ExcelArgument(Name = "Number",
                     Description = "The FermatLucas exponent to be converted into Euler numbers")]
            Int64 number) {

            var numberTheory = new NumberTheory();

            return numberTheory.FermatLucas2Euler(number);
        }

        /// <summary>
        /// Germain is static on NumberTheory, so no instance is created. Its object[] result
        /// becomes a single row.
        /// </summary>
        [ExcelFunction(Description = "Determines the Germain primes Germain(number)",
                           Category = "Number Theory 3")]
        public static object[] Germain(
            [ExcelArgument(Name = "Number",
                     Description = "Determines the Germain primes")]
            Int64 number) {

            return NumberTheory.Germain(number);
        }

        /// <summary>
        /// odd is passed through untouched. The choice between the two number families is made
        /// inside GermainFactor, not here.
        /// </summary>
        [ExcelFunction(Description = "Determines the Germain factor if it exist in a Mersenne or FermatLucas number function GermainFactor(number)",
                           Category = "Number Theory 3")]
        public static object[,] GermainFactor(
            [ExcelArgument(Name = "Number",
                     Description = "Determines the Germain factor if it exists")]
            Int64 number,
            [ExcelArgument(Name = "Odd",
                     Description = "Odd - true if Mersenne - Even - false if FermatLucas")]
            Boolean odd) {

            var numberTheory = new NumberTheory();

            return numberTheory.GermainFactor(number, odd);
        }

        [ExcelFunction(Description = "Germain function execution time",
                           Category = "Number Theory 3")]
        public static object GermainTime(
            [ExcelArgument(Name = "number",
                     Description = "The Germain number")]
            Int64 number) {

            var numberTheory = new NumberTheory();

            // The library's object becomes the cell value, so whether the cell shows a number or
            // text depends on what GermainTime returns.
            return numberTheory.GermainTime(number);
        }

        /// <summary>
        /// g and i stay strings while number and time are Int64. All four go to GermainTime_i in
        /// declaration order.
        /// </summary>
        [ExcelFunction(Description = "Germain function execution time",
                           Category = "Number Theory 3")]
        public static object GermainTime_i(
            [ExcelArgument(Name = "number",
                     Description = "The Germain number")]
            Int64 number,
            [ExcelArgument(Name = "g",
                     Description = "The Germain value")]
            String g,
            [ExcelArgument(Name = "i",
                     Description = "The index search number")]
            String i,
            [ExcelArgument(Name = "time",
                     Description = "The maximum run time")]
            Int64 time) {

            var numberTheory = new NumberTheory();

            return numberTheory.GermainTime_i(number,g,i,time);
        }

        /// <summary>
        /// Has the same shape as FermatLucas2Euler: one Int64 exponent goes in, and the library's
        /// 2-D array comes out.
        /// </summary>
        [ExcelFunction(Description = "Convert Mersenne to Euler numbers function Mersenne2Euler(number)",
                           Category = "Number Theory 3")]
        public static object[,] Mersenne2Euler(
            [ExcelArgument(Name = "Number",
                     Description = "The Mersenne exponent to be converted into Euler numbers")]
            Int64 number) {

            var numberTheory = new NumberTheory();
            return numberTheory.Mersenne2Euler(number);
        }

        /// <summary>
        /// The parameter is a plain object, so Excel-DNA passes a range as object[,] and a single
        /// cell as its value.
        /// </summary>
        [ExcelFunction(Description = "Array to string conversion",
                           Category = "Support Methods")]
        public static object Array2String(
            [ExcelArgument(Name = "Array Object",
                     Description = "The 1 or 2 dimensional array to be converted to string")]
            object objectarray) {

            var support = new Support();

            // Accepts either a 1-D or a 2-D array held as a plain object.
            return support.Array2String(objectarray);

        }

        [ExcelFunction(Description = "String to array conversion",
                           Category = "Support Methods", ExplicitRegistration = true)]
        public static object String2Array(
            [ExcelArgument(Name = "String Array",
                     Description = "The string to be converted to a 1 or 2 dimensional array")]
            string StringArray) {

            var support = new Support();

            // The one-argument Support.String2Array overload is used here, so no Force2D value
            // reaches Support from this method.
            return support.String2Array(StringArray);
        }

        /// <summary>
        /// This overload adds Force2D and is the one registered as String2Array. Excel passes FALSE
        /// for a Force2D left out, so it serves the one-argument form too, and the overload above is
        /// not registered, so the two don't collide on one name.
        /// </summary>
        [ExcelFunction(Description = "String to array conversion",
                           Category = "Support Methods")]
        public static object String2Array(
            [ExcelArgument(Name = "String Array",
                     Description = "The string to be converted to a 1 or 2 dimensional array")]
            string StringArray,
            [ExcelArgument(Name = "Force2D",
                     Description = "Optional Force2D -- default false")]
            bool Force2D) {

            // As in Array2String, a new Support object is made for each call and is not kept
            // afterwards.
            var support = new Support();

            // Force2D is passed through to the Support conversion.
            return support.String2Array(StringArray, Force2D);
        }

    }
}
