/*
 * Maps a RiskGame value to a new controller for that risk game; CARD and CARD2 each get their own
 * class, and any other value returns null.
 */
namespace SlotCore
{
    public class RiskGameFabric
    {
        public static IRiskGame GetController(RiskGame type)
        {
            IRiskGame Risk = null;

            switch (type)
            {
                case RiskGame.CARD:
                    Risk = new RiskCardController();
                    break;
                case RiskGame.CARD2:
                    Risk = new RiskCard2Controller();
                    break;
            }

            return Risk;
        }
    }
}
