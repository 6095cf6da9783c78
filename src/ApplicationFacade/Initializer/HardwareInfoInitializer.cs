/*
 * Resolves the Facade instance through the software instance-request chain. Initialize does
 * nothing further with it.
 */
using STSP.ApplicationFacade.Handler;
using STSP.SimulationProcess.SensorSystem;
using STSP.SimulationProcess.Software.Subsystem;
using STSP.Network.Core;


namespace STSP.ApplicationFacade.Initializer
{
    class HardwareInfoInitializer
    {
        public void Initialize()
        {
            Facade facade = SoftwareInstanceReponsibilityChain.Instance.SendInstanceRequest(typeof(Facade)) as Facade;
        }
    }
}
