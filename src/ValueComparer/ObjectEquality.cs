using System;

namespace Alrato.Telamon.Framework.General.ValueComparer
{
    public static class ObjectEquality
    {
        /// <summary>
        /// Compare two scalar values (i.e. values that implement IComparable).  
        /// This will compare strings, enumerations, ints, floats, doubles, decimals, dates
        /// </summary>
        /// <param name="value1"></param>
        /// <param name="value2"></param>
        /// <returns></returns>
        public static bool AreEqual(object value1, object value2)
        {
            // Two nulls are equal; a null never equals a non-null value.
            if (value1 == null)
            {
                if (value2 == null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            else
            {
                if (value2 == null)
                {
                    return false;
                }
            }

            // Only value1 must be IComparable; its CompareTo decides whether value2's type is
            // accepted, and built-in types throw ArgumentException for another type, e.g. int 1
            // against long 1.
            IComparable icmp1 = value1 as IComparable;
            if (icmp1 == null)
            {
                throw new InvalidOperationException("Values do not implement IComparable");
            }

            int result = icmp1.CompareTo(value2);

            return result==0;
        }

    }
}
