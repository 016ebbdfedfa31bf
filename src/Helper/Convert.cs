using System;
using System.Linq;

namespace Alrato.Telamon.Framework.General.Helper
{
    public static class Convert
    {
        /// <summary>
        /// Convert a string to an enum of a given type, 
        /// with another parameter specifying if you want to be extra careful 
        /// and check if the value contained in the string is actually an enum value before doing the 
        /// conversions, because Enum.Parse will not report back an error if the value you are trying to convert 
        /// from does not exist in the enum
        /// </summary>
        /// <typeparam name="TEnum"></typeparam>
        /// <param name="value"></param>
        /// <param name="checkCorrect"></param>
        /// <returns></returns>
        public static TEnum StringToEnum<TEnum>(string value, bool checkCorrect)
        {
            // Enum.Parse also accepts numeric strings such as "42", which yield a value even when
            // no member has it; checkCorrect rejects those.
            TEnum enumValue = (TEnum)Enum.Parse(typeof(TEnum), value);

            if (checkCorrect == true)
            {
                if (!Enum.IsDefined(typeof(TEnum), enumValue))
                {
                    throw new Exception("Enum value=" + value + " not supported for type=" + typeof(TEnum));
                }
            }

            return enumValue;
        }

        public static TEnum StringToEnum<TEnum>(string value)
        {
            // This overload never checks the value against the enum members.
            if (value == null)
            {
                throw new ArgumentNullException("StringToEnum:value");
            }

            return StringToEnum<TEnum>(value, false);
        }

        public static TCastType Cast<TCastType>(object obj)
        {
            if (obj == null)
            {
                // For value types null yields the default, e.g. 0 for int; a non-null obj of an
                // incompatible type throws InvalidCastException.
                return default(TCastType);
            }

            return (TCastType)obj;
        }

    }
}
