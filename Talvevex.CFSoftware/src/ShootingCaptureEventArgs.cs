/*
 * Carries a shooting capture's outcome: the pass flag and error text go to the base
 * SequenceEventArgs, and IsAbortRequested records whether it ended by abort.
 */
namespace Talvevex.CFSoftware
{
    public class ShootingCaptureEventArgs : Talvevex.Communication.SequenceEventArgs
    {
        #region Constructor
        public ShootingCaptureEventArgs(bool isAbortRequested, bool passed, string error)
            : base(passed, error)
        {
            this.IsAbortRequested = isAbortRequested;
        }
        #endregion

        #region Properties
        public bool IsAbortRequested { get; private set; }
        #endregion
    }
}
