/*
 * Event control operators numbered explicitly 1 to 22; most come in pairs with the opposite member
 * right after, such as EqualToObject 17 and NotEqualToObject 18.
 */
namespace BelteDex.JamLogic.Model.Constants
{
    public enum EventControlConfigOperator
    {
        Other = 1,
        OnChange = 2,
        GreatherThanValue = 3,
        NotGreatherThanValue = 4,
        LessThanValue = 5,
        NotLessThanValue = 6,
        GreatherThanObject = 7,
        NotGreatherThanObject = 8,
        LessThanObject = 9,
        NotLessThanObject = 10,
        /// <summary>
        /// The range operators take 11 to 16, after the value and object comparisons; the bit
        /// operators 19 to 22 come last.
        /// </summary>
        InsideRangeValues = 11,
        OutsideRangeValues = 12,
        InsideGtoLt1 = 13,
        OutsideLtoGt1 = 14,
        InsideGt2Lto = 15,
        OutsideLt2Gto = 16,
        EqualToObject = 17,
        NotEqualToObject = 18,
        AndValue = 19,
        NorValue = 20,
        OnBitChangeValue = 21,
        AndMaskingObject = 22,
    }
}
