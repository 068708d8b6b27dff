/*
 * Integer ids for item types, compared as plain ints. The values 7 and 11 have no name here.
 */
namespace Game.Const
{
	public class ItemTypeConst
	{
		public const int DEFAULT = 0;
		public const int CHARACTER = 1;
		public const int TRASH_CAN = 2;
		public const int HANGER = 3;
		public const int TOPS = 4;
		public const int PANTS = 5;
		public const int ICE_CREAM_MACHINE = 6;
		public const int STACK_FOOD = 8;
		public const int POPCORN = 9;
		public const int PILL = 10;
		/// <summary>
		/// The three tooth tool types take the consecutive ids 12 to 14.
		/// </summary>
		public const int TOOTH_TOOL_1 = 12;
		public const int TOOTH_TOOL_2 = 13;
		public const int TOOTH_TOOL_3 = 14;
	}

}
