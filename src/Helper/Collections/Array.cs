using System;
using System.Linq;

namespace Alrato.Telamon.Framework.General.Helper.Collections
{
    /// <summary>
    /// helper class that provides extra functionality for arrays
    /// </summary>
    public static class Array
    {
        #region Collection management

        /// <summary>
        /// Adds a object to the end of the array.
        /// </summary>
        /// <typeparam name="TType"></typeparam>
        /// <param name="source"></param>
        /// <param name="item"></param>
        /// <returns>A new instance of the array that contains all the previous item as 
        /// well as the newly added item.</returns>
        public static TType[] Add<TType>(TType[] source, TType item)
        {
            return Add<TType>(source, new TType[] { item });
        }

        /// <summary>
        /// Adds multiple objects to the end of the array.
        /// </summary>
        /// <typeparam name="TType"></typeparam>
        /// <param name="source"></param>
        /// <param name="items"></param>
        /// <returns>A new instance of the array that contains all the previous items as 
        /// well as the newly added items.</returns>
        public static TType[] Add<TType>(TType[] source, TType[] items)
        {
            // Concat builds a fresh array, so source is never modified; a null source or items
            // throws here, unlike Merge.
            return source.Concat(items.AsEnumerable()).ToArray();
        }

        /// <summary>
        /// Merges two arrays into a new destination array
        /// </summary>
        /// <typeparam name="TType"></typeparam>
        /// <param name="array1"></param>
        /// <param name="array2"></param>
        /// <returns></returns>
        public static TType[] Merge<TType>(TType[] array1, TType[] array2)
        {
            // Null arrays count as empty; when only one is null the other is returned as is, not
            // copied, so the caller shares it.
            if (array1 == null && array2 == null)
            {
                return new TType[] { };
            }
            else
                if (array1 == null)
                {
                    return array2;
                }
                else
                    if (array2 == null)
                    {
                        return array1;
                    }

            // A new array is built only when both are non-null, e.g. [1,2] and [3] give [1,2,3].
            return Array.Add<TType>(array1, array2);
        }
        #endregion


    }
}
