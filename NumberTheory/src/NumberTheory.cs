/*
 * Exposes number-theory routines to COM over BigIntegerLibrary's integer type, taking numbers as
 * strings or longs and returning BigIntegers or Object arrays. Factor builds a table of [factor
 * text, exponent] rows that most other methods consume. sEuler folds that table into one value
 * through AExp, Matrix, PyramidPairing and NonOrderedSeq. Combination turns it into a descending
 * divisor list, which Mersenne2Euler, FermatLucas2Euler and GermainFactor match against Order(p,
 * 2). Germain and Germain_i split values into cofactors of the form k*n + 1, and the sequence
 * methods emit sums of powers of two whose entry count is bitsOn.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Diagnostics;
using BigIntegerLibrary;

namespace Number_Theory
{
    /// <summary>
    /// AutoDual gives COM clients a dual interface to every public member. With no constructor
    /// declared, new NumberTheory() takes no arguments, which the static helpers use to reach
    /// instance methods.
    /// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class NumberTheory
    {

        /// <summary>
        /// Euler(Long number);
        /// 
        /// sEuler(Object(,) ArrIn);
        /// 
        /// EulerFactor(String EulerGermainNumber, String EulerGermainOrder)
        /// </summary>


        /// <summary>
        /// Factor all PrimeBases up to a specified one.
        /// </summary>
        /// <param name="numberIn">Base-Number</param>
        /// <returns>
        /// Prime_Factorizations:
        /// ArrIn[n , 0].ToString & ArrIn[n , 1].ToString
        /// </returns>
        public Object[,] Factor(string numberIn)
        {
            // Result table: one row per distinct factor, column 0 the factor as decimal text and
            // column 1 its exponent. It starts at one row and is replaced by a copy one row longer
            // each time a factor is recorded.
            Object[,] ArrIn = new Object[1, 2];
            // Scratch row for the factor being stripped: its text and the running exponent, boxed
            // as int at first and as long once incremented.
            Object[,] ArrTemp = new Object[1, 2];
            long length, startOrder;
            int i = 0;
            BigInteger endOrder = 0;
            BigInteger factor;
            BigInteger number = new BigInteger(numberIn);
            // Candidates come from this table first, one entry per outer pass indexed by i; only
            // after i runs past its end do generated candidates take over.
            List<long> smallPrimes = BigInteger.SmallPrimes();
            BigInteger imaxFactor;
            long twoFactor;
            Object[,] newArr;

            // Inputs below 2, and primes, come back as a single row [number, 1]; "13" gives
            // [["13", 1]] and "0" gives [["0", 1]].
            if (!((number >= 2) && !BigInteger.IsPrime(number)))
            {
                ArrIn[0, 0] = number.ToString();
                ArrIn[0, 1] = 1;
            }
            else
            {
                //Solve
                factor = 2;
                // length is the 1-based row number of the next factor to store, so the table is
                // exactly length rows whenever a row is written at index length - 1.
                length = 1;
                i = 0;
                // This is the multiplicative order of 2 modulo the input, worked out once before
                // any division happens. It is used later to step candidate factors past the
                // small-prime table. It must be computed while `number` is still the full input,
                // because the loop below divides `number` down. An even input has no order (0), and
                // then the search goes on by odd steps.
                startOrder = Convert.ToInt64(Order(number.ToString(), 2).ToString());
                // Each pass tries one candidate; the loop ends once the candidate exceeds what is
                // left of number, returning the rows stored so far.
                while (factor <= number)
                {
                    // Past the table, the stepped search runs only while the order is known and
                    // the remaining cofactor is 1 modulo it. Otherwise candidates advance to the
                    // next odd number: an even candidate gets +1 and an odd one +2.
                    if (smallPrimes.Count > i)
                        factor = smallPrimes[i];
                    else
                        if (startOrder != 0 && number % startOrder == 1)
                        {
                            imaxFactor = BigInteger.IntegerSqrt(number);
                            twoFactor = 1;
                            // The step is startOrder when that order is even and 2*startOrder when
                            // it is odd, so every candidate step*k + 1 is odd; an order of 3 gives
                            // a step of 6.
                            if (startOrder % 2 == 1)
                                twoFactor = 2;
                            // endOrder = floor((factor - 2)/step) + 1 picks the smallest candidate
                            // step*k + 1 that is not below factor; the post-increment leaves
                            // endOrder on the next k. Trace factor 11, step 6: 9/6 + 1 = 2,
                            // candidate 13, endOrder 3.
                            endOrder = ((factor - 2) / (twoFactor * startOrder)) + 1; factor = (twoFactor * startOrder) * endOrder++ + 1;

                            // The search stops either past the integer square root or at the first
                            // candidate that divides. If it passes the root with no divisor and
                            // what is left of `number` is prime, it is reported as the final prime.
                            while (!((factor > imaxFactor) || (number % factor == 0)))
                                factor = (twoFactor * startOrder) * endOrder++ + 1;
                            if (factor > imaxFactor && BigInteger.IsPrime(number))
                            {
                                // Appends the prime cofactor as the last row: the table is regrown
                                // to length rows, the first length - 1 rows are copied over, and
                                // the function returns at once.
                                newArr = ArrIn;
                                ArrIn = new Object[length, 2];
                                for (int index = 0; index <= length - 2; index++)
                                {
                                    ArrIn[index, 0] = newArr[index, 0];
                                    ArrIn[index, 1] = newArr[index, 1];
                                }
                                ArrIn[length - 1, 0] = number.ToString();
                                ArrIn[length - 1, 1] = 1;
                                return ArrIn;
                            }
                            // Past the root with no divisor, what is left has a prime factor that
                            // is not of the form step*k+1, so odd trial division takes over from
                            // the end of the small-prime table.
                            if (factor > imaxFactor)
                            {
                                // Clearing startOrder keeps every later pass on the odd-step
                                // branch, and restarting from the last table prime makes that walk
                                // resume just above the table.
                                startOrder = 0;
                                factor = smallPrimes[smallPrimes.Count - 1];
                            }

                        }
                        else
                            factor = (factor % 2 == 0) ? factor + 1 : factor + 2;

                    // A hit strips every power of factor at once, so one candidate never fills two
                    // rows.
                    if (number % factor == 0)
                    {
                        newArr = ArrIn;
                        // Regrowing to length rows copies the length - 1 rows already filled; on
                        // the first hit length is 1 and nothing is copied.
                        ArrIn = new Object[length, 2];
                        for (int index = 0; index <= length - 2; index++)
                        {
                            ArrIn[index, 0] = newArr[index, 0];
                            ArrIn[index, 1] = newArr[index, 1];
                        }
                        ArrTemp[0, 0] = factor.ToString();
                        ArrTemp[0, 1] = 1;
                        number /= factor;
                        // factor <= number stops the stripping once the cofactor is smaller than
                        // factor, for example once it has reached 1. Trace "12": 12/2 = 6, 6/2 =
                        // 3, then 3 % 2 != 0, so the row is ["2", 2].
                        while (((factor <= number) && (number % factor == 0)))
                        {
                            number /= factor;
                            ArrTemp[0, 1] = Convert.ToInt64(ArrTemp[0, 1].ToString()) + 1;
                        }
                        ArrIn[length - 1, 0] = ArrTemp[0, 0];
                        ArrIn[length - 1, 1] = ArrTemp[0, 1];
                        // length now names the next empty row, which the prime-cofactor branch
                        // below fills.
                        length++;

                        // A prime cofactor closes the table. For "12" the cofactor 3 is appended
                        // as ["3", 1], giving [["2", 2], ["3", 1]].
                        if (BigInteger.IsPrime(number))
                        {
                            newArr = ArrIn;
                            ArrIn = new Object[length, 2];
                            for (int index = 0; index <= length - 2; index++)
                            {
                                ArrIn[index, 0] = newArr[index, 0];
                                ArrIn[index, 1] = newArr[index, 1];
                            }
                            ArrIn[length - 1, 0] = number.ToString();
                            ArrIn[length - 1, 1] = 1;
                            return ArrIn;
                        }
                    }
                    // i advances on every pass, including passes in the stepped or odd phases,
                    // where it no longer indexes the table.
                    i++;
                }
            }

            return ArrIn;
        }

        /// <param name="number">
        /// Int64|Integer Number to be evaluated (numeric/non-string).
        /// </param>
        public static BigInteger Euler(long number)
        {
            // Factor is an instance method, so this static entry makes a throwaway instance,
            // factors the long through its decimal text and folds the table with sEuler. With the
            // one-row table [7, 1] the result is 2^0 + ... + 2^6 = 127.
            NumberTheory fs = new NumberTheory();
            return (sEuler(fs.Factor(number.ToString())));
        }
        /// <summary>
        /// Euler's Totient or Phi Function.
        /// </summary>
        /// <param name="ArrIn">
        /// ArrIn(n, 0).Base
        /// ArrIn(n, 1).Power
        /// </param>
        /// <returns>
        /// A factored and simplified integer n-1 solution.
        /// </returns>
        public static BigInteger sEuler(Object[,] ArrIn)
        {
            Object[,] newArr, Arr2, Arr3;
            BigInteger[] Solution;
            BigInteger Ratio = 1;
            newArr = ArrIn;
            long sizeA;
            long Number1, Base1;
            long Power;
            long uchainNum;
            NumberTheory nt2;
            bool[] ArrayIn;
            BigInteger[] ArrSave;

            // A first base that reads as 0 short-circuits to 0. Convert.ToInt64 parses the base
            // whether it is stored as text or as a number.
            if (Convert.ToInt64(newArr[0, 0]) == 0)
                return 0;
            else
            {
                // These are NonOrderedSeq's p1 and p2. A one-row table uses 1 and its base;
                // otherwise they are the first base and the second base (column 0 of row 1), never
                // the exponents.
                if (newArr.GetUpperBound(0) < 1)
                {
                    Base1 = 1;
                    Power = Convert.ToInt64(newArr[0, 0]);
                }
                else
                {
                    Base1 = Convert.ToInt64(newArr[0, 0]);
                    Power = Convert.ToInt64(newArr[1, 0]);
                }
                //restructures a matrix down to a linear array
                Arr2 = AExp(newArr);
                // Solution gets one value per AExp row: 2^(rows - 2) values for three or more
                // table rows, and one value otherwise.
                Solution = new BigInteger[Arr2.GetUpperBound(0) + 1];

                // Each value is NonOrderedSeq's power-of-two sum, with that AExp product as
                // multiplier, taking AExp rows in reverse order. For the one-row table [3, 2]: p1
                // 1, p2 3, multiplier 3^(2-1) = 3, sum 2^0 + 2^3 + 2^6 = 73, which is (2^9 -
                // 1)/(2^3 - 1).
                for (int i = 0; i <= Arr2.GetUpperBound(0); i++)
                    Solution[i] = (BigInteger)NonOrderedSeq(Base1, Power, Convert.ToInt64(Arr2[(Arr2.GetUpperBound(0) - i), 0]), false, false)[0];

                // With three or more table rows the values are folded pairwise through Pascal's
                // triangle. PyramidPairing(rows - 2) yields rows 0 .. rows - 3, and row r sums to
                // 2^r.
                if (newArr.GetUpperBound(0) > 1)
                {
                    nt2 = new NumberTheory();
                    Arr3 = nt2.PyramidPairing(newArr.GetUpperBound(0) - 1);
                    // Rows are used from the longest down, and each pass halves Solution, so
                    // 2^(rows-2) values shrink until row 0 leaves a single value in Solution[0].
                    for (int uChains = Arr3.GetUpperBound(0); uChains >= 0; uChains--)
                    {

                        Number1 = 0;
                        sizeA = 0;

                        // Both buffers hold half the current values, which is the sum of the
                        // Pascal row in use, so Number1 fills them exactly.
                        ArrayIn = new bool[Solution.GetLength(0) / 2];
                        ArrSave = new BigInteger[Solution.GetLength(0) / 2];

                        for (int uChain = 0; uChain <= uChains; uChain++)
                        {
                            // For each entry c of the row, c consecutive values are divided by the
                            // values c places further on, and then those c partners are skipped.
                            // With row [1, 1] on four values this gives S0/S1 and S2/S3.
                            uchainNum = Convert.ToInt64(Arr3[uChains, uChain]);
                            for (int x = 0; x <= uchainNum - 1; x++)
                            {
                                ArrayIn[Number1] = false;
                                if (Solution[sizeA] % Solution[sizeA + uchainNum] == 0)
                                    ArrayIn[Number1] = true;
                                // BigInteger integer division: the quotient is kept whether or not
                                // the pair divides exactly.
                                ArrSave[Number1] = Solution[sizeA] / Solution[sizeA + uchainNum];

                                sizeA++;
                                Number1++;
                            }
                            sizeA = sizeA + uchainNum;
                        }
                        Solution = new BigInteger[ArrSave.GetLength(0)];
                        for (int i = 0; i <= ArrSave.GetUpperBound(0); i++)
                            Solution[i] = ArrSave[i];
                    }
                }

                // With two or more table rows, Ratio rebuilds the factored number as the product
                // of base^exponent over all rows; [[2, 2], [3, 1]] gives 12.
                if (newArr.GetUpperBound(0) > 0)
                {
                    for (int i = 0; i <= newArr.GetUpperBound(0); i++)
                    {
                        Ratio = Ratio * BigInteger.Power(Convert.ToInt64(newArr[i, 0]), Convert.ToInt64(newArr[i, 1]));
                    }

                    // When the folded value is not 1 modulo that number, it is divided, in integer
                    // division, by the last table base.
                    if (Solution[0] % Ratio != 1)
                        Solution[0] = Solution[0] / Convert.ToInt64(newArr[newArr.GetUpperBound(0), 0]);
                }

                return Solution[0];

            }
        }

        /// <summary>
        /// Extra factor P-1 = G / (N * O)
        /// 
        /// For P-cond K = 2
        /// For Q-cond K = 1
        /// 
        /// Where K is the exponent E of the G for Prime-Base G
        /// 
        /// If equals zero; failed.
        /// </summary>
        /// <param name="EulerGermainOrder">
        /// Order of 2 for EG-Number.
        /// </param>
        public BigInteger EulerFactor(string EulerGermainNumber, string EulerGermainOrder)
        {
            BigInteger Euler = new BigInteger(EulerGermainNumber); //Euler Phi Value
            BigInteger Order = new BigInteger(EulerGermainOrder);

            // Candidates have the form k*Order + 1. The first is one above the largest multiple of
            // Order not over the integer square root, and each step goes down by Order.
            BigInteger imaxFactor = BigInteger.IntegerSqrt(Euler);
            BigInteger factor = imaxFactor - imaxFactor % Order + 1;

            // The walk stops at the first candidate sharing a factor with Euler, or once the
            // candidate is no longer above Order, and the gcd of the final candidate is returned.
            // Trace Euler 91, Order 3: root 9, start 10, gcd 1, then 7, gcd 7, result 7. If Order
            // exceeds the root the start is 1 and 1 is returned.
            while (factor > Order && BigInteger.Gcd(Euler, factor) == 1)
                factor -= Order;

            return (BigInteger.Gcd(Euler, factor));
        }

        public object EulerTime(object ArrIn)
        {
            Time time = new Time();
            Object[,] _ArrIn = (Object[,])ArrIn;
            // The argument must be an Object[,] factor table, or the cast throws. The sEuler
            // delegate and table go to Time.TimeMethodBig, whose result is returned unchanged.
            return time.TimeMethodBig(new Time.Func<Object[,], BigInteger>(sEuler), _ArrIn);
        }


        /// <summary>
        /// Amount of Factors plus an extra y2 due to 2's prime factor form.
        /// Y2 = Order(2) % 2 == 0 ? 2 : 1
        /// </summary>
        /// <param name="number">
        /// Decimal(arb.) or natural number string to find the amount of factors for.
        /// </param>
        public Object FactorBases(string number)
        {
            Object[,] ArrIn = Factor(number);

            // Counts the rows of the Factor table, one per distinct factor, so "12" gives 2 and a
            // prime gives 1.
            return ArrIn.GetLength(0);
        }


        /// <summary>
        /// Value to factored: The Fermat forumla is...
        ///			Value = (2 ^ (2 ^ nFermat)) + 1
        /// </summary>
        /// <returns> The value of a Fermat Number.</returns>
        public static BigInteger Fermat(long number)
        {
            // Following the formula above, the inner power 2^number goes through its decimal text
            // into an Int64, so it must fit in a long; 3 gives 2^8 + 1 = 257.
            return (BigInteger.setBit(Convert.ToInt64(BigInteger.setBit(number).ToString()))) + 1;
        }
        /// <summary>
        /// setBit(number) + 1 is the 2^n + 1 value that IsFermat and IsFermatLucas compare against.
        /// </summary>
        public static BigInteger FermatLucas(long number)
        {
            return (BigInteger.setBit(number)) + 1;
        }
        /// <summary>
        /// Determines if a number is Fermat.
        /// </summary>
        /// <param name="number">The number to determine if Fermat or not.</param>
        /// <returns>If conclusive returns true, else false.</returns>
        public static bool IsFermat(BigInteger number)
        {
            long result, mark;
            if (number == 0)
                return false;

            // result is the top-bit position of number. Halving mark while it is even leaves 1
            // only when that position is a power of two; 0 and 1 skip the loop.
            result = BigInteger.Msb(number);
            mark = result;

            while (mark > 1 && mark % 2 == 0)
                mark /= 2;

            // Both conditions are needed. 17 has its top bit at 4, which halves to 1, and 2^4 + 1
            // = 17, so it passes; 9 has its top bit at 3, which stays 3, so it fails although 2^3
            // + 1 = 9.
            if (mark <= 1 && FermatLucas(result) == number)
                return true;

            return false;
        }
        /// <summary>
        /// Determines if a number is Fermat.
        /// </summary>
        /// <param name="number">The number to determine if Fermat or not.</param>
        /// <returns>If conclusive returns true, else false.</returns>
        public static bool IsFermatLucas(BigInteger number)
        {
            BigInteger nextValue;
            long msb;
            // Zero is reported true here, while IsFermat and IsMersenne reject it.
            if (number == 0)
                return true;

            msb = BigInteger.Msb(number);
            nextValue = FermatLucas(msb);

            // Any number equal to 2^k + 1 for its own top bit k passes, with no limit on k, so 9
            // is accepted.
            if (nextValue == number)
                return true;

            return false;
        }
        /// <summary>
        /// Determines if a number is Mersenne.
        /// </summary>
        /// <param name="number">The number to determine.</param>
        /// <returns>If conclusive returns true, else false.</returns>
        public static bool IsMersenne(BigInteger number)
        {
            BigInteger nextValue;
            long msb;
            if (number == 0)
                return false;

            msb = BigInteger.Msb(number);
            // A value 2^k - 1 has its top bit at k - 1, hence Msb + 1. 7 has its top bit at 2 and
            // 2^3 - 1 = 7, so it passes; 6 also maps to 7 and fails.
            nextValue = Mersenne(msb + 1);

            if (nextValue == number)
                return true;

            return false;
        }


        /// <summary>
        /// Value to factored: The Mersenne forumla is...
        ///			Value = (2 ^ nMersenne) - 1
        /// </summary>
        /// <returns> The value of a Mersenne Number.</returns>
        public static BigInteger Mersenne(long number)
        {
            // Subtracting 1 from setBit(number) leaves the low number bits set.
            return ((BigInteger.setBit(number)) - 1);
        }


        /// <summary>
        /// Order of Difference for number meeting Base-0.
        /// </summary>
        /// <param name="number">Typically 1.</param>
        /// <param name="Base">Usually 2 or greater.</param>
        /// <returns>
        /// The order is the last number to generate Base0 from Difference.
        /// </returns>
        public static BigInteger Order(string number, params object[] Base)
        {
            // Computes the multiplicative order of Base modulo number by repeated multiplication,
            // reducing only once the running product reaches number.
            BigInteger Solution = 1;
            BigInteger BigBase;
            // The cast parses the decimal text through the library's conversion from string.
            BigInteger MMBase = (BigInteger)number;

            //maximum solution
            BigInteger Amount, ModBase;
            // Only Base[0] is read, and a base below 2 is replaced by 2.
            if (Convert.ToInt64(Base[0]) < 2)
                BigBase = 2;
            else
                BigBase = new BigInteger(Convert.ToInt64(Base[0]));

            Amount = new BigInteger();
            ModBase = MMBase % BigBase;

            // A number divisible by the base returns 0 without looping; Factor treats that 0 as
            // "no order" for even inputs.
            if (ModBase > 0)
            {
                // Amount counts every multiplication, so it is the total exponent when the product
                // first returns to 1 modulo number. Amount == 0 keeps the loop from ending before
                // the first step, since Solution starts at 1. Trace 7, base 2: 1, 2, 4, 8 (Amount
                // 3), 8 mod 7 = 1, order 3.
                while ((Solution != 1 || Amount == 0) && Solution != 0)
                {
                    while (Solution < MMBase)
                    {
                        Solution *= BigBase;
                        Amount++;
                    }
                    Solution %= MMBase;
                    // For number 1 the first reduction gives 0 with no multiplication; Amount is
                    // forced to 1 and the loop ends on Solution == 0, so Order("1", 2) is 1.
                    if (Amount == 0)
                        Amount++;
                }
            }
            return Amount;
        }
        public static bool IsPowerOf2(BigInteger number)
        {
            long result;

            if (number == 0)
                return false;

            // A power of two equals the value built from its own top bit alone; 0 is excluded
            // first.
            result = BigInteger.Msb(number);

            return BigInteger.setBit(result) == number;
        }

        /// <summary>
        /// Exclusive or inclusive/exclusive sequences of bit adjustments for 2-chains.
        /// </summary>
        /// <param name="args">
        /// Optional arguments as order are...
        /// 0 For calc length, 1 For inclusive == true, 2 For exclusive == true, 3 For ordered or not == true.
        /// </param>
        /// <returns>
        /// A ordered or non-ordered by value
        /// inclusive or exclusive (and inclusive & exclusive too)
        /// 2-chain.
        /// </returns>
        public Object[] baseA2(string P1, string P2, params object[] args)
        {
            Object[] ArrList = new Object[1];
            long calcLength = 1;
            bool inclusive = false;
            bool exclusive = false;
            bool cBool = false;
            // The optional arguments, in order, are the multiplier (default 1), inclusive,
            // exclusive and ordered. Missing ones keep their defaults, and each value is
            // converted, so text such as "1" or "true" works.
            if (args.Length >= 1)
                calcLength = (Convert.ToInt64(args[0]));
            if (args.Length >= 2)
                inclusive = Convert.ToBoolean(args[1]);
            if (args.Length >= 3)
                exclusive = Convert.ToBoolean(args[2]);
            if (args.Length >= 4)
                cBool = Convert.ToBoolean(args[3]);

            // ordered picks OrderedSeq, otherwise NonOrderedSeq; inclusive and exclusive are
            // passed on as the numeric-output and array-output flags.
            if (cBool)
            {
                // With inclusive set, the sequence method's own array is returned directly
                // whatever exclusive is. The else binds to the inner if, so inclusive false falls
                // through.
                if (inclusive)
                    if (exclusive)
                        return OrderedSeq(Convert.ToInt64(P1), Convert.ToInt64(P2), calcLength, inclusive, exclusive);
                    else
                        return OrderedSeq(Convert.ToInt64(P1), Convert.ToInt64(P2), calcLength, inclusive, exclusive);
                // With inclusive false the sequence method puts its power-of-two sum in element 0,
                // and only its decimal text is returned in a one-element array.
                ArrList[0] = (((BigInteger)OrderedSeq(Convert.ToInt64(P1), Convert.ToInt64(P2), calcLength, inclusive, exclusive)[0])).ToString();
            }
            else
            {
                if (inclusive)
                {
                    if (exclusive)
                        return NonOrderedSeq(Convert.ToInt64(P1), Convert.ToInt64(P2), calcLength, inclusive, exclusive);
                    else
                        return NonOrderedSeq(Convert.ToInt64(P1), Convert.ToInt64(P2), calcLength, inclusive, exclusive);
                }
                else
                    ArrList[0] = (((BigInteger)NonOrderedSeq(Convert.ToInt64(P1), Convert.ToInt64(P2), calcLength, inclusive, exclusive)[0])).ToString();
            }

            return ArrList;
        }

        public Object baseSequenceTime(string pBase1, string pBase2, bool ordered)
        {
            Time time = new Time();
            NumberTheory nt = new NumberTheory();
            // Times baseA2 with multiplier "1" and numeric output off, so the timed call yields
            // the decimal text of the sum, from OrderedSeq when ordered is true.
            return time.TimeMethodBig(new Time.Func<string, Object[], Object[]>(nt.baseA2), pBase1, pBase2, new Object[] { "1", false, false, ordered });
        }
        /// <summary>
        /// Bits on issue: refering to the anzalhl of Zahlbits with the Base2(a)[Base1, Base2].
        /// </summary>
        public BigInteger bitsOn(string pBase1, string pBase2)
        {

            BigInteger result1 = 0;
            BigInteger PrimeBase = new BigInteger(pBase1);
            BigInteger PrimeBase2 = new BigInteger(pBase2);

            // This is the number of entries the sequence methods produce: p2 when p1 is 1, else
            // (p1 - 1)(p2 - 1)/2 + 1. For 3 and 5 it is 2*4/2 + 1 = 5, matching NonOrderedSeq's
            // exponents 7, 4, 1, 2 and 0.
            if (PrimeBase == 1)
                result1 = PrimeBase2;
            else
                result1 = ((PrimeBase - 1) * (PrimeBase2 - 1) / 2 + 1);

            return result1;
        }
        public string HL(string pMod, string iMod, string nMod)
        {
            //pMod = (PrimeBase * PrimeBase2);
            //nMod = "0 < nMod <= iMod";
            //iMod = see "iMod(string pBase1, string pBase2)"
            string result = "";

            // Returns "H" when TF accepts the three values and an empty string otherwise.
            if (TF(pMod, iMod, nMod))
                result = "H";

            return result;
        }
        /// <summary>
        /// a)[p;i;n] = L=>((p - 1) mod i = 0) 
        /// 
        /// = (p - 1(mod i)) + 1
        /// 
        /// = (i - (((((p - 1) mod i) + 1) - 1) / i) * i) mod (((p - 1) mod i) + 1) --or-
        ///		(i - ((((p - 1) mod i) * ((p - 1) / i - 1) / i)) * i) mod ((p - 1) mod i)
        /// </summary>
        /// <param name="pBase1">Prime Base</param>
        /// <param name="pBase2">Sometimes "p * p2" or the p-mod.</param>
        /// <returns>
        /// (Base1 - 1) mod (Base2 mod Base1)
        /// 
        /// Where if the remainder = 0; return 0
        /// </returns>
        public BigInteger iMod(string pBase1, string pBase2)
        {
            // pModB1 is p - 1 and pModB2 is p - (p2 mod p), which lies in 1 .. p for positive p,
            // so the modulus below is never zero.
            BigInteger pModB1 = new BigInteger(pBase1);
            pModB1--;
            BigInteger pModB2 = new BigInteger(pBase1);
            pModB2 -= (new BigInteger(pBase2) % new BigInteger(pBase1));
            //Can't compare return zero.
            if (pModB1 % pModB2 == 0)
                return 0;
            // pMod is nonzero here because exact division already returned 0. The quotient
            // pModByImod is raised to 1 when zero so that it can divide.
            BigInteger pMod = pModB1 % pModB2;
            BigInteger pModByImod = pModB1 / pModB2;
            if (pModByImod == 0)
                pModByImod = 1;
            // Trace p 7, p2 3: pModB1 6, pModB2 4, pMod 2, quotient 1. Then step1 = (6 - 0)/3 - 1
            // = 1, step2 = step3 = 1, and the result is (4 - 1) mod 2 = 1.
            BigInteger pModStep1 = (pModB1 - (pModByImod - 1)) / (pMod + 1) - 1;
            BigInteger pModStep2 = pModStep1 / pModByImod * pModByImod;
            BigInteger pModStep3 = pModStep2 / pModByImod;

            return ((pModB2 - pModStep3) % pMod);
        }
        /// <param name="pMod">p * p2</param>
        /// <param name="pBase1">The base of which determines the bit length for the allowable p2-odd.</param>
        public BigInteger pBase2(string pMod,  string pBase1, params object[] args)
        {
            // n starts at the library's PrimeIndex of pBase1, which must fit in an int. An extra
            // argument replaces it when its magnitude is at least as large, so a caller can resume
            // further along.
            long n = BigInteger.PrimeIndex(Convert.ToInt32(pBase1));
            BigInteger wMod;
            BigInteger primeBase = new BigInteger(pBase1);
            wMod = new BigInteger();

            if (args.Length >= 1)
                if (Math.Abs(n) <= Math.Abs(Convert.ToInt64(args[0])))
                    n = Convert.ToInt64(args[0]);

            // The search starts at the next index and returns the first Prime(index) whose
            // remainder modulo pBase1 is pMod + 1, so pMod(pBase1, result) gives back pMod. Once
            // the index reaches 9000, that prime is returned whatever its remainder.
            wMod = BigInteger.Prime(Convert.ToInt32(n+=1));

            while (wMod % primeBase != (new BigInteger(pMod)) + 1 && n < 9000)
                wMod = BigInteger.Prime(Convert.ToInt32(n+=1));


            return wMod;
        }

        /// <summary>
        /// The first numBases primes that pBase2 finds from index on. Each search starts at the
        /// index of the base found before it.
        /// </summary>
        public BigInteger[] pMod_Bases(string pMod, string pBase1, long numBases, string index)
        {
            BigInteger[] bases = new BigInteger[numBases];
            for (long i = 0; i < numBases; i++)
            {
                // The index travels as text and pBase2 converts it. Each found base's PrimeIndex
                // becomes the next start, so later bases come from higher indexes.
                bases[i] = pBase2(pMod, pBase1, index);
                index = BigInteger.PrimeIndex(bases[i]).ToString();
            }

            return bases;
        }

        /// <summary>
        /// Each base from pMod_Bases in column 0 and its sequence length, bitsOn(pBase1, base), in
        /// column 1, both as text.
        /// </summary>
        public Object[,] pModLen_Bases(string pMod, string pBase1, long numBases, string index)
        {
            BigInteger[] bases = pMod_Bases(pMod, pBase1, numBases, index);
            Object[,] retn = new Object[numBases, 2];
            for (long i = 0; i < numBases; i++)
            {
                retn[i, 0] = bases[i].ToString();
                // Column 1 is bitsOn with pBase1 first, (pBase1 - 1)(base - 1)/2 + 1, as text.
                retn[i, 1] = bitsOn(pBase1, bases[i].ToString()).ToString();
            }

            return retn;
        }

        /// <summary>
        /// p-mod of the two bases: (p2 mod p) - 1.
        /// </summary>
        /// <returns>
        /// A mod p primitive eq.
        /// </returns>
        public BigInteger pMod(string pBase1, string pBase2)
        {
            BigInteger PrimeBase = new BigInteger(pBase1);
            BigInteger PrimeBase2 = new BigInteger(pBase2);

            // For 3 and 5: 5 mod 3 = 2, minus 1 gives 1. A p2 that is a multiple of p gives -1.
            return (PrimeBase2 % PrimeBase - 1);
        }

        /// <summary>
        /// Either a legendre sequence or the wMod series of series comes to this.
        /// </summary>
        /// <param name="pMod">From Prime = prime * prime2 - 1; sans -1.</param>
        public Object[,] pModiMod(long pMod)
        {
            int row;
            Object[,] newArr;
            NumberTheory num;
            // Row r is to hold the iMod value r, the prime and its matching base2 in columns 0 to
            // 2.
            newArr = new Object[pMod, 4];
            // Rows whose index shares a factor with pMod + 1 are pre-filled with "", so they count
            // as done and are never assigned. Row 0 is left for the search.
            for (int i = 1; i < pMod; i++)
                if (BigInteger.Gcd(new BigInteger(pMod + 1), new BigInteger(i)) != 1)
                    newArr[i, 0] = "";

            // The prime walk starts at the index of pMod + 2, and any sign from PrimeIndex is
            // dropped.
            long indexBase = BigInteger.PrimeIndex(new BigInteger(pMod + 2));

            if (indexBase < 0)
                indexBase = -indexBase;

            num = new NumberTheory();
            // Up to 3001 consecutive primes are tried. For each, pBase2 finds a partner base2
            // whose remainder modulo the prime is pMod + 1, and iMod of the pair chooses the row.
            for (int wMod = 0; wMod <= 3000; wMod++)
            {
                BigInteger prime = BigInteger.Prime((int)(indexBase + wMod));
                BigInteger base2 = num.pBase2(pMod.ToString(), prime.ToString());
                BigInteger base2test = num.iMod(prime.ToString(), base2.ToString());
                if (base2test < pMod)
                {
                    row = Convert.ToInt32(base2test.ToString());
                    // factOf is the prime minus base2's remainder, normally prime - pMod - 1. A
                    // row is filled only by the first pair whose (prime - 1) mod factOf equals
                    // pMod.
                    BigInteger factOf = (prime - base2 % prime);
                    BigInteger base2test2 = ((prime - 1) % factOf);
                    if (newArr[row,0] == null && base2test2 == pMod)
                    {
                        newArr[row, 0] = Convert.ToInt64(base2test.ToString());
                        newArr[row, 1] = Convert.ToInt64(prime.ToString());
                        newArr[row, 2] = Convert.ToInt64(base2.ToString());
                        
                    }

                    // The search stops early once no row is null, meaning every row is filled or
                    // pre-marked.
                    int iArr;
                    for (iArr = 0; iArr < pMod; iArr++)
                        if (newArr[iArr, 0] == null)
                            break;
                    if (iArr == pMod)
                        break;
                }
            }

            return newArr;
        }

        /// <summary>
        /// Note: U-Chains must be figured out, so use the resulting 2-chain by the mod p == the mod.
        /// So nMod must = mod p = 2-chain value.
        /// </summary>
        /// <param name="pMod">A set string of meausrement...</param>
        /// <param name="pBase1">The anticipated bit of the sequence...</param>
        /// <param name="pBase2">The anticipated sequence starting at which nemonic...</param>
        /// <returns>
        /// A simplified truth value for a reordered diminished 2-chain at nMod.
        /// </returns>
        public Object[] nModSequence(string pMod, string pBase1, string pBase2)
        {
            Object[] ArrIn = new Object[System.Convert.ToInt32(pMod) - 1];
            Object[] ArrSave = pBaseLengthSegment(pBase1, pBase2);

            // Entry k is ArrSave[k + 1] - ArrSave[k], so the pMod - 1 differences read the first
            // pMod entries of pBaseLengthSegment.
            for (long i = 1; i <= (System.Convert.ToInt32(pMod) - 1); i++)
                ArrIn[i - 1] = System.Convert.ToInt32(ArrSave[i]) - System.Convert.ToInt32(ArrSave[i - 1]);

            return ArrIn;
        }

        /// <param name="pMod">p mod; (p * p2)</param>
        /// <param name="iMod">i mod; (p - 1) mod (p2 mod p)</param>
        /// <param name="nMod">n mod; (1 ot iMod)</param>
        public bool TF(string pMod, string iMod, string nMod)
        {
            bool result = false;
            BigInteger pMod1 = new BigInteger(pMod);
            BigInteger iMod1 = new BigInteger(iMod);
            BigInteger nMod1 = new BigInteger(nMod);

            // pMod2p2 is half of pMod, rounded down; iMod and nMod above it are reflected before
            // testing, and a gcd above 1 returns false first.
            BigInteger pMod2p2 = pMod1 / 2;
            //pMod * pMod2 + 1 mod iMod != 1
            if (BigInteger.Gcd(pMod1 + 1, iMod1) != 1)
                return result;

            // The four range checks exclude each other, so fq_HL runs at most once. Reflection
            // maps iMod to pMod + 1 - iMod and nMod to pMod - nMod; with pMod 10, iMod 7 becomes 4
            // and nMod 8 becomes 2.
            if (iMod1 <= pMod2p2 && nMod1 <= pMod2p2)
            {
                //legendre first
                if (fq_HL(pMod, iMod, nMod) == true)
                    return true;
            }
            if (iMod1 > pMod2p2 && nMod1 <= pMod2p2)
            {
                //legendre second
                if (fq_HL(pMod, (pMod1 + 1 - iMod1).ToString(), nMod) == true)
                    return true;
            }
            if (iMod1 > pMod2p2 && nMod1 > pMod2p2)
            {
                //legendre third
                if (fq_HL(pMod, (pMod1 + 1 - iMod1).ToString(), (pMod1 - nMod1).ToString()) == true)
                    return true;
            }
            if (iMod1 <= pMod2p2 && nMod1 > pMod2p2)
            {
                //legendre fourth
                if (fq_HL(pMod, iMod, (pMod1 - nMod1).ToString()) == true)
                    return true;
            }

            return result;
        }

        public BigInteger SeqBase(string pBase1_index, string pBase1, string pBase2)
        {
            // Step count for one index: the integer part minus the remainder part. For p1 3 and p2
            // 5 this is 2 - 1 = 1 at index 1 and 2 - 0 = 2 at index 2.
            return SeqIntegerPart(pBase1_index, pBase1, pBase2) - SeqRemainderPart(pBase1_index, pBase1, pBase2);
        }
        public BigInteger SeqIntegerPart(string pBase1_index, string pBase1, string pBase2)
        {
            BigInteger nMod = new BigInteger(pBase1_index);
            BigInteger pMod = new BigInteger(pBase1);
            BigInteger pMod2 = new BigInteger(pBase2);
            BigInteger powerOut = new BigInteger();
            BigInteger step1, step2, step3;

            // step3 is the last index, p1 - 1, or 1 when p1 is 1. Every index n gets n *
            // (floor(p2/p1) + 1) except the last, which gets n * floor(p2/p1). For 3 and 5, index
            // 1 gives 2 and index 2 gives 2.
            if (pMod == 1)
                step3 = 1;
            else
                step3 = pMod - 1;
            // The cast parses pBase1 again, so the divisor equals pMod.
            step1 = pMod2 / (BigInteger)pBase1;
            step2 = step1 + 1;
            powerOut = (nMod * step2);
            if (nMod == step3)
                powerOut = (nMod * step1);

            return powerOut;
        }

        public BigInteger SeqRemainderPart(string pBase1_index, string pBase1, string pBase2)
        {
            BigInteger nMod = new BigInteger(pBase1_index);
            BigInteger pMod = new BigInteger(pBase1);
            BigInteger pMod2 = new BigInteger(pBase2);
            BigInteger wMod = new BigInteger();
            BigInteger jModa, jModb, kMod, iMod, Mark, nRange, nRMax, nIMod, arr;
            long nMod0;

            // Indexes outside 1 .. p1 - 1 give 0, except that p1 = 1 accepts any positive index.
            if (nMod <= 0 || (nMod > pMod - 1 && pMod != 1))
                return 0;

            // jModa = p1 - (p2 mod p1) lies in 1 .. p1. iMod, (p1 - 1) mod jModa, is the number of
            // loop steps, and arr, floor((p1 - 1)/jModa) with a minimum of 1, is the width of each
            // window.
            jModa = pMod - (pMod2 % pMod);
            iMod = (pMod - 1) % jModa;
            jModb = jModa - iMod;

            arr = (pMod - 1) / (jModa);

            if (arr == 0)
                arr = 1;
            // nRange and nIMod = (nRange - 1)/arr set the first window start. Mark is the gap
            // between windows, and Mark2, one larger, is used at steps where TF accepts (iMod,
            // kMod, step).
            nRange = (pMod - 1 - (arr - 1)) / (1 + iMod);
            nRMax = (nRange - 1) / arr * arr + 1; //upper limit
            // The local iMod shadows the method of that name, so the method is reached through
            // this.
            kMod = this.iMod(pBase1, pBase2);

            nIMod = (nRange - 1) / arr;
            Mark = new BigInteger();
            BigInteger Mark2;
            if (iMod != 0)
                Mark = (jModa - nIMod) / iMod;
            BigInteger MarkMax;
            MarkMax = Mark;
            Mark2 = Mark + 1;

            BigInteger wModVal, valStack1, wModValStack1, wModValStack2, valStack3, wModValStack3;
            valStack1 = new BigInteger();

            wModVal = new BigInteger();

            wModValStack1 = new BigInteger();

            wModValStack2 = new BigInteger();

            valStack3 = new BigInteger();

            // The default result is p1/arr, plus 1 when nMod is not a multiple of arr, and it is
            // returned less 1. Trace 3 and 5: jModa 1, iMod 0, arr 2, so the loop never runs;
            // index 1 gives 2, returned as 1, and index 2 gives 1, returned as 0.
            wMod = pMod / arr;
            if (nMod % arr > 0)
                wMod++;

            // Each step moves the window start, first to nIMod and then by Mark. The window runs
            // from valStack1 = start*arr + step up to valStack1 + arr.
            for (nMod0 = 1; nMod0 <= iMod; nMod0++)
            {
                wModValStack2 = wModValStack1;
                if (nMod0 == 1)
                    wModValStack1 = nIMod;
                else
                    wModValStack1 = wModVal + Mark;
                wModVal = wModValStack1;

                Mark = MarkMax;
                if (TF(iMod.ToString(), kMod.ToString(), nMod0.ToString()))
                    Mark = Mark2;

                valStack1 = wModValStack1 * arr + nMod0;
                valStack3 = valStack1 + arr;
                // nMod inside the window returns the start itself. The post-increment changes only
                // the local and not the returned copy.
                if ((nMod >= valStack1) && (nMod <= valStack3))
                {
                    //returns floor(x)
                    wModValStack3 = wModValStack1++;
                    wMod = wModValStack3;
                    return wModValStack3;
                }
                // An index below the first window returns the default less 1.
                if ((nMod < valStack1) && (nMod0 <= 1))
                    return wMod - 1;
                // Past the last window on the final step, the count grows by whole windows, (nMod
                // - valStack3)/arr + 1, and is returned when a partial window remains.
                if ((nMod > valStack3) && (new BigInteger(nMod0) == iMod))
                {
                    wMod = wModValStack1 + (nMod - valStack3) / arr + 1;
                    if ((nMod - valStack3) % arr > 0)
                        return wMod;
                }

                // Below a later window the previous start is restored, the count is rebuilt from
                // the window before it, and the count less 1 is returned.
                if (nMod < valStack1)
                {
                    wModValStack1 = wModValStack2;
                    wModVal = wModValStack1;
                    Mark = MarkMax;
                    if (TF(iMod.ToString(), kMod.ToString(), nMod0.ToString()))
                        Mark = Mark2;
                    valStack1 = wModValStack1 * arr + nMod0 - 1;
                    valStack3 = valStack1 + arr;
                    wMod = wModValStack1 + (nMod - valStack3) / arr + 1;
                    if ((nMod - valStack3) % arr > 0)
                        wMod++;
                    return wMod - 1;
                }
            }

            return wMod - 1;
        }

        /// <summary>
        /// Returns number's divisors other than 1 in descending order, one per row with 1 in column
        /// 1; 12 gives 12, 6, 4, 3, 2 and 9 gives 9, 3. Divisors up to the square root are built
        /// from the Factor table, and the rest are number divided by them.
        /// </summary>
        public Object[,] Combination(long number) {
            NumberTheory numberTheory = new NumberTheory();
            Object[,] newArr = numberTheory.Factor(number.ToString());
            long[] ArrFactor = new long[0] { };
            long[] ArrFactor2;
            long[,] ArrFactor3 = new long[0, 0] { };
            long[,] ArrFactor4;
            long j, k, l, n;
            long arrLen = 0,
                 i,
                 z = 0,
                 factorLimit = (long)Math.Sqrt(number);

            // ArrFactor keeps, ascending, every divisor above 1 and at most floor(sqrt(number))
            // built from the primes handled so far; arrLen is its length.
            for (i = 0; i <= newArr.GetUpperBound(0); i++)
            {
                for (j = 0; j <= Convert.ToInt64(newArr[i, 1]) - 1; j++) {
                    // A power beyond the limit ends this prime's loop. Math.Pow works in double,
                    // and results are converted back to long.
                    if (Math.Pow(Convert.ToInt64(newArr[i, 0]), j + 1) > factorLimit)
                        break;
                    int arrmark = 0;
                    // The first prime's powers are appended directly, since they arrive in
                    // increasing order into an empty list.
                    if (i == 0)
                    {
                        ArrFactor2 = new long[ArrFactor.GetLength(0)];
                        for (k = 0; k <= ArrFactor.GetUpperBound(0); k++)
                            ArrFactor2[k] = ArrFactor[k];
                        ArrFactor = new long[ArrFactor2.GetLength(0) + 1];
                        for (k = 0; k <= ArrFactor2.GetUpperBound(0); k++)
                            ArrFactor[k] = ArrFactor2[k];
                        ArrFactor[arrLen] = Convert.ToInt64(Math.Pow(Convert.ToInt64(newArr[i, 0]), j + 1));
                        
                        arrLen++;
                    }
                    else {
                        ArrFactor4 = new long[ArrFactor3.GetLength(0), ArrFactor3.GetLength(1)];
                        for (k = 0; k <= ArrFactor3.GetUpperBound(0); k++)
                            for (l = 0; l <= ArrFactor3.GetUpperBound(1); l++)
                                ArrFactor4[k, l] = ArrFactor3[k, l];

                        // ArrFactor3 gains a row and is reshaped to j + 1 columns. Column j holds
                        // p^(j+1) in row 0 and, below it, that power times the existing divisors.
                        ArrFactor3 = new long[ArrFactor4.GetLength(0) + 1, j + 1];
                        for (k = 0; k <= ArrFactor4.GetUpperBound(0); k++)
                            for (l = 0; l <= ArrFactor4.GetUpperBound(1); l++)
                                ArrFactor3[k, l] = ArrFactor4[k, l];

                        ArrFactor3[arrmark, j] = Convert.ToInt64(Math.Pow(Convert.ToInt64(newArr[i, 0]), j + 1)); //Pow((Base),(Power Indexal))';'(BaseIterpower)'&'Product

                        // ArrFactor is ascending, so the first product over the limit ends the
                        // scan; arrmark counts the products kept.
                        for (k = 0; k <= arrLen - 1; k++)
                            if (ArrFactor3[0, j] * ArrFactor[k] <= factorLimit) {
                                arrmark++;
                                ArrFactor3[arrmark, j] = ArrFactor3[0, j] * ArrFactor[k]; //0'Smallest Power' * [i'Large Long value based on the number of Base Powers']
                            }
                            else
                                break;
                    }
                }
                // Every nonzero cell of ArrFactor3, column by column, is inserted into ArrFactor:
                // the array grows by one and larger entries shift right until the value's place is
                // found. A zero cell ends its column, since columns fill from the top.
                if ((ArrFactor3 != null) && (ArrFactor3.Length != 0)) {
                    for (j = 0; j <= ArrFactor3.GetUpperBound(1); j++) {
                        for (k = 0; k <= ArrFactor3.GetUpperBound(0); k++) {
                            if ((ArrFactor3 != null) && (ArrFactor3.Length != 0) && (ArrFactor3[k, j] != 0)) {
                                ArrFactor2 = new long[ArrFactor.GetLength(0)];
                                for (n = 0; n <= ArrFactor.GetUpperBound(0); n++)
                                    ArrFactor2[n] = ArrFactor[n];

                                ArrFactor = new long[ArrFactor2.GetLength(0) + 1];
                                for (n = 0; n <= ArrFactor2.GetUpperBound(0); n++)
                                    ArrFactor[n] = ArrFactor2[n];

                                for (n = ArrFactor.GetUpperBound(0); n >= i; n--) {
                                    if (ArrFactor3[k, j] >= ArrFactor[n - 1])
                                        break;
                                    ArrFactor[n] = ArrFactor[n - 1];
                                }

                                ArrFactor[n] = ArrFactor3[k, j];
                                arrLen++;

                            }
                            else
                                break;
                        }
                    }
                }
                // ArrFactor3 is reset to a zero column sized to ArrFactor before the next prime,
                // so old products are not inserted twice.
                ArrFactor3 = new long[ArrFactor.GetUpperBound(0) + 1, 1];
            }

            // z drops one row for perfect squares, whose root would appear both as a small divisor
            // and as number / root; for 9 both writes land on the same row.
            if (Math.Pow(factorLimit, 2) == number && number > 1)
                z = 1;
            // For 1, the table [1, 1] adds the divisor 1, so arrLen is cleared and only the row
            // [1, 1] remains.
            if (number == 1)
                arrLen = 0;
            // Row 0 is number, rows 1 .. arrLen are number / ArrFactor[i - 1] in descending order,
            // and the rest take ArrFactor from the bottom up. Trace 12: ArrFactor [2, 3], giving
            // rows 12, 6, 4, 3, 2.
            Object[,] retn = new Object[2 * arrLen + 1 - z, 2];
            retn[0, 0] = number;
            retn[0, 1] = 1;

            if (number > 1) {
                for (i = 1; i <= arrLen; i++) {
                    // The cast unboxes the long stored in row 0 just above.
                    retn[i, 0] = (Int64)retn[0, 0] / ArrFactor[i - 1];
                    retn[i, 1] = 1;
                }
                for (i = 0; i <= arrLen - 1; i++) {
                    retn[2 * arrLen - z - i, 0] = ArrFactor[i];
                    retn[2 * arrLen - z - i, 1] = 1;

                }
            }
            return retn;
        }
        /// <summary>
        /// Mersenne to 
        /// </summary>
        public Object[,] FermatLucas2Euler(long number)
        {
            NumberTheory numberTheory = new NumberTheory();
            // Works on the divisor rows of 2 * number from Mersenne2Euler, whose row 0 is 2 *
            // number itself.
            Object[,] newArr = numberTheory.Mersenne2Euler(2 * number);
            Object[,] retn = new Object[0, 0], retn2;
            long j, k, l;
            long newTestNum = (long)newArr[0, 0];
            long mark = 0;
            // mark counts the factors of 2 in 2 * number, and newTestNum becomes that whole power
            // of two.
            while (newTestNum % 2 == 0)
            {
                newTestNum /= 2;
                mark++;
            }
            newTestNum = (long)Math.Pow(2, mark);
            for (j = 0; j <= newArr.GetUpperBound(0); j++)
            {
                // Only divisors divisible by that power are kept, in their order and with their
                // column 1 counts. For number 3 the divisors of 6 are 6, 3, 2, and 6 and 2 are
                // kept.
                if ((long)newArr[j, 0] % newTestNum == 0)
                {
                    // The result starts as a 0 by 0 array and is regrown one row at a time by
                    // copying.
                    if ((retn == null) || (retn.Length == 0))
                        retn = new Object[1, 2];
                    else
                    {
                        retn2 = new Object[retn.GetLength(0), retn.GetLength(1)];
                        for (k = 0; k <= retn.GetUpperBound(0); k++)
                            for (l = 0; l <= retn.GetUpperBound(1); l++)
                                retn2[k, l] = retn[k, l];

                        retn = new Object[retn2.GetLength(0) + 1, retn2.GetLength(1)];
                        for (k = 0; k <= retn2.GetUpperBound(0); k++)
                            for (l = 0; l <= retn2.GetUpperBound(1); l++)
                                retn[k, l] = retn2[k, l];
                    }
                    retn[retn.GetUpperBound(0), 0] = newArr[j, 0];
                    retn[retn.GetUpperBound(0), 1] = newArr[j, 1];
                }
            }

            return retn;
        }

        public static object[] Germain_i(long n, string e, string i, long t) {
            BigInteger q = new BigInteger(e);
            BigInteger s = new BigInteger(i);
            Stopwatch sw = null;
            // A time limit of zero or less becomes 1000 ms.
            if (t <= 0)
                t = 1000;

            object[] retn = new object[3];
            // When q is 1 or prime nothing is searched, and [n, e, 0] is returned with e as given.
            if (q != 1) {
                if (!BigInteger.IsPrime(q)) {
                    long factor = 1;
                    if (s == 0)
                        s = 1;
                    // For odd n the step is 2 and s is made even, so only even s values are tried;
                    // a start of 0 becomes 1 first.
                    if (BigInteger.IsBitSet(n, 0)) {
                        factor = 2;
                        if (BigInteger.IsBitSet(s, 0))
                            s++;
                    }
                    sw = System.Diagnostics.Stopwatch.StartNew();
                    // The search looks for q = (s*n + 1)(r*n + 1). With w = (q - 1)/n this means w
                    // = r(s*n + 1) + s, so w mod (s*n + 1) equals s exactly at a factor.
                    BigInteger w = (q - 1) / n;
                    // s is bounded by the integer square root of w as well as by the time limit.
                    BigInteger maxI = BigInteger.IntegerSqrt(w);
                    while ((w % (s * n + 1) != s) && sw.ElapsedMilliseconds < t && s <= maxI)
                        s += factor;
                    sw.Stop();
                    // A hit returns the factor s*n + 1, its cofactor n*(w - s)/(s*n + 1) + 1, and
                    // s. Trace q 91, n 3, start 0: s becomes 2, w = 30, 30 mod 7 = 2, giving [7,
                    // 13, 2].
                    if (w % (s * n + 1) == s) {
                        retn[0] = s * n + 1;
                        retn[1] = (n * (w - s) / (s * n + 1) + 1);
                        retn[2] = s;
                    }
                    else {
                        // A timeout before the bound returns [n, n*w + 1, s], so s can seed a
                        // later call; exhausting the bound returns the same with s = 0.
                        if (s <= maxI) {
                            retn[0] = n;
                            retn[1] = n * w + 1;
                            retn[2] = s;
                            return retn;
                        }
                        else {
                            retn[0] = n;
                            retn[1] = n * w + 1;
                            retn[2] = 0;
                        }
                    }
                }
                else {
                    retn[0] = n;
                    retn[1] = e;
                    retn[2] = 0;
                }
            }
            else {
                retn[0] = n;
                retn[1] = e;
                retn[2] = 0;
            }
            return retn;
        }

        public static object[] Germain(long number)
        {
            BigInteger[] tempN = new BigInteger[1];
            Object[] theN;
            // phiMul = (Euler(number) - 1)/number is split as pd_Full * number + pd, with pd its
            // remainder modulo number.
            BigInteger phiMul = (Euler(number) - 1) / number,
                       pd = phiMul % number,
                       pd_Full = (phiMul - pd) / number;

            BigInteger q2 = 0,
                       pNum,
                       q2Half,
                       qProd,
                       nextN;

            BigInteger iMaxFac;
            BigInteger m,
                       i;


            #region First Index Factor Type

            BigInteger[] ArrSave;
            // A prime Euler(number) skips the search, and the only output is phiMul * number + 1.
            if (!BigInteger.IsPrime(Euler(number)))
            {
                m = 1;
                i = 1;
                // i tries cofactor values directly in steps of m, while iMaxFac is the t of the
                // quadratic step below, starting at the integer square root of 4 * pd_Full divided
                // by number.
                iMaxFac = (BigInteger.IntegerSqrt(new BigInteger(4) * pd_Full) / number); //iMax For i;
                // For odd number both counters start at 2 and step by 2. iMaxFac is bumped to
                // pd_Full's parity, so pd_Full - iMaxFac stays even as it advances.
                if (BigInteger.IsBitSet(number, 0))
                {
                    m = 2;
                    i = 2;
                    if (BigInteger.IsBitSet(pd_Full, 0) ^ (BigInteger.IsBitSet(iMaxFac, 0)))
                        iMaxFac++; //to q max factor and maybe to q2.;
                }
                #endregion

                do
                {

                    // A factor i*number + 1 of phiMul*number + 1 shows as (phiMul - i) being a
                    // multiple of it. If the value is (i*n + 1)(r*n + 1), then phiMul = i*r*n + i
                    // + r and phiMul - i = r(i*n + 1), so phiMul becomes r. Since i starts at 1 or
                    // 2, this test can succeed from the first pass only for odd number.
                    if (i > 1 && (phiMul - i) % (i * number + 1) == 0)
                    {

                        // The found value goes into tempN's last slot and the array grows by one,
                        // so a free slot is always left for the remaining phiMul.
                        ArrSave = new BigInteger[tempN.GetLength(0)];
                        for (int q = 0; q <= tempN.GetUpperBound(0); q++)
                            ArrSave[q] = tempN[q];
                        ArrSave[ArrSave.GetUpperBound(0)] = i;
                        tempN = new BigInteger[ArrSave.GetLength(0) + 1];
                        for (int q = 0; q <= ArrSave.GetUpperBound(0); q++)
                            tempN[q] = ArrSave[q];
                        phiMul = (phiMul - i) / (i * number + 1);
                        pd = (phiMul % number);    //where the remainder of the sequence appears after adding key i.
                        pd_Full = (phiMul - pd) / number;
                        // The search stops as soon as the remaining cofactor phiMul * number + 1
                        // is prime.
                        if (BigInteger.IsPrime(phiMul * number + 1))
                            break;
                        iMaxFac = (BigInteger.IntegerSqrt(new BigInteger(4) * pd_Full) / number); //iMax For i;
                        if (BigInteger.IsBitSet(number, 0)) {
                            if (BigInteger.IsBitSet(pd_Full, 0) ^ (BigInteger.IsBitSet(iMaxFac, 0)))
                                iMaxFac++; //to q max factor and maybe to q2.;
                        }
                    }
                    else
                    {
                        // Two cofactor values a and b with a + b = t*number + pd have a*b =
                        // pd_Full - t. So with S = q2Half and P = pd_Full - t, they are (S ±
                        // sqrt(S^2 - 4P))/2, and t is raised until S^2 reaches 4P.
                        q2Half = iMaxFac * number + pd;
                        nextN = q2Half * q2Half;
                        pNum = (4 * (pd_Full - iMaxFac));

                        while (nextN < pNum)
                        {

                            iMaxFac += m;
                            q2Half = iMaxFac * number + pd;
                            nextN = q2Half * q2Half;
                            pNum = (4 * (pd_Full - iMaxFac));
                        }

                        qProd = nextN - pNum;
                        // q2 is the smaller root, taken with the integer square root. It is
                        // accepted only if it passes the same divisibility test as i.
                        q2 = (q2Half - BigInteger.IntegerSqrt(qProd)) / 2; //where the number q2 of the sequence appears after adding key i.

                        if (q2 != 0 && (phiMul - q2) % (q2 * number + 1) == 0)
                        {

                            ArrSave = new BigInteger[tempN.GetLength(0)];
                            for (int q = 0; q <= tempN.GetUpperBound(0); q++)
                                ArrSave[q] = tempN[q];
                            ArrSave[ArrSave.GetUpperBound(0)] = q2;
                            tempN = new BigInteger[ArrSave.GetLength(0) + 1];
                            for (int q = 0; q <= ArrSave.GetUpperBound(0); q++)
                                tempN[q] = ArrSave[q];
                            phiMul = (phiMul - q2) / (q2 * number + 1);
                            pd = (phiMul % number);    //where the remainder of the sequence appears after adding key i.
                            pd_Full = (phiMul - pd) / number;
                            if (BigInteger.IsPrime(phiMul * number + 1))
                                break;
                            // Setting i to q2 puts i past q2 after the step below, so the
                            // do-while, which runs while q2 > i, ends after this hit.
                            i = q2;
                        }

                        iMaxFac += m;
                    }

                    i += m;

                } while (q2 > i);

            }
            // The last slot takes the remaining phiMul, and each stored value k is returned as the
            // text of k*number + 1.
            tempN[tempN.GetUpperBound(0)] = phiMul;
            theN = new Object[tempN.GetLength(0)];
            for (int q = 0; q <= tempN.GetUpperBound(0); q++)
                theN[q] = ((tempN[q] * number) + 1).ToString();

            return theN;
        }
        /// <summary>
        /// Germain Factor:
        /// G = M or F * 2
        /// </summary>
        /// <param name="number">The exponent to the power of two.</param>
        /// <param name="odd">Use ^M, else ^F is used where False.</param>
        public Object[,] GermainFactor(long number, bool odd)
        {

            //Factor of Phi Order of 2...
            Object[,] newArr = Factor(number.ToString()), retn = new Object[0, 0], retn2;
            Object[,] newArr3;
            BigInteger order;
            long i,
                 j,
                 k,
                 l;

            // odd selects Mersenne2Euler's divisor table for number and otherwise
            // FermatLucas2Euler's. newArr holds the prime factors of number itself.
            if (odd)
                newArr3 = Mersenne2Euler(number);
            else
                newArr3 = FermatLucas2Euler(number);

            for (i = 0; i <= newArr.GetUpperBound(0); i++)
            {
                // Each prime p of number has its order of 2 computed; unless odd is set, only even
                // orders go on.
                order = Order(newArr[i, 0].ToString(), 2);

                if (order % 2 == 0 || odd)
                {
                    // A row [p, p's exponent, order] is appended for each divisor row equal to the
                    // order whose Euler value divided by p, in integer division, exceeds 1. The
                    // cast parses p back from its text.
                    for (j = 0; j <= newArr3.GetUpperBound(0); j++)
                        if ((long)newArr3[j, 0] == order)
                            if (Euler((long)newArr3[j, 0]) / (BigInteger)newArr[i, 0].ToString() > 1)
                            {
                                // The result starts 0 by 0 and grows one row at a time by copying.
                                if ((retn == null) || (retn.Length == 0))
                                    retn = new Object[1, 3];
                                else
                                {
                                    retn2 = new Object[retn.GetLength(0), retn.GetLength(1)];
                                    for (k = 0; k <= retn.GetUpperBound(0); k++)
                                        for (l = 0; l <= retn.GetUpperBound(1); l++)
                                            retn2[k, l] = retn[k, l];

                                    retn = new Object[retn2.GetLength(0) + 1, retn2.GetLength(1)];
                                    for (k = 0; k <= retn2.GetUpperBound(0); k++)
                                        for (l = 0; l <= retn2.GetUpperBound(1); l++)
                                            retn[k, l] = retn2[k, l];
                                }

                                retn[retn.GetUpperBound(0), 0] = newArr[i, 0];
                                retn[retn.GetUpperBound(0), 1] = newArr[i, 1];
                                retn[retn.GetUpperBound(0), 2] = newArr3[j, 0];
                            }
                }

            }
            return retn;
        }

        public object GermainTime(long number){
            Time time = new Time();
	
	        // Times the static Germain through Time.TimeMethodBig and returns its result.
	        return time.TimeMethodBig(new Time.Func<long, object>(Germain), number);
        }

        public object GermainTime_i(long number, string g, string i, long time)
        {
            Time time1 = new Time();

            // time is Germain_i's own search limit in milliseconds, separate from the timing done
            // by Time.
            return time1.TimeMethodBig(new Time.Func<long, string, long, object>(Germain_i), number, g, i, time);
        }
        /// <summary>
        /// Factor n of engineered mersenne number from Mersenne 
        /// and store into an array of 2 * factlen + 1 or as needed"
        /// Removes symettry MPrime prime-factors
        /// </summary>
        /// <param name="number">uhh Mersenne Prime number - 1</param>
        /// <returns>Object[ , ] (2Factored * Factored Length + 1)</returns>
        public Object[,] Mersenne2Euler(long number)
        {
            NumberTheory numberTheory = new NumberTheory();

            BigInteger order = new BigInteger();
            // newArr holds number's prime factors and retn its divisor rows from Combination,
            // descending, each with 1 in column 1.
            Object[,] newArr = numberTheory.Factor(number.ToString()),
                            retn = numberTheory.Combination(number);

            long i,
                 j;
            
            // When row 0 is 1 or less, the divisor table is returned untouched.
            if ((long)retn[0, 0] > 1){

                for (i = 0; i <= newArr.GetUpperBound(0); i++)
                {

                    // A divisor row equal to p's order of 2 gains p's exponent in column 1 when
                    // Euler(order) / p, in integer division, is exactly 1, that is when
                    // Euler(order) lies in p .. 2p - 1. p = 2 has order 0, which matches no row.
                    order = Order(newArr[i, 0].ToString(), 2);
                    for (j = 0; j <= retn.GetUpperBound(0); j++)
                        if ((long)retn[j, 0] == order)
                            if (Euler((long)retn[j, 0]) / Convert.ToInt64(newArr[i, 0]) == 1)
                                retn[j, 1] = Convert.ToInt64(retn[j, 1]) + Convert.ToInt64(newArr[i, 1]);
                }

            }

            return retn;
        }


        /// <summary>
        /// Factored array is restructured dynamically to store the base powers of the array.
        /// </summary>
        /// <param name="Arr1">
        /// A Multi-Dimensional Factored Array
        /// Ex. Arr1[n,0] "Base" Arr1[n,1] "Power"
        /// </param>
        /// <returns>
        /// <p>A Linear but Dynamic Basis Array</p>
        /// <p>ArrOut[n,0]: Calculates (Base-Power)^Base for the specific coordinates of the ArrIn</p>
        /// </returns>
        private static Object[,] AExp(Object[,] Arr1)
        {
            NumberTheory numberTheory = new NumberTheory();

            Object[,] ArrOut;

            // Matrix gives 2^(k - 2) rows of k cells for a k-row table (one row when k < 3), and
            // ArrSort reorders them.
            Object[,] Matrix = numberTheory.Matrix(Arr1.GetUpperBound(0) + 1);
            Matrix = numberTheory.ArrSort(Matrix);
            //Linear Factored Integer Mode
            ArrOut = new Object[Matrix.GetLongLength(0), 1];

            // Each output is a product over all table rows: base^(exp - 1) where the cell is the
            // plain column number, and base^exp where it carries "+". Columns 0 and 1 never do.
            // Values are kept as decimal text and reparsed at every step.
            for (int i = 0; i <= Matrix.GetUpperBound(0); i++)
            {
                //Zero the basis in the first "entry" 0
                ArrOut[i, 0] = 1;
                //Entries "Rows"
                for (int j = 0; j <= Matrix.GetUpperBound(1); j++)
                {
                    //Arr1[0] == Base:[Prime Base] Arr1[1] == Power:[exponent]
                    long _base = Convert.ToInt64(Arr1[j, 0]),
                         _exp = Convert.ToInt64(Arr1[j, 1]);

                    //[Linear Factored Integer Mode]
                    if (Convert.ToString(Matrix[i, j]).Equals(Convert.ToString(j + 1)))
                        ArrOut[i, 0] = (new BigInteger(Convert.ToString(ArrOut[i, 0])) * BigInteger.Power(_base, _exp - 1)).ToString();
                    else //nRes to the Power
                        ArrOut[i, 0] = (new BigInteger(Convert.ToString(ArrOut[i, 0])) * BigInteger.Power(_base, _exp)).ToString();
                }
            }

            return ArrOut;
        }

        /// <summary>
        /// Adds coordinate sum to last column & order rows
        /// </summary>
        /// <returns>
        /// [x , y] x+y
        /// </returns>
        public Object[,] Arr(Object[,] ArrIn)
        {
            // Builds a new table in which each row after the first is the cellwise sum of that
            // input row and the input row above it, read from the input rather than from the
            // result.
            Int64 nArrX = 0,
                 nArrY = 0;
            Object[,] Retn;

            // A non-null last cell adds one extra row, filled after the loops; otherwise the size
            // is kept.
            if (ArrIn[ArrIn.GetUpperBound(0), ArrIn.GetUpperBound(1)] != null)
                Retn = new Object[ArrIn.GetLongLength(0) + 1, ArrIn.GetLongLength(1)];
            else
                Retn = new Object[ArrIn.GetLongLength(0), ArrIn.GetLongLength(1)];


            for (nArrX = 0; nArrX <= ArrIn.GetUpperBound(0); nArrX++)
            {
                for (nArrY = 0; nArrY <= ArrIn.GetUpperBound(1); nArrY++)
                {
                    // In row 0 a null cell is replaced by that row's column 0.
                    if (nArrX == 0 && ArrIn[nArrX, nArrY] == null)
                        Retn[nArrX, nArrY] = ArrIn[nArrX, 0];
                    else
                        Retn[nArrX, nArrY] = ArrIn[nArrX, nArrY];

                    // In the last row a null cell is replaced by that row's column 0 before adding
                    // the cell above. Null cells elsewhere convert to 0.
                    if (nArrX > 0)
                        if (nArrX == ArrIn.GetUpperBound(0) && ArrIn[nArrX, nArrY] == null) //check for x = x max & y = 0 to have [x=x-1,y=0]
                            Retn[nArrX, nArrY] = Convert.ToInt64(ArrIn[nArrX - 1, nArrY]) + Convert.ToInt64(ArrIn[nArrX, 0]);
                        else
                            Retn[nArrX, nArrY] = Convert.ToInt64(ArrIn[nArrX - 1, nArrY]) + Convert.ToInt64(ArrIn[nArrX, nArrY]);
                }
            }
            // After the loops nArrX and nArrY equal the row and column counts, so this rechecks
            // the last input cell and fills the extra row with the sum of the last row's first two
            // cells and a null. Trace: InitArr's { {1, null} } becomes { {1, 1} }, which then
            // becomes { {1, 1}, {2, null} }.
            if (ArrIn[nArrX - 1, nArrY - 1] != null)
            {
                Retn[nArrX, 0] = Convert.ToInt64(ArrIn[nArrX - 1, 0]) + Convert.ToInt64(ArrIn[nArrX - 1, 1]);
                Retn[nArrX, 1] = null;
            }
            return Retn;
        }



        /// <summary>
        /// Compare Items by Indeces
        /// </summary>
        /// <returns>[Int32] Returns -1 for'a<b', 0 for equals & 1 for'a>b;'</returns>
        private static int ArrItemCompare(long indexA, long indexB, Object[,] ArrIn)
        {
            Int64 i = 0,
                 nRetn = 0,
                 breakChar = 0;

            // Columns are compared as text. Each column where row A is larger adds to nRetn, and
            // each where it is smaller adds to breakChar. When the counts draw level they reset to
            // 1 and 0 in favour of the column that levelled them, so a draw goes to the later
            // differing column.
            for (i = 0; i <= ArrIn.GetUpperBound(1); i++)
            {
                if (string.Compare(ArrIn[indexA, i].ToString(), ArrIn[indexB, i].ToString()) != 0)
                {
                    if (string.Compare(ArrIn[indexA, i].ToString(), ArrIn[indexB, i].ToString()) > 0)
                    {
                        nRetn++;
                        if (nRetn == breakChar)
                        {
                            nRetn = 1;
                            breakChar = 0;
                        }
                    }
                    else
                    {
                        breakChar++;
                        if (nRetn == breakChar)
                        {
                            nRetn = 0;
                            breakChar = 1;
                        }
                    }
                }
            }
            // The counts are equal only when no column differs, which gives 0; otherwise the
            // larger count decides between -1 and 1.
            if (nRetn < breakChar)
                return (-1);
            if (nRetn == breakChar)
                return (0);
            return (1);
        }
        /// <summary>
        /// Sort array rows ascending
        /// </summary>
        public Object[,] ArrSort(Object[,] ArrIn)
        {
            // Each position is compared with every later row and swapped when it compares greater;
            // the array changes in place and is also returned. For the four Matrix rows with k = 4
            // the "+" pattern in columns 2 and 3 ends as none, 3+, 4+, both.
            for (var i = 0; i <= (ArrIn.GetUpperBound(0) - 1); i++)
            {
                for (var j = i + 1; j <= ArrIn.GetUpperBound(0); j++)
                {
                    if (IsGreaterThan(i, j, ArrIn))
                        ArrIn = Switch(i, j, ArrIn);
                }
            }
            return ArrIn;
        }
        public Object[,] InitArr()
        {
            // Seed table for Arr: the null last cell keeps the size, and Arr fills it from column
            // 0.
            return new Object[1, 2] { { 1, null } };
        }
        private static bool IsGreaterThan(long indexA, long indexB, Object[,] ArrIn)
        {
            if (ArrItemCompare(indexA, indexB, ArrIn) == 1)
                return true;
            return false;
        }
        /// <summary>
        /// Primitive Matrix Method
        /// </summary>
        public Object[,] Matrix(long PrimeBase)
        {
            long _base, pow;
            Object[,] Arr;
            // Every cell holds its 1-based column number as text, in 2^(PrimeBase - 2) rows, or
            // one row when PrimeBase is below 3.
            if (PrimeBase < 3)
                _base = 1;
            else
                _base = Convert.ToInt64(Math.Pow(2, (PrimeBase - 2))); //2^(PrimeBase - 2)

            Arr = new Object[_base, PrimeBase];

            // Row 0 and columns 0 and 1 stay plain; converting the still-null cell gives "", so
            // they read "1", "2" and so on.
            for (var i = 0; i < _base; i++)
                for (var i2 = 0; i2 < PrimeBase; i2++)
                    if (i == 0 || i2 < 2)
                        Arr[i, i2] = Convert.ToString(Arr[i, i2]) + Convert.ToString((i2 + 1));
                    else
                    {
                        Arr[i, i2] = Arr[0, i2];
                        // Column c (from 2) is split into blocks of _base / 2^(c - 1) rows, and
                        // odd-numbered blocks get "+", so the marks across columns 2 .. k-1 spell
                        // the row index in binary. For k = 4, columns 2 and 3 read 3 4, 3 4+, 3+
                        // 4, 3+ 4+.
                        pow = _base / Convert.ToInt64(Math.Pow(2, (i2 - 1)));
                        if (pow == 0)
                            pow = _base;
                        for (var marker = 0; marker < _base; marker++)
                            if (i >= (2 * marker + 1) * pow && i < 2 * (marker + 1) * pow)
                                Arr[i, i2] = Arr[0, i2] + "+";
                    }

            return Arr;
        }
        /// <summary>
        /// Set a 2-chained triangulated & linear based numerical series for reliable factoring.
        /// </summary>
        /// <param name="numOfBases">The amount of bases to create in a 2-chained triangle offsetting each base like a base pyramid.</param>
        /// <returns>2-Chained Pyramid Basis</returns>
        public Object[,] PyramidPairing(long numOfBases)
        {

            // Fills Pascal's triangle: row i holds 1, the sums of adjacent entries of row i - 1,
            // and 1 in cells 0 .. i, and cells above the diagonal stay null. Four bases give 1; 1
            // 1; 1 2 1; 1 3 3 1, and sEuler relies on row r summing to 2^r.
            Object[,] Arr = new Object[numOfBases, numOfBases];
            for (var i = 0; i <= (numOfBases - 1); i++)
            {
                // Zero Base [Fill First Column 1]
                if (i == 0)
                    Arr[i, i] = 1;
                else
                {
                    for (var i2 = 0; i2 <= i; i2++)
                    {
                        // Set [i,0] to 1
                        if (i2 == 0)
                            Arr[i, i2] = Arr[i - 1, i2];
                        if (i2 > 0 && i2 < i)
                            Arr[i, i2] = Convert.ToInt64(Arr[i - 1, i2 - 1]) + Convert.ToInt64(Arr[i - 1, i2]);
                        if (i2 == i)
                            Arr[i, i2] = Arr[i - 1, i2 - 1];
                    }


                }
            }


            return Arr;
        }
        private static Object[,] Switch(long indexA, long indexB, Object[,] ArrIn)
        {
            string val;
            // Swaps two rows cell by cell. The value taken from row B is stored as its string
            // form, so row A ends up holding text.
            for (Int64 i = 0; i <= ArrIn.GetUpperBound(1); i++)
            {
                val = ArrIn[indexB, i].ToString();
                ArrIn[indexB, i] = ArrIn[indexA, i];
                ArrIn[indexA, i] = val;
            }
            return ArrIn;
        }
        /// <summary>
        /// Bit Count at Base
        /// </summary>
        private Object[] pBaseABitCount(string pBase1, string pBase2)
        {
            Object[] retn = new Object[Convert.ToInt32(pBase1) - 1];
            int x;
            int x0;
            int x1;
            int bitAmount = (Convert.ToInt32(pBase1) * (Convert.ToInt32(pBase2) - 1));
            // temp is NonOrderedSeq's exponent list for (p1, p2) with multiplier 1, from baseA2
            // with inclusive and exclusive set. iTest is its length, bitsOn(p1, p2), and its final
            // entry, 0, is not counted.
            Object[] temp = baseA2(pBase1, pBase2, "1", true, true);
            long iTest = Convert.ToInt32((bitsOn(pBase1, pBase2)).ToString());
            for (int i = 1; i <= (Convert.ToInt32(pBase1) - 1); i++)
            {
                x = 0;
                // Window i covers exponents in (x1, x0], with x0 = p1(p2 - 1) - i*p2 and x1 one p2
                // lower, clamped at 0. Trace 3 and 5: the exponents are 7, 4, 1, 2; window 1 is
                // (2, 7] with 7 and 4, and window 2 is (0, 2] with 1 and 2, giving [2, 2].
                x0 = bitAmount - i * Convert.ToInt32(pBase2);
                x1 = bitAmount - (i + 1) * Convert.ToInt32(pBase2);
                if (x1 < 0)
                    x1 = 0;
                for (var i2 = 0; i2 <= iTest - 2; i2++)
                    if (Convert.ToInt32(temp[i2]) <= x0 && Convert.ToInt32(temp[i2]) > x1)
                        x = x + 1;
                retn[i - 1] = x;
            }

            return retn;
        }
        /// <summary>
        /// Base Length Segmentation
        /// </summary>
        private Object[] pBaseLengthSegment(string pBase1, string pBase2)
        {
            Object[] ArrIn = pBaseABitCount(pBase1, pBase2),
                               MaxBit = pMaxBit(pBase1, pBase2);
            // partLeng = p1 - (p2 mod p1). iProg has (p1 - 1) mod partLeng slots, and cnt is
            // floor((p1 - 1)/partLeng), at least 1, plus one.
            long partLeng = Convert.ToInt32(pBase1) - Convert.ToInt32(pBase2) % Convert.ToInt32(pBase1);
            long modulo = (Convert.ToInt32(pBase1) - 1) % partLeng;
            Object[] iProg = new Object[modulo];
            long cnt = (Convert.ToInt32(pBase1) - 1) / partLeng;
            if (cnt == 0) cnt = 1;

            long i,
                 j;
            cnt++;
            i = 1;
            j = 0;


            // Walks the differences MaxBit - count, with i as the length of the current run of
            // equal differences, and records a run's difference when it ends at exactly cnt
            // entries. A run still open at the last entry is not recorded. For 3 and 5, iProg has
            // no slots and the result is empty.
            for (var i2 = 0; i2 < ArrIn.Length - 1; i2++)
            {
                if ((Convert.ToInt32(MaxBit[i2]) - Convert.ToInt32(ArrIn[i2])) == (Convert.ToInt32(MaxBit[i2 + 1]) - Convert.ToInt32(ArrIn[i2 + 1])))
                    i++; // When ith element (...i...) = ith element+i (...i+i...)
                else
                {
                    if (i == cnt)
                    {
                        iProg[j] = Convert.ToInt32(MaxBit[i2]) - Convert.ToInt32(ArrIn[i2]);
                        j++;
                    }
                    i = 1;

                }

            }

            return iProg;
        }
        private Object[] pMaxBit(string pBase1, string pBase2)
        {
            BigInteger Base1Int = new BigInteger(pBase1),
                        Base2Int = new BigInteger(pBase2);
            // Entry i is i * (floor(p2/p1) + 1) for every i but the last, which is i *
            // floor(p2/p1), the same values SeqIntegerPart gives. For 3 and 5 this is [2, 2], and
            // p1 = 1 gives one entry.
            long FloorBase = Convert.ToInt32((Base2Int / Base1Int).ToString()),
                   CeilBase = FloorBase + 1;


            long arr = Base1Int == 1 ? 1 : Convert.ToInt32((Base1Int - 1).ToString());
            Object[] retn = new Object[arr];

            for (long i = 1; i <= arr; i++)
                if (i == arr)
                    retn[i - 1] = (i) * FloorBase;
                else
                    retn[i - 1] = (i) * CeilBase;

            return retn;
        }

        private static bool fq_HL(string pMod, string iMod, string nMod)
        {
            bool result = false;
            bool result2 = true;
            long i;
            BigInteger pMod1 = new BigInteger(pMod),
                       iMod1 = new BigInteger(iMod),
                       nMod1 = new BigInteger(nMod);
            // Success needs 4 <= pMod, 2 <= iMod < pMod, iMod coprime to pMod + 1 and 1 <= nMod <
            // pMod; anything else gives false.
            if (pMod1 >= 4 &&
                iMod1 >= 2 &&
                pMod1 > iMod1 && BigInteger.Gcd(pMod1 + 1, iMod1) == 1 &&
                nMod1 >= 1 && nMod1 < pMod1)
            {
                // The midpoint pairs are accepted directly: an even iMod with nMod = pMod/2, or an
                // even nMod with iMod = pMod/2.
                if ((iMod1 % 2 == 0 && nMod1 == pMod1 / 2) ||
                    (nMod1 % 2 == 0 && iMod1 == pMod1 / 2))
                    return result2;
                // Otherwise nMod must equal floor((i(pMod + 1) - 1)/iMod) for some i in 0 ..
                // iMod/2. Trace pMod 10, iMod 3, nMod 3: i = 1 gives 10/3 = 3, so the result is
                // true.
                for (i = 0; i <= iMod1 / 2; i++)
                    if (((i * pMod1 + i - 1) / iMod1) == nMod1)
                        return result2;
            }
            return result;
        }

        /// <param name="p1">Base 1: Prime Base Partition 1</param>
        /// <param name="p2">Base 2</param>
        private static Object[] NonOrderedSeq(long p1, long p2, long multiplier, bool bNumeric, bool bArray)
        {
            long _nPow, j = 0, intLimit, k,
                i = 0;
            BigInteger nRetn = 0, nBigTemp;
            NumberTheory nt = new NumberTheory();
            // _nPow is bitsOn(p1, p2), the exponent count. The numeric array has multiplier cells
            // per nonzero exponent plus one for 0.
            _nPow = Convert.ToInt64((nt.bitsOn(p1.ToString(), p2.ToString())).ToString());
            Object[] nArr3 = new Object[(_nPow - 1) * multiplier + 1];
   
            Object[] retn = new Object[1];

            string strRetn = "{";
            // Exponents are marker - k*p1 for markers p2*(p1 - 1), p2*(p1 - 2) down to p2, with k
            // >= 1 while the value stays nonnegative. With p1 = 1 the single marker p2 yields p2 -
            // 1 down to 0.
            if (p1 == 1)
                intLimit = p2;
            else
                intLimit = (p1 - 1) * p2;

            for (long marker = intLimit; marker > 0; marker -= p2)
            {

                j = marker;
                while (j >= p1)
                {
                    j -= p1;

                    // Exponent j sets bit j*multiplier. Trace 3 and 5: marker 10 gives 7, 4, 1 and
                    // marker 5 gives 2, so bits 7, 4, 2, 1 and, after the final +1, bit 0 give
                    // 151.
                    nRetn = nRetn + BigInteger.setBit(j * multiplier);
                    if (bNumeric)
                        if (j == 0)
                            strRetn = strRetn + Convert.ToString(j * multiplier);
                        else
                        {

                            // With multiplier 1 or p1 = 1 the exponent is listed as is. Otherwise
                            // the block from (j + 1)*multiplier - 1 down to j*multiplier is
                            // written as a range in the text and expanded cell by cell into the
                            // array.
                            if (p1 == 1 || multiplier == 1)
                            {
                                strRetn = strRetn + Convert.ToString(j * multiplier) + ",";
                                nArr3[i++] = j * multiplier;
                            }
                            else
                            {
                                strRetn = strRetn + Convert.ToString((j + 1) * multiplier - 1) + "-" + Convert.ToString(j * multiplier) + ",";
                                for (k = 1; k <= multiplier; k++)
                                    nArr3[i++] = (j + 1) * multiplier - k;

                            }
                        }
                }
            }
            // For p1 != 1 with multiplier m, nRetn * 2^m - nRetn turns each bit at j*m into the m
            // bits j*m .. j*m + m - 1, and the +1 then sets bit 0.
            if (p1 != 1)
            {
                if (multiplier != 1)
                {
                    nBigTemp = new BigInteger(nRetn);
                    nRetn = nRetn << (int)multiplier;
                    nRetn = nRetn - nBigTemp;
                    nRetn++;

                }
                else
                    nRetn++;
            }

            if (bNumeric)
            {
                // A last exponent other than 0 means 0 was not listed, so it is appended to the
                // array and closes the text as "0}".
                if (j != 0)
                    nArr3[i++] = 0;
                if (j == 0)
                    strRetn += "}";
                else
                    strRetn += "0}";
                // bNumeric picks the exponent list over the BigInteger sum, and bArray picks the
                // object array over the "{...}" text.
                if (bArray)
                    return nArr3;
                else
                {
                    retn[0] = strRetn;
                    return retn;
                }
            }

            else
            {
                retn[0] = nRetn;
                return retn;
            }
        }
        private static Object[] OrderedSeq(long p1, long p2, long multiplier, bool bNumeric, bool bArray)
        {
            // a = p1*p2. Every emitted exponent is b = a - y*p2 - x*p1, where each slot keeps y in
            // arr2 and a counter x in arr1.
            long a = p1 * p2, i = 0, b = 0, Mark = 0, modo = 0;
            long oldMark = 0;

            NumberTheory numberTheory = new NumberTheory();
            var arrSize = p1 - 1;
            if (arrSize < 1)
                arrSize = 1;
            var arr1 = new Int64[arrSize];
            var arr2 = new Int64[arrSize];
            long _nPow = Convert.ToInt64((numberTheory.bitsOn(p1.ToString(), p2.ToString())).ToString());
            Object[] nArr3 = new Object[(_nPow - 1) * multiplier + 1];
            Object[] retn = new Object[1];
            string strRetn = "{";
            BigInteger nRetn = 0, nBigTemp;
            // Pass i_n inserts a slot with x = 0 and y = i_n + 1 at position Mark, shifting later
            // slots right, then runs SeqBase(i_n + 1, p1, p2) steps.
            for (var i_n = 0; i_n < arrSize; i_n++)
            {
                if (i_n == Mark)
                    if (p1 == 1)
                        arr2[i_n] = 0;
                    else
                        arr2[i_n] = i_n + 1;
                else
                {
                    for (var mark = i_n; mark > Mark; mark--)
                    {
                        arr1[mark] = arr1[mark - 1];
                        arr2[mark] = arr2[mark - 1];
                    }

                    arr1[Mark] = 0;
                    arr2[Mark] = i_n + 1;
                }
                modo = Convert.ToInt64(numberTheory.SeqBase((i_n + 1).ToString(), p1.ToString(), p2.ToString()).ToString());

                // Each step moves Mark cyclically over slots 1 .. i_n + 1 (always 1 when p1 is 1),
                // raises that slot's x by one and emits b. For 3 and 5, pass 0 emits 15 - 5 - 3 =
                // 7.
                for (var i_i = 1; i_i <= Convert.ToInt64(numberTheory.SeqBase((i_n + 1).ToString(), p1.ToString(), p2.ToString()).ToString()); i_i++)
                {
                    if (p1 == 1)
                        Mark = 1;
                    else
                        Mark = (Mark % (i_n + 1) + 1);
                    arr1[Mark - 1] = arr1[Mark - 1] + 1;
                    b = a - arr2[Mark - 1] * p2 - arr1[Mark - 1] * p1;
                    // Bits and numeric output follow NonOrderedSeq: bit b*multiplier, plus a range
                    // of multiplier cells per exponent when multiplier > 1 and p1 != 1. oldMark is
                    // the next free array cell.
                    nRetn = nRetn + BigInteger.setBit(b * multiplier);
                    if (bNumeric)
                        if (p1 == 1 || multiplier == 1)
                        {
                            nArr3[oldMark] = b * multiplier;
                            strRetn += Convert.ToString(nArr3[oldMark]);
                            if (b != 0)
                                strRetn += ",";
                            oldMark++;
                        }
                        else
                        {
                            strRetn = strRetn + Convert.ToString((b + 1) * multiplier - 1) + "-" + Convert.ToString(b * multiplier);
                            for (i = 1; i <= multiplier; i++)
                                nArr3[oldMark++] = (b + 1) * multiplier - i;
                            if (b != 0)
                                strRetn += ",";
                        }
                }
            }

            // The same shift and subtract widens each bit into multiplier bits; unlike
            // NonOrderedSeq, it also runs when p1 is 1.
            if (multiplier != 1)
            {
                nBigTemp = new BigInteger(nRetn);
                nRetn = nRetn << (int)multiplier;
                nRetn = nRetn - nBigTemp;
            }

            // For p1 != 1, exponent 0 comes last as bit 0, a final 0 array cell and "0}".
            if (p1 == 1)
                strRetn += "}";
            else
            {
                nRetn++;
                nArr3[oldMark] = 0;
                strRetn += "0}";
            }

            if (bNumeric)
            {
                if (bArray)
                    return nArr3;
                else
                {
                    retn[0] = strRetn;
                    return retn;
                }
            }
            else
            {
                retn[0] = nRetn;
                return retn;
            }

        }

    }
}
