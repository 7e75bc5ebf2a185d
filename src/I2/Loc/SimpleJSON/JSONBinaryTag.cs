/*
 * Numbers the kinds of JSON node: array, object and typed values. The numbers start at one.
 */
using System;
using Debug = UnityEngine.Debug;

namespace I2.Loc.SimpleJSON
{
    public enum JSONBinaryTag
    {
        Array         = 1,
        Class         = 2,
        Value         = 3,
        IntValue      = 4,
        DoubleValue   = 5,
        BoolValue     = 6,
        FloatValue    = 7,
    }
}
