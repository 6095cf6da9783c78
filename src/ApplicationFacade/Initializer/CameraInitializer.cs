/*
 * Resolves the Facade and DatabaseMonitors instances through the instance-request chains, then has
 * the current simulation application, Application.currentApp, load its camera settings.
 */
using STSP.SimulationProcess.SensorSystem;
using STSP.SimulationProcess.Software.Subsystem;
using STSP.Network.Core;
using STSP.Network;

namespace STSP.ApplicationFacade.Initializer
{
    class CameraInitializer
    {
        public void Initilize()
        {
            Facade facade = SoftwareInstanceReponsibilityChain.Instance.SendInstanceRequest(typeof(Facade)) as Facade;
            ISimulationApplication app = Application.currentApp;
            DatabaseMonitors databaseMonitors = SensorSystemInstanceReponsibilityChain.InstanceDict.SendInstanceRequest(DatabaseMonitors.ID) as DatabaseMonitors;

            app.InitLoadCameraSetting();
        }
    }
}
