/*
 * Converts object arrays to brace-wrapped text and back, with commas between the elements of a row
 * and semicolons between rows. Array2String handles one- or two-dimensional object arrays and
 * calls ToString on each element. String2Array splits the text and parses every piece as Int64. As
 * a result, a round trip returns long values whatever the original element type was. The class is
 * exposed to COM with an auto-dual interface, and the methods take and return plain objects.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices;

namespace Support_Methods
{
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    public class Support
    {
        public string Array2String(object ObjectA)
        {
            // Only object[] and object[,] pass the casts below; any other element type or a higher
            // rank throws InvalidCastException.
            Array ArrayA = (Array)ObjectA;
            string RetString = "{";
            if (ArrayA.Rank == 1)
            {
                object[] SingleArray = (object[])ObjectA;
                for (int a = 0; a <= SingleArray.GetUpperBound(0); a++)
                {
                    RetString += SingleArray[a].ToString();
                    if (a < SingleArray.GetUpperBound(0))
                    {
                        RetString += ",";
                    }
                }
            }
            else
            {
                object[,] DoubleArray = (object[,])ObjectA;
                // For example, a 2x2 array of 1,2,3,4 gives "{1,2;3,4}". A single row gives
                // "{1,2,3}", the same text as a one-dimensional array.
                if (DoubleArray.GetUpperBound(0) > 0)
                {
                    for (int a = 0; a <= DoubleArray.GetUpperBound(0); a++)
                    {
                        for (int b = 0; b <= DoubleArray.GetUpperBound(1); b++)
                        {
                            if (b > 0)
                                RetString += ",";
                            RetString += DoubleArray[a, b].ToString();
                        }
                        if (a != DoubleArray.GetUpperBound(0))
                            RetString += ";";
                    }
                }
                else
                {
                    for (int a = 0; a <= DoubleArray.GetUpperBound(1); a++)
                    {
                        RetString += DoubleArray[0, a].ToString();
                        if (a < DoubleArray.GetUpperBound(1))
                        {
                            RetString += ",";
                        }
                    }
                }
            }
            RetString += "}";
            return RetString;
        }

        public object String2Array(string StringArray)
        {
            // Without Force2D, text with no semicolon comes back as a one-dimensional array.
            return String2Array(StringArray, false);
        }
        public object String2Array(string StringArray, bool Force2D)
        {
            string[] SplitStrings, SplitString;
            string[] delim = { ";" };
            string[] comma = { "," };

            // Every brace is removed, not just the outer pair.
            string TmpString = StringArray.Replace("{", "").Replace("}", "");
            // With Force2D and no semicolon, the result is a 1xN array.
            if (TmpString.Contains(";") || Force2D)
            {
                SplitStrings = TmpString.Split(delim, StringSplitOptions.None);
                // The widest row sets the column count; a shorter row leaves its last columns null.
                object[,] RetDoubleValue = new object[SplitStrings.GetUpperBound(0) + 1, SplitStrings.Max(s => s.Split(comma, StringSplitOptions.None).Length)];
                for (int a = 0; a <= SplitStrings.GetUpperBound(0); a++)
                {
                    SplitString = SplitStrings[a].Split(comma, StringSplitOptions.None);
                    for (int b = 0; b <= SplitString.GetUpperBound(0); b++)
                    {
                        // Convert.ToInt64 tolerates surrounding spaces but throws FormatException
                        // on empty or non-numeric pieces, so "{}" throws.
                        RetDoubleValue[a, b] = Convert.ToInt64(SplitString[b]);
                    }
                }
                return RetDoubleValue;
            }
            else
            {
                SplitString = TmpString.Split(comma, StringSplitOptions.None);
                object[] RetArray = new object[SplitString.GetUpperBound(0) + 1];
                for (int a = 0; a <= SplitString.GetUpperBound(0); a++)
                {
                    RetArray[a] = Convert.ToInt64(SplitString[a]);
                }
                return RetArray;
            }
        }
    }
}
