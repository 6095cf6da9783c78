/*
 * Sends hardware connection info through HardwareManager and blocks until it finishes. A failure
 * comes out of Wait as an AggregateException.
 */
using STSP.Setting.Arguments;

namespace STSP.ApplicationFacade.Initializer
{
    class HardwareConnectionInfoInitializer
    {
        public void Initialize()
        {
            var task=HardwareManager.SendHardwareConnectionInfo();
            task.Wait();
        }

    }
}
