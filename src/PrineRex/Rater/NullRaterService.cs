/*
 * Rater service whose ShowRater and RateClicked do nothing.
 */
namespace PrineRex.Rater
{
    public class NullRaterService : IRaterService
    {
        public void ShowRater()
        {

        }

        public void RateClicked()
        {

        }
    }
}
