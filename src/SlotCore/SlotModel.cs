/*
 * Plain settings holder for the slot: the per-line bet list and the line limits, with no
 * validation. SlotController cycles through BetsList and uses MaxLine for max bet.
 */
namespace SlotCore
{
	public class SlotModel
	{
		private int[] betArray;

		private int maxLine;

		private int minLine;

		private int stepLine;

		public int[] BetsList
		{
			get { return betArray; }
			set { betArray = value; }
		}

		public int MaxLine
		{
			get { return maxLine; }
			set { maxLine = value; }
		}

		public int MinLine
		{
			get { return minLine; }
			set { minLine = value; }
		}

		public int StepLine
		{
			get { return stepLine; }
			set { stepLine = value; }
		}
	}
}
