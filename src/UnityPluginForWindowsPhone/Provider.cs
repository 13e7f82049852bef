/*
 * Switches a shared number format on or off and parses floats with it. When no format is set,
 * parsing returns 0 instead of reading the text.
 */
using System;
using System.Globalization;
namespace UnityPluginForWindowsPhone
{
    public class Provider
    {
        public static NumberFormatInfo pd = null;
        public static bool isset = false;
        public Provider(){}
        public static void setprovider(int i)
        {
            // A value of 1 clears the format. Any other value builds one with '.' as the decimal
            // separator and ',' groups of 3.
            if (i == 1)
            {
                pd = null;
                isset = false;
            }
            else
            {
                pd = new NumberFormatInfo();
                pd.NumberDecimalSeparator = ".";
                pd.NumberGroupSeparator = ",";
                pd.NumberGroupSizes = new int[] { 3 };
                isset = true;
            }
        }

        public static float convertfloat(String s)
        {
            // The styles allow whitespace, a leading sign, a decimal point and an exponent, but
            // not group separators. So "1.5e2" gives 150, while "1,234" throws a FormatException.
            if (pd != null)
                return float.Parse(s, NumberStyles.Integer | NumberStyles.AllowExponent | NumberStyles.AllowDecimalPoint, pd);
            return 0f;
        }
    }
}
