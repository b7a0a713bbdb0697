namespace MobileFitting.Core.BusinessLayer.PinSetup
{
    #region

    #endregion

    #region

    #endregion

    /// <summary>
    ///     This class is used to apply timer to pin errors
    /// </summary>
    public class PinSetupErrorTimer
    {
        /// <summary>
        ///     Timer In sec.
        /// </summary>
        public static int GetDelay(int counter, int previousWaitingTime)
        {
            // Start time banking
            if ((previousWaitingTime > 0) || counter >= 3)
            {
                // The first wait of 10 seconds is given only on exactly the third failure. Each
                // later wait doubles the previous one: 10, 20, 40.
                if (counter == 3 && previousWaitingTime == 0)
                {
                    return 10;
                }
                if (previousWaitingTime > 0)
                {
                    return previousWaitingTime*2;
                }
            }
            // A count other than 3 with no previous wait gives 0, and so does a negative previous
            // wait.
            return 0;
        }
    }
}
