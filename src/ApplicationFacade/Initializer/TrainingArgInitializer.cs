/*
 * Resolves the Facade instance through the software instance-request chain. Initialize does
 * nothing further with it.
 */
using STSP.Network.Core;
using STSP.SimulationProcess;
using STSP.SimulationProcess.ManipulatingSystem.Level;
using STSP.SimulationProcess.SensorSystem;
using STSP.SimulationProcess.Software.Subsystem;
using System.Text.Json;


using STSP.ApplicationFacade.Handler;

namespace STSP.ApplicationFacade.Initializer
{
    class TrainingArgInitializer
    {
        public void Initialize()
        {
            Facade facade = SoftwareInstanceReponsibilityChain.Instance.SendInstanceRequest(typeof(Facade)) as Facade;

        }
    }
}
