using System;
using System.Collections.Generic;
using System.Globalization;

using Num = System.Numerics.BigInteger;

namespace BigIntegerLibrary
{
    /// <summary>
    /// Whole numbers of any size, read from and written as decimal text. The arithmetic is handed
    /// on to System.Numerics.BigInteger; an instance never changes once it is made.
    /// </summary>
    public class BigInteger
    {
        private readonly Num value;

        // Primes from a sieve kept between calls, in ascending order, and the value it reached.
        private static List<long> primes = new List<long>();
        private static long sieveLimit = 0;

        /// <summary>
        /// The register size that regSizeBig sets and reads back.
        /// </summary>
        public static int RegisterSize { get; set; } = 32;

        public BigInteger() { }

        public BigInteger(long number)
        {
            value = number;
        }

        /// <summary>
        /// Decimal text with an optional sign; other text throws a FormatException.
        /// </summary>
        public BigInteger(string number)
        {
            value = Num.Parse(number, NumberStyles.Integer, CultureInfo.InvariantCulture);
        }

        public BigInteger(BigInteger number)
        {
            value = number.value;
        }

        private BigInteger(Num number)
        {
            value = number;
        }

        public static implicit operator BigInteger(long number) => new BigInteger(number);
        public static implicit operator BigInteger(string number) => new BigInteger(number);

        public static BigInteger operator +(BigInteger a, BigInteger b) => new BigInteger(a.value + b.value);
        public static BigInteger operator -(BigInteger a, BigInteger b) => new BigInteger(a.value - b.value);
        public static BigInteger operator *(BigInteger a, BigInteger b) => new BigInteger(a.value * b.value);
        public static BigInteger operator /(BigInteger a, BigInteger b) => new BigInteger(a.value / b.value);
        public static BigInteger operator %(BigInteger a, BigInteger b) => new BigInteger(a.value % b.value);
        public static BigInteger operator &(BigInteger a, BigInteger b) => new BigInteger(a.value & b.value);
        public static BigInteger operator |(BigInteger a, BigInteger b) => new BigInteger(a.value | b.value);
        public static BigInteger operator ^(BigInteger a, BigInteger b) => new BigInteger(a.value ^ b.value);
        public static BigInteger operator <<(BigInteger a, int shift) => new BigInteger(a.value << shift);
        public static BigInteger operator >>(BigInteger a, int shift) => new BigInteger(a.value >> shift);
        public static BigInteger operator ++(BigInteger a) => new BigInteger(a.value + 1);
        public static BigInteger operator --(BigInteger a) => new BigInteger(a.value - 1);
        public static bool operator ==(BigInteger a, BigInteger b) => Equals(a, b);
        public static bool operator !=(BigInteger a, BigInteger b) => !Equals(a, b);
        public static bool operator <(BigInteger a, BigInteger b) => a.value < b.value;
        public static bool operator >(BigInteger a, BigInteger b) => a.value > b.value;
        public static bool operator <=(BigInteger a, BigInteger b) => a.value <= b.value;
        public static bool operator >=(BigInteger a, BigInteger b) => a.value >= b.value;

        public override bool Equals(object obj) => obj is BigInteger other && value == other.value;

        public override int GetHashCode() => value.GetHashCode();

        public override string ToString() => value.ToString(CultureInfo.InvariantCulture);

        public static BigInteger Abs(BigInteger number) => new BigInteger(Num.Abs(number.value));

        public static BigInteger Gcd(BigInteger a, BigInteger b) => new BigInteger(Num.GreatestCommonDivisor(a.value, b.value));

        public static BigInteger Lcm(BigInteger a, BigInteger b)
        {
            if (a.value.IsZero || b.value.IsZero)
                return new BigInteger();

            return new BigInteger(Num.Abs(a.value / Num.GreatestCommonDivisor(a.value, b.value) * b.value));
        }

        public static BigInteger Power(BigInteger number, long exponent) => new BigInteger(Num.Pow(number.value, checked((int)exponent)));

        /// <summary>
        /// The largest whole number whose square is not above number, by Newton's method.
        /// </summary>
        public static BigInteger IntegerSqrt(BigInteger number)
        {
            if (number.value.Sign < 0)
                throw new ArithmeticException("There is no square root of a negative number.");
            if (number.value < 2)
                return number;

            // Starts at a power of two at or above the root and steps down to it.
            Num x = Num.One << (int)((number.value.GetBitLength() + 1) / 2);
            while (true)
            {
                Num y = (x + number.value / x) >> 1;
                if (y >= x)
                    return new BigInteger(x);
                x = y;
            }
        }

        public static BigInteger ModularExponentiation(BigInteger number, BigInteger exponent, BigInteger modulus)
        {
            return new BigInteger(Num.ModPow(number.value, exponent.value, modulus.value));
        }

        /// <summary>
        /// x with number * x = 1 modulo modulus, 0 &lt;= x &lt; modulus, by the extended Euclidean
        /// algorithm. Throws when number and modulus share a factor.
        /// </summary>
        public static BigInteger ModularInverse(BigInteger number, BigInteger modulus)
        {
            Num t = 0, newT = 1, r = modulus.value, newR = (number.value % r + r) % r;
            while (!newR.IsZero)
            {
                Num q = r / newR;
                (t, newT) = (newT, t - q * newT);
                (r, newR) = (newR, r - q * newR);
            }
            if (r != 1)
                throw new ArithmeticException("No modular inverse exists for " + number.ToString() + " modulo " + modulus.ToString() + ".");

            return new BigInteger(t < 0 ? t + modulus.value : t);
        }

        /// <summary>
        /// Trial division by the small primes, then Miller-Rabin with the first twelve primes as
        /// fixed bases, which is exact below 3.3 * 10^24.
        /// </summary>
        public static bool IsPrime(BigInteger number)
        {
            Num n = number.value;
            if (n < 2)
                return false;
            // Reads the sieve in place: IsPrime runs inside factoring loops, and SmallPrimes copies.
            if (sieveLimit < 1000)
                Sieve(1000);
            foreach (long p in primes)
            {
                if (p >= 1000)
                    break;
                if ((n % p).IsZero)
                    return n == p;
            }
            // No factor below 1000 means prime below 1000^2.
            if (n < 1000000)
                return true;

            Num d = n - 1;
            int s = 0;
            while (d.IsEven)
            {
                d >>= 1;
                s++;
            }
            foreach (int a in new int[] { 2, 3, 5, 7, 11, 13, 17, 19, 23, 29, 31, 37 })
            {
                Num x = Num.ModPow(a, d, n);
                for (int r = 1; r < s && x != 1 && x != n - 1; r++)
                    x = x * x % n;
                if (x != 1 && x != n - 1)
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The index-th prime, counting from Prime(1) = 2.
        /// </summary>
        public static BigInteger Prime(int index)
        {
            while (primes.Count < index)
                Sieve(Math.Max(1000, 2 * sieveLimit));

            return new BigInteger(primes[index - 1]);
        }

        /// <summary>
        /// The index of a prime (PrimeIndex(13) = 6). For any other number from 2 on, the negative
        /// index of the largest prime below it (PrimeIndex(14) = -6), and 0 below 2.
        /// </summary>
        public static long PrimeIndex(BigInteger number)
        {
            if (number < 2)
                return 0;
            long n = (long)number.value;
            if (sieveLimit < n)
                Sieve(Math.Max(n, 2 * sieveLimit));

            int index = primes.BinarySearch(n);
            return index >= 0 ? index + 1 : -~index;
        }

        /// <summary>
        /// The primes below 1000.
        /// </summary>
        public static List<long> SmallPrimes()
        {
            if (sieveLimit < 1000)
                Sieve(1000);

            return primes.FindAll(p => p < 1000);
        }

        private static void Sieve(long limit)
        {
            bool[] composite = new bool[checked((int)limit + 1)];
            List<long> found = new List<long>();
            for (long i = 2; i <= limit; i++)
                if (!composite[i])
                {
                    found.Add(i);
                    for (long j = i * i; j <= limit; j += i)
                        composite[j] = true;
                }
            primes = found;
            sieveLimit = limit;
        }

        /// <summary>
        /// The zero-based index of the top bit of |number|.
        /// </summary>
        public static long Msb(BigInteger number) => (long)Num.Abs(number.value).GetBitLength() - 1;

        /// <summary>
        /// 2^bit.
        /// </summary>
        public static BigInteger setBit(long bit) => new BigInteger(Num.One << checked((int)bit));

        /// <summary>
        /// ~(2^bit): every bit but this one set, so ANDing with it clears the bit.
        /// </summary>
        public static BigInteger unsetBit(long bit) => new BigInteger(~(Num.One << checked((int)bit)));

        public static bool IsBitSet(BigInteger number, long bit) => !((number.value >> checked((int)bit)) & 1).IsZero;

        /// <summary>
        /// The positions of the set bits of number, highest first.
        /// </summary>
        public object[] BitsSet(BigInteger number)
        {
            List<object> bits = new List<object>();
            for (long bit = Msb(number); bit >= 0; bit--)
                if (IsBitSet(number, bit))
                    bits.Add(bit);

            return bits.ToArray();
        }
    }
}
