/*
 * Comparison operations a trigger can apply, numbered 1 to 22, with no 0 member.
 */
namespace BelteDex.JamLogic.Model.Constants;

public enum TriggerOperation {
	Other = 1,
	OnChange = 2,
	/// <summary>
	/// The Value and Object comparisons come in pairs, each test followed by its Not form, such as
	/// GreaterThanValue and NotGreaterThanValue.
	/// </summary>
	GreaterThanValue = 3,
	NotGreaterThanValue = 4,
	LessThanValue = 5,
	NotLessThanValue = 6,
	GreaterThanObject = 7,
	NotGreaterThanObject = 8,
	LessThanObject = 9,
	NotLessThanObject = 10,
	InsideRangeValues = 11,
	OutsideRangeValues = 12,
	InsideGtoLt1 = 13,
	OutsideLtoGt1 = 14,
	InsideGt2Lt0 = 15,
	OutsideLt2Gto = 16,
	EqualToObject = 17,
	NotEqualToObject = 18,
	AndValue = 19,
	NorValue = 20,
	OnBitChangeValue = 21,
	AndMaskingObject = 22
}
