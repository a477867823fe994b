/*
 * Tag types numbered 1 to 58, each with a Display description holding its sign code, plus All (−1)
 * for filtering and Undefined (0). ToString gives the member name, such as MUTCD_R1_1, while the
 * hyphenated code, R1-1, has to be read from the Display attribute by reflection. Every number is
 * explicit, so the order of the list does not change any stored value.
 */
using System.ComponentModel.DataAnnotations;
namespace BelteDex.JamLogic.Model.Constants
{
	public enum SasTypes
	{
		/// <summary>
		/// Any tag type; used as a filter value.
		/// </summary>
		All = -1,
		/// <summary>
		/// Undefined is 0, the default, so an unset field is neither All nor a tag.
		/// </summary>
		Undefined = 0,
		[Display(Description = "Cone")]
		MUTCD_Cone = 1,
		[Display(Description = "G20-05aP")]
		MUTCD_G20_05aP = 2,
		[Display(Description = "G20-2")]
		MUTCD_G20_2 = 3,
		[Display(Description = "M6-1L")]
		MUTCD_M6_1L = 4,
		[Display(Description = "M6-1R")]
		MUTCD_M6_1R = 5,
		[Display(Description = "M6-3")]
		MUTCD_M6_3 = 6,
		[Display(Description = "R1-1")]
		MUTCD_R1_1 = 7,
		[Display(Description = "R2-1-45")]
		MUTCD_R2_1_45 = 8,
		/// <summary>
		/// The name lacks the -50 that its description R2-1-50 carries, unlike R2-1-45 and R2-1-55
		/// beside it, so ToString and the description differ by more than separators here.
		/// </summary>
		[Display(Description = "R2-1-50")]
		MUTCD_R2_1 = 9,
		[Display(Description = "R2-1-55")]
		MUTCD_R2_1_55 = 10,
		[Display(Description = "R3-2L")]
		MUTCD_R3_2L = 11,
		[Display(Description = "R3-2R")]
		MUTCD_R3_2R = 12,
		[Display(Description = "R4-1")]
		MUTCD_R4_1 = 13,
		[Display(Description = "R4-7")]
		MUTCD_R4_7 = 14,
		[Display(Description = "R4-V7L")]
		MUTCD_R4_V7L = 15,
		[Display(Description = "R4-V7R")]
		MUTCD_R4_V7R = 16,
		[Display(Description = "R11-2")]
		MUTCD_R11_2 = 17,
		[Display(Description = "Type-3-vdot")]
		MUTCD_Type_3_vdot = 18,
		[Display(Description = "W1-4L")]
		MUTCD_W1_4L = 19,
		[Display(Description = "W1-4R")]
		MUTCD_W1_4R = 20,
		[Display(Description = "W1-6L")]
		MUTCD_W1_6L = 21,
		[Display(Description = "W1-6R")]
		MUTCD_W1_6R = 22,
		[Display(Description = "W1-8L")]
		MUTCD_W1_8L = 23,
		[Display(Description = "W1-8R")]
		MUTCD_W1_8R = 24,
		[Display(Description = "W3-5")]
		MUTCD_W3_5 = 25,
		[Display(Description = "W4-2L")]
		MUTCD_W4_2L = 26,
		[Display(Description = "W4-2R")]
		MUTCD_W4_2R = 27,
		[Display(Description = "W6-3")]
		MUTCD_W6_3 = 28,
		[Display(Description = "W9-2L")]
		MUTCD_W9_2L = 29,
		[Display(Description = "W9-2R")]
		MUTCD_W9_2R = 30,
		[Display(Description = "W9-3L")]
		MUTCD_W9_3L = 31,
		[Display(Description = "W9-3R")]
		MUTCD_W9_3R = 32,
		[Display(Description = "W20-1")]
		MUTCD_W20_1 = 33,
		[Display(Description = "R5-18c")]
		MUTCD_R5_18c = 34,
		[Display(Description = "W20-5aR2")]
		MUTCD_W20_5aR2 = 35,
		[Display(Description = "W20-5aL2")]
		MUTCD_W20_5aL2 = 36,
		[Display(Description = "W3-5b")]
		MUTCD_W3_5b = 37,
		[Display(Description = "R2-1a")]
		MUTCD_R2_1a = 38,
		/// <summary>
		/// VM_0001 and VM_0002 (56) carry plain-word descriptions, Worker and Truck, rather than
		/// sign codes.
		/// </summary>
		[Display(Description = "Worker")]
		VM_0001 = 39,
		[Display(Description = "P-10")]
		QC_P_10 = 40,
		[Display(Description = "P-60-D")]
		QC_P_60_D = 41,
		[Display(Description = "P-140-1")]
		QC_P_140_1 = 42,
		[Display(Description = "P-B-1")]
		QC_P_B_1 = 43,
		[Display(Description = "T-10")]
		QC_T_10 = 44,
		[Display(Description = "T-50-1")]
		QC_T_50_1 = 45,
		[Display(Description = "T-60")]
		QC_T_60 = 46,
		[Display(Description = "T-100-1-D")]
		QC_T_100_1_D = 47,
		[Display(Description = "T-100-1-G")]
		QC_T_100_1_G = 48,
		[Display(Description = "T-110-P-35")]
		QC_T_110_P_35 = 49,
		/// <summary>
		/// MUTCD_W16_5pL at 50 sits among the QC values; its place in the list does not affect its
		/// number.
		/// </summary>
		[Display(Description = "W16-5pL")]
		MUTCD_W16_5pL = 50,
		[Display(Description = "T-40")]
		QC_T_40 = 51,
		[Display(Description = "T-80-2")]
		QC_T_80_2 = 52,
		[Display(Description = "T-90-2-D")]
		QC_T_90_2_D = 53,
		[Display(Description = "T-90-2-G")]
		QC_T_90_2_G = 54,
		[Display(Description = "T-D-170-2")]
		QC_T_D_170_2 = 55,
		[Display(Description = "Truck")]
		VM_0002 = 56,
		/// <summary>
		/// W_21_6 has no prefix, unlike the other sign members.
		/// </summary>
		[Display(Description = "W-21-6")]
		W_21_6 = 57,
		/// <summary>
		/// 58 is the highest tag number; All at −1 lies below every tag.
		/// </summary>
		[Display(Description = "R2-1-70")]
		MUTCD_R2_1_70 = 58
	}
}
