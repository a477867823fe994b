using System;
using System.Collections;

namespace BelteDex.Utilities
{
    public static class Validation
    {
        /// <summary>
        /// Throws ArgumentOutOfRangeException when the number of items is below min or above max.
        /// A null collection counts as empty.
        /// </summary>
        public static void ValidateCount(ICollection value, int min, int max, string name)
        {
            var count = value?.Count ?? 0;
            if (count < min || count > max)
            {
                throw new ArgumentOutOfRangeException(name, count, $"{name} must be between {min} and {max}.");
            }
        }
    }
}
