/*
 * Subclass that adds nothing, so it behaves exactly like ClsASSETScanDataControl.
 */
using Control.STK;

namespace Control.STK
{
    public class ClsASSETTWOScanDataControl : ClsASSETScanDataControl
    {
        public ClsASSETTWOScanDataControl()
        {
        }

    }
}
