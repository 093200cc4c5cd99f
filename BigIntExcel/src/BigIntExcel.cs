/*
 * Exposes arbitrary-precision integer arithmetic and number-theory routines to Excel and VBA
 * through COM. Five COM-visible classes take numbers mostly as strings and turn them into
 * BigIntegerLibrary.BigInteger values. They hand the work to that library or to
 * Number_Theory.NumberTheory, then return the result as text, a Boolean or an object array. No
 * state is kept between calls: each method builds its own BigInteger and NumberTheory objects.
 * ExcelAddin registers the COM server when Excel opens the add-in and unregisters it when the
 * add-in closes, which is when these classes can be created from COM.
 */
using System;
using System.Linq;

using BigIntegerLibrary;

namespace BigIntExcel
{
    /// <summary>
    /// AutoDual makes COM generate a dual interface from every public method, so VBA can call these
    /// early-bound or late-bound. Numbers travel as strings because an Excel cell value is a
    /// double, which cannot hold every digit of a large integer.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class BigIntegerCom
    {
        /// <summary>
        /// Parses the text, takes the absolute value with the library's static Abs, and hands the
        /// result back as a string boxed in object, which COM sees as a string Variant.
        /// </summary>
        public object absBig(string number)
        {
            BigInteger bi1 = new BigInteger(number);
            BigInteger bi = BigInteger.Abs(bi1);

            return bi.ToString();
        }

        /// <summary>
        /// The two-operand methods below all follow the same steps: parse both strings with the
        /// BigInteger constructor, apply the library's overloaded operator, and return the result's
        /// ToString text.
        /// </summary>
        public object addBig(string number1, string number2)
        {
            BigInteger bi1 = new BigInteger(number1);
            BigInteger bi2 = new BigInteger(number2);
            BigInteger bi = bi1 + bi2;

            return bi.ToString();
        }

        public object bitANDBig(string number1, string number2)
        {
            BigInteger bi1 = new BigInteger(number1);
            BigInteger bi2 = new BigInteger(number2);
            BigInteger bi = (bi1 & bi2);

            return bi.ToString();
        }

        public object bitORBig(string number1, string number2)
        {
            BigInteger bi1 = new BigInteger(number1);
            BigInteger bi2 = new BigInteger(number2);
            BigInteger bi = bi1 | bi2;

            return bi.ToString();
        }

        /// <summary>
        /// bi1 comes from the parameterless constructor and serves only to reach the instance
        /// method BitsSet. The input string is converted separately through the library's explicit
        /// string cast. The object[] result goes back to COM unchanged.
        /// </summary>
        public object[] bitsSet(string number)
        {
            BigInteger bi1 = new BigInteger();

            return bi1.BitsSet((BigInteger)number);
        }

        public object bitXORBig(string number1, string number2)
        {
            BigInteger bi1 = new BigInteger(number1);
            BigInteger bi2 = new BigInteger(number2);
            BigInteger bi = bi1 ^ bi2;

            return bi.ToString();
        }

        /// <summary>
        /// Division and remainder below use the library's / and % operators directly, with no check
        /// on the divisor before the call.
        /// </summary>
        public object divBig(string number1, string number2)
        {
            BigInteger bi1 = new BigInteger(number1);
            BigInteger bi2 = new BigInteger(number2);
            BigInteger bi = bi1 / bi2;

            return bi.ToString();
        }

        /// <summary>
        /// The comparison methods compare the parsed numeric values with the library's operators,
        /// not the input strings, and return a Boolean that COM marshals as a Variant Boolean.
        /// </summary>
        public Boolean equalBig(string number1, string number2)
        {
            BigInteger bi1 = new BigInteger(number1);
            BigInteger bi2 = new BigInteger(number2);

            return (bi1 == bi2);
        }

        /// <summary>
        /// Uses the explicit string-to-BigInteger cast instead of the constructor. Both conversion
        /// routes appear in this class and feed the same static library methods.
        /// </summary>
        public object gcdBig(string number1, string number2)
        {
            return BigInteger.Gcd((BigInteger)number1, (BigInteger)number2).ToString();
        }

        public Boolean greaterBig(string number1, string number2)
        {
            BigInteger bi1 = new BigInteger(number1);
            BigInteger bi2 = new BigInteger(number2);

            return (bi1 > bi2);
        }

        public Boolean greaterEqualBig(string number1, string number2)
        {
            BigInteger bi1 = new BigInteger(number1);
            BigInteger bi2 = new BigInteger(number2);

            return (bi1 >= bi2);
        }

        public object intSqRtBig(string number)
        {
            BigInteger bi1 = new BigInteger(number);
            BigInteger bi = BigInteger.IntegerSqrt(bi1);

            return bi.ToString();
        }

        /// <summary>
        /// The bit position is a 32-bit int, while setbitBig and unsetbitBig take a 64-bit bit
        /// number.
        /// </summary>
        public Boolean isBitSetBig(string number, int bit)
        {
            BigInteger bi1 = new BigInteger(number);

            return (BigInteger.IsBitSet(bi1, bit));
        }

        public Boolean isPrimeBig(string number)
        {
            BigInteger bi1 = new BigInteger(number);

            return BigInteger.IsPrime(bi1);
        }

        public object lcmBig(string number1, string number2)
        {
            return BigInteger.Lcm((BigInteger)number1, (BigInteger)number2).ToString();
        }

        /// <summary>
        /// Unlike its neighbours, this returns Msb's value boxed as it is, not converted to text.
        /// The COM caller therefore receives whatever type Msb produces.
        /// </summary>
        public object msbBig(string number)
        {
            BigInteger bi1 = new BigInteger(number);
            return BigInteger.Msb(bi1);
        }

        /// <summary>
        /// Returns a 64-bit integer, not text, so the caller gets the index as a number.
        /// </summary>
        public Int64 primeIndexBig(string prime)
        {
            BigInteger bi1 = new BigInteger(prime);

            return BigInteger.PrimeIndex(bi1);
        }

        /// <summary>
        /// Only the index crosses COM, as an int; the BigInteger Prime returns is turned into text.
        /// </summary>
        public object primeBig(int index)
        {
            return BigInteger.Prime(index).ToString();
        }

        public Boolean lessBig(string number1, string number2)
        {
            BigInteger bi1 = new BigInteger(number1);
            BigInteger bi2 = new BigInteger(number2);

            return (bi1 < bi2);
        }

        public Boolean lessEqualBig(string number1, string number2)
        {
            BigInteger bi1 = new BigInteger(number1);
            BigInteger bi2 = new BigInteger(number2);

            return (bi1 <= bi2);
        }

        public Boolean notEqualBig(string number1, string number2)
        {
            BigInteger bi1 = new BigInteger(number1);
            BigInteger bi2 = new BigInteger(number2);

            return (bi1 != bi2);
        }

        /// <summary>
        /// All three operands are converted with the explicit cast before the static
        /// ModularExponentiation call. Its result is returned as text.
        /// </summary>
        public object modExpBig(string Base, string Exponent, string Modulus)
        {
            return BigInteger.ModularExponentiation((BigInteger)Base, (BigInteger)Exponent, (BigInteger)Modulus).ToString();
        }

        public object modInvBig(string number1, string number2)
        {
            return BigInteger.ModularInverse((BigInteger)number1, (BigInteger)number2).ToString();
        }

        public object modBig(string number1, string number2)
        {
            BigInteger bi1 = new BigInteger(number1);
            BigInteger bi2 = new BigInteger(number2);
            BigInteger bi = bi1 % bi2;

            return bi.ToString();
        }

        public object mulBig(string number1, string number2)
        {
            BigInteger bi1 = new BigInteger(number1);
            BigInteger bi2 = new BigInteger(number2);
            BigInteger bi = bi1 * bi2;

            return bi.ToString();
        }

        /// <summary>
        /// Only the base is a string; the exponent reaches Power as an int.
        /// </summary>
        public object powerBig(string Base, int Exponent)
        {
            BigInteger bis = new BigInteger(Base);

            return BigInteger.Power(bis, Exponent).ToString();
        }

        /// <summary>
        /// Takes no number to modify: the static setBit builds its value from the bit number alone,
        /// and that value is formatted as text.
        /// </summary>
        public object setbitBig(Int64 bitnum)
        {
            return BigInteger.setBit(bitnum).ToString();
        }

        /// <summary>
        /// The shift count is an int applied through the library's &lt;&lt; operator; shiftRightBig
        /// uses &gt;&gt; in the same way.
        /// </summary>
        public object shiftLeftBig(string number, int shift)
        {
            BigInteger bi1 = new BigInteger(number);
            BigInteger bi = bi1 << shift;

            return bi.ToString();
        }

        public object shiftRightBig(string number, int shift)
        {
            BigInteger bi1 = new BigInteger(number);
            BigInteger bi = bi1 >> shift;

            return bi.ToString();
        }

        public object subBig(string number1, string number2)
        {
            BigInteger bi1 = new BigInteger(number1);
            BigInteger bi2 = new BigInteger(number2);
            BigInteger bi = bi1 - bi2;

            return bi.ToString();
        }

        /// <summary>
        /// Mirrors setbitBig, using the static unsetBit with only the bit number.
        /// </summary>
        public object unsetbitBig(Int64 bitnum)
        {
            return BigInteger.unsetBit(bitnum).ToString();
        }
    }

    /// <summary>
    /// A thin COM façade over Number_Theory.NumberTheory. Some methods call its static members.
    /// Others create a fresh NumberTheory per call, so nothing carries over from one Excel call to
    /// the next.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class NumberTheoryAnalysis
    {
        public object Euler(int number)
        {
            return Number_Theory.NumberTheory.Euler(number).ToString();
        }

        /// <summary>
        /// The argument is typed object and passed through untouched, so whatever Variant the COM
        /// caller supplies reaches EulerTime as is.
        /// </summary>
        public object EulerTime(object number)
        {
            Number_Theory.NumberTheory NT = new Number_Theory.NumberTheory();
            return NT.EulerTime(number);
        }

        /// <summary>
        /// Returns a two-dimensional object array, which Excel can place into a cell range.
        /// </summary>
        public object[,] Factor(string number)
        {
            Number_Theory.NumberTheory NTa = new Number_Theory.NumberTheory();
            return NTa.Factor(number);
        }

        public object FactorBases(string number)
        {
            Number_Theory.NumberTheory NTa = new Number_Theory.NumberTheory();
            return NTa.FactorBases(number);
        }

        public object Fermat(int number)
        {
            return Number_Theory.NumberTheory.Fermat(number).ToString();
        }

        public object FermatLucas(int number)
        {
            return Number_Theory.NumberTheory.FermatLucas(number).ToString();
        }

        /// <summary>
        /// The is* predicates parse the string here and pass a BigInteger to the static test.
        /// orderBig, by contrast, hands Order the raw string.
        /// </summary>
        public bool isFermat(string number)
        {
            BigInteger val = new BigInteger(number);

            return Number_Theory.NumberTheory.IsFermat(val);
        }

        public bool isFermatLucas(string number)
        {
            BigInteger val = new BigInteger(number);

            return Number_Theory.NumberTheory.IsFermatLucas(val);
        }

        public bool isMersenne(string number)
        {
            BigInteger val = new BigInteger(number);

            return Number_Theory.NumberTheory.IsMersenne(val);
        }

        public object Mersenne(int number)
        {
            return Number_Theory.NumberTheory.Mersenne(number).ToString();
        }

        public object orderBig(string number, int Base)
        {
            return Number_Theory.NumberTheory.Order(number, Base).ToString();
        }

        public bool isPowerOf2(string number)
        {
            BigInteger val = new BigInteger(number);

            return Number_Theory.NumberTheory.IsPowerOf2(val);
        }

        /// <summary>
        /// Combination, FermatLucas2Euler, GermainFactor and Mersenne2Euler each return a 2D object
        /// array from a freshly created NumberTheory instance.
        /// </summary>
        public object[,] Combination(System.Int64 number)
        {
            Number_Theory.NumberTheory NTc = new Number_Theory.NumberTheory();
            return NTc.Combination(number);
        }

        public object[,] FermatLucas2Euler(Int64 number)
        {
            Number_Theory.NumberTheory NTf = new Number_Theory.NumberTheory();
            return NTf.FermatLucas2Euler(number);
        }

        public object[] Germain(Int64 number)
        {
            return Number_Theory.NumberTheory.Germain(number);
        }

        public object[,] GermainFactor(Int64 number, bool odd)
        {
            Number_Theory.NumberTheory NTg = new Number_Theory.NumberTheory();
            return NTg.GermainFactor(number, odd);
        }

        public object GermainTime(System.Int64 number)
        {
            Number_Theory.NumberTheory NTg = new Number_Theory.NumberTheory();
            return NTg.GermainTime(number);
        }

        /// <summary>
        /// All four arguments are forwarded unchanged to GermainTime_i.
        /// </summary>
        public object GermainTime_i(System.Int64 number, string g, string i, System.Int64 time)
        {
            Number_Theory.NumberTheory NTg = new Number_Theory.NumberTheory();
            return NTg.GermainTime_i(number, g, i, time);
        }

        public object[,] Mersenne2Euler(Int64 number)
        {
            Number_Theory.NumberTheory NTm = new Number_Theory.NumberTheory();
            return NTm.Mersenne2Euler(number);
        }
    }

    /// <summary>
    /// Wraps NumberTheory's binary-sequence routines for COM. Most methods pass their strings
    /// straight through and return the result's ToString text.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class BinarySequenceAnalysis
    {

        /// <summary>
        /// Exposed as baseA but forwards all six arguments to baseA2.
        /// </summary>
        public System.Object[] baseA(string prime1, string prime2, string multiplier,
            bool numeric, bool bitArray, bool orderedNumeric)
        {
            Number_Theory.NumberTheory NTb = new Number_Theory.NumberTheory();

            return NTb.baseA2(prime1, prime2, multiplier, numeric, bitArray, orderedNumeric);
        }

        /// <summary>
        /// Builds the first element of baseA2's result in two ways and reports whether they give
        /// the same number.
        /// </summary>
        public bool compareBaseA2(long prime1, long prime2)
        {
            Number_Theory.NumberTheory NTb = new Number_Theory.NumberTheory();

            // Calls baseA2 with only the two primes, whatever its own defaults are. It takes
            // element 0 of the returned array, turns it into text, and parses it as a BigInteger.
            BigInteger NI = new BigInteger(((object[])NTb.baseA2(prime1.ToString(), prime2.ToString()))[0].ToString());

            // Second call with multiplier "1", numeric and bitArray false, and orderedNumeric
            // true. Its element 0 is parsed the same way so the two can be compared.
            BigInteger NOI = new BigInteger(((object[])NTb.baseA2(prime1.ToString(), prime2.ToString(),
                "1", false, false, true))[0].ToString());

            // Compares numeric values, so two differently formatted texts for the same number
            // still match.
            return (NI == NOI);
        }

        /// <summary>
        /// Optional lets COM callers omit either prime. ExcelArgument gives Excel a name and
        /// description for each argument in its function dialog.
        /// </summary>
        public object compareBaseA2Time([System.Runtime.InteropServices.Optional]
            [ExcelDna.Integration.ExcelArgument(Name = "Prime 1", Description = "The first prime base")]
            long prime1,
            [System.Runtime.InteropServices.Optional]
            [ExcelDna.Integration.ExcelArgument(Name = "Prime 2", Description = "The second prime base > the first")]
            long prime2)
        {
            Number_Theory.NumberTheory NTb = new Number_Theory.NumberTheory();
            // The first run passes false as the third argument. Its text result is split on single
            // spaces.
            string NTbI = (NTb.baseSequenceTime(prime1.ToString(), prime2.ToString(), false)).ToString();
            // Both results must have at least two space-separated tokens. Fewer makes the index
            // [1] below throw.
            string[] sNTbI = NTbI.Split(new char[] { ' ' });

            string NTbN = (NTb.baseSequenceTime(prime1.ToString(), prime2.ToString(),
                true)).ToString();
            string[] sNTbN = NTbN.Split(new char[] { ' ' });

            string result = "FALSE ";

            // Only the second tokens decide TRUE or FALSE. If the false run gives "12 345" and the
            // true run gives "15 345", the result is "TRUE 12 15".
            if (sNTbI[1] == sNTbN[1]) result = "TRUE ";

            // After the verdict come the first token of each run, in the order false run then true
            // run, separated by a space.
            result += (sNTbI[0] + " " + sNTbN[0]);

            return result;
        }

        public string bitsOn(System.String prime1, System.String prime2)
        {
            Number_Theory.NumberTheory NTb = new Number_Theory.NumberTheory();

            return NTb.bitsOn(prime1, prime2).ToString();
        }

        public string HL(System.String pMod, System.String iMod, System.String nMod)
        {
            Number_Theory.NumberTheory NTs = new Number_Theory.NumberTheory();

            return NTs.HL(pMod, iMod, nMod);
        }

        public string iMod(System.String prime1, System.String prime2)
        {
            Number_Theory.NumberTheory NTb = new Number_Theory.NumberTheory();

            return (NTb.iMod(prime1, prime2)).ToString();
        }

        public string pBase2(System.String pMod, System.String prime1, System.String index)
        {
            Number_Theory.NumberTheory NTb = new Number_Theory.NumberTheory();

            return NTb.pBase2(pMod, prime1, index).ToString();
        }

        public string pMod(System.String prime1, System.String prime2)
        {
            Number_Theory.NumberTheory NTb = new Number_Theory.NumberTheory();

            return (NTb.pMod(prime1, prime2)).ToString();
        }

        /// <summary>
        /// Converts the BigInteger[] from pMod_Bases into an object[] of strings that COM can
        /// marshal.
        /// </summary>
        public System.Object[] pMod_Bases(System.String pMod, System.String prime1, System.Int64 numBases, System.String index)
        {
            Number_Theory.NumberTheory NTb = new Number_Theory.NumberTheory();
            BigInteger[] result = NTb.pMod_Bases(pMod, prime1, numBases, index);

            // The output length is numBases, not result.Length. For numBases 3, only result[0] to
            // result[2] are read, so result must hold at least numBases entries. A numBases of 0
            // gives an empty array.
            object[] resultObjects = new object[numBases];
            for (long i = 0; i < numBases; i++)
                resultObjects[i] = result[i].ToString();

            return resultObjects;
        }

        public System.Object[,] pModiMod([ExcelDna.Integration.ExcelArgument(Name = "pMod", Description = "The pMod")]
            System.Int64 pMod)
        {
            Number_Theory.NumberTheory NTb = new Number_Theory.NumberTheory();

            return NTb.pModiMod(pMod);
        }

        /// <summary>
        /// Unlike pMod_Bases, the 2D result is returned without conversion.
        /// </summary>
        public System.Object[,] pModLen_Bases(System.String pMod, System.String prime1, System.Int64 numBases, System.String index)
        {
            Number_Theory.NumberTheory NTb = new Number_Theory.NumberTheory();
            return NTb.pModLen_Bases(pMod, prime1, numBases, index);
        }

        public System.String seqBase(System.String index, System.String prime1, System.String prime2)
        {
            Number_Theory.NumberTheory NTb = new Number_Theory.NumberTheory();

            return NTb.SeqBase(index, prime1, prime2).ToString();
        }

        public System.String seqIntegerPart(System.String index, System.String prime1, System.String prime2)
        {
            Number_Theory.NumberTheory NTb = new Number_Theory.NumberTheory();

            return NTb.SeqIntegerPart(index, prime1, prime2).ToString();
        }

        public System.String seqRemainderPart(System.String index, System.String prime1, System.String prime2)
        {
            Number_Theory.NumberTheory NTb = new Number_Theory.NumberTheory();

            return NTb.SeqRemainderPart(index, prime1, prime2).ToString();
        }

        public System.Object[] nModSequence(String pMod, String prime1, String prime2)
        {
            Number_Theory.NumberTheory NTb = new Number_Theory.NumberTheory();

            return NTb.nModSequence(pMod, prime1, prime2);
        }

        /// <summary>
        /// Forwards the three modulus strings to NumberTheory.TF and returns its Boolean directly.
        /// </summary>
        public Boolean TF(System.String pMod, System.String iMod, System.String nMod)
        {
            Number_Theory.NumberTheory NTb = new Number_Theory.NumberTheory();

            return NTb.TF(pMod, iMod, nMod);
        }
    }

    /// <summary>
    /// COM wrappers around NumberTheory's array helpers. Each call creates its own NumberTheory
    /// instance and returns a 2D object array.
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    [System.Runtime.InteropServices.ComVisible(true)]
    public class NumberTheorySupport
    {
        public object[,] Arr(object[,] ArrIn)
        {
            Number_Theory.NumberTheory NTa = new Number_Theory.NumberTheory();

            return NTa.Arr(ArrIn);
        }

        public object[,] ArrSort(object[,] ArrIn)
        {
            Number_Theory.NumberTheory NTa = new Number_Theory.NumberTheory();

            return NTa.ArrSort(ArrIn);
        }

        public object[,] InitArr()
        {
            Number_Theory.NumberTheory NTa = new Number_Theory.NumberTheory();

            return NTa.InitArr();
        }

        public object[,] Matrix(Int64 PrimeBases)
        {
            Number_Theory.NumberTheory NTm = new Number_Theory.NumberTheory();
            return NTm.Matrix(PrimeBases);
        }

        public object[,] PyramidPairing(Int64 numOfBases)
        {
            Number_Theory.NumberTheory NTp = new Number_Theory.NumberTheory();
            return NTp.PyramidPairing(numOfBases);
        }
    }

    /// <summary>
    /// Converts between object arrays and strings through Support_Methods.Support, using a new
    /// Support instance per call.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class SupportMethods
    {
        public string Array2String(object ObjectArray)
        {
            Support_Methods.Support support = new Support_Methods.Support();

            return support.Array2String(ObjectArray);
        }

        public object String2Array(string StringArray)
        {
            Support_Methods.Support support = new Support_Methods.Support();

            return support.String2Array(StringArray);
        }

        /// <summary>
        /// COM has no method overloading, so the exported interface gives this second String2Array
        /// a decorated name. VBA callers cannot reach both under the one name.
        /// </summary>
        public object String2Array(String StringArray, bool Force2D)
        {
            Support_Methods.Support support = new Support_Methods.Support();

            return support.String2Array(StringArray, Force2D);
        }
    }
    
    /// <summary>
    /// ComVisible(false) keeps this add-in hook out of COM. Excel-DNA finds it through the
    /// IExcelAddIn interface, calling AutoOpen when the add-in loads and AutoClose when it unloads.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    class ExcelAddin : ExcelDna.Integration.IExcelAddIn
    {
        public void AutoOpen()
        {
            // Registers this add-in's COM-visible classes so VBA and other COM clients can create
            // them while the add-in is open.
            ExcelDna.ComInterop.ComServer.DllRegisterServer();
        }

        public void AutoClose()
        {
            // Removes the COM registration made in AutoOpen when the add-in closes.
            ExcelDna.ComInterop.ComServer.DllUnregisterServer();
        }
    }
}
