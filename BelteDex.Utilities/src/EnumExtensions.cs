using System;
using System.Collections.Generic;

namespace BelteDex.Utilities
{
    public static class EnumExtensions
    {
        /// <summary>
        /// The members of the value's enum whose bits are all set in the value, in numeric order.
        /// A member whose value is zero is always among them, so a value with no bit set still
        /// yields that member.
        /// </summary>
        public static IEnumerable<Enum> GetFlags(this Enum value)
        {
            foreach (Enum flag in Enum.GetValues(value.GetType()))
            {
                if (value.HasFlag(flag))
                {
                    yield return flag;
                }
            }
        }
    }
}
