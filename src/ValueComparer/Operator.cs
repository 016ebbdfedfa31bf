/*
 * Comparison operators stored as 16-bit values, numbered explicitly from zero to four.
 */
using System;

namespace Alrato.Telamon.Framework.General.ValueComparer
{
    public enum Operator : Int16
    {
        Equal = 0,
        GreaterThan = 1,
        GreaterThanOrEqual = 2,
        LessThan = 3,
        LessThanOrEqual = 4
    }
}
