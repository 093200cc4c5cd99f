using System;
using System.Diagnostics;
using System.Linq;

namespace Number_Theory
{
    /// <summary>
    /// Times a NumberTheory method. Each TimeMethodBig runs the method once under a Stopwatch and
    /// returns the text "&lt;elapsed ms&gt; &lt;result&gt;", an array result written as its
    /// elements separated by spaces.
    /// </summary>
    public class Time
    {
        public delegate TResult Func<T, TResult>(T arg);
        public delegate TResult Func<T1, T2, TResult>(T1 arg1, T1 arg2, T2 arg3);
        public delegate TResult Func<T1, T2, T3, TResult>(T1 arg1, T2 arg2, T2 arg3, T3 arg4);

        public string TimeMethodBig<T, TResult>(Func<T, TResult> method, T arg)
        {
            Stopwatch sw = Stopwatch.StartNew();
            return Text(sw, method(arg));
        }

        public string TimeMethodBig<T1, T2, TResult>(Func<T1, T2, TResult> method, T1 arg1, T1 arg2, T2 arg3)
        {
            Stopwatch sw = Stopwatch.StartNew();
            return Text(sw, method(arg1, arg2, arg3));
        }

        public string TimeMethodBig<T1, T2, T3, TResult>(Func<T1, T2, T3, TResult> method, T1 arg1, T2 arg2, T2 arg3, T3 arg4)
        {
            Stopwatch sw = Stopwatch.StartNew();
            return Text(sw, method(arg1, arg2, arg3, arg4));
        }

        private static string Text(Stopwatch sw, object result)
        {
            sw.Stop();
            if (result is Array array)
                return sw.ElapsedMilliseconds + " " + string.Join(" ", array.Cast<object>());

            return sw.ElapsedMilliseconds + " " + result;
        }
    }
}
