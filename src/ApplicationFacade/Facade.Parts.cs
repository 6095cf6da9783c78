using MqttNetWrapper;
using STSP.ApplicationFacade.Handler;
using STSP.Database;
using STSP.EventListeners.Listeners;
using STSP.Network;
using STSP.Network.Connection;
using STSP.Setting;
using STSP.SimulationProcess.Director;
using STSP.SimulationProcess.Scoring.ARSystem;
using STSP.SimulationProcess.SensorSystem;
using STSP.SimulationProcess.Software.Subsystem;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace STSP.ApplicationFacade
{
    partial class Facade
    {
        /// <summary>
        /// One application per Destination, in Destination's order.
        /// </summary>
        private readonly List<ISimulationApplication> simulationApplications = Enum.GetValues(typeof(Destination)).Cast<Destination>()
            .Select(destination => (ISimulationApplication)new SimulationApplication(destination)).ToList();
        private readonly SimConnectionManager SimulationApplicationsConnectionManager = new SimConnectionManager();
        private readonly XRConnectionManager XRConnectionManager = new XRConnectionManager();
        private readonly SimInitializer SimInitializer = new SimInitializer();
        private readonly SimInitializer XRsInitializer = new SimInitializer();
        public readonly DatabaseAccess DatabaseAcess = new DatabaseAccess();
        private readonly DatabaseRegisterHandler DatabaseRegisterHandler = new DatabaseRegisterHandler();
        private readonly DatabaseMonitors DatabaseMonitors = new DatabaseMonitors();
        internal readonly TrainPreparer TrainPreparer = new TrainPreparer();
        private readonly ApplicationRegistrar ApplicationRegistrar;
        private readonly ApplicationMessenger ApplicationMessenger;

        /// <summary>
        /// Registers itself and its monitors, so the initializers can reach them.
        /// </summary>
        public Facade()
        {
            this.ApplicationRegistrar = new ApplicationRegistrar(this.GetApp(Destination.XR), guids =>
            {
                this.DatabaseRegisterHandler.RegisterXRsAttendGUIDList(guids);
                this.updateListActions.ForEach(action => action?.Invoke());
                this.needToUpdateAttendList = false;
            });
            this.ApplicationMessenger = new ApplicationMessenger(this.GetApp(Destination.Federate));
            SoftwareInstanceReponsibilityChain.Instance.Register(typeof(Facade), this);
            SensorSystemInstanceReponsibilityChain.InstanceDict.Register(DatabaseMonitors.ID, this.DatabaseMonitors);
        }

        private void ConnectTrainee(string account, string password)
        {
            this.XRConnectionManager.ConnectTrainee(account, password);
        }

        /// <summary>
        /// Each PlayMusic listener of the settings plays its URL when its attribute arrives from its
        /// destination; the Federate app becomes the current app.
        /// </summary>
        private async Task ConnectSimApp(string settingPth)
        {
            foreach (var listener in new Reader(settingPth).Listeners.Where(l => l.ActionName == ActionName.PlayMusic.ToString()))
            {
                var app = this.GetApp((Destination)Enum.Parse(typeof(Destination), listener.Destination));
                app.AssignRecieveAttributeAction(listener.TargetClass, listener.TargetArgument,
                    new PlayMusicListener { URL = listener.Arguments["URL"] }.Action, listener.Index);
                await app.SubscribeObjectAttribute(listener.TargetClass, listener.TargetArgument);
            }
            STSP.Network.Core.Application.currentApp = this.GetApp(Destination.Federate);
            this.SimulationApplicationsConnectionManager.IsConnect = manager.Instance.IsConnected;
        }
    }

    /// <summary>
    /// A part of the program that works through the Facade registered in the software chain.
    /// </summary>
    abstract class FacadeClient
    {
        protected Facade Facade => SoftwareInstanceReponsibilityChain.Instance.SendInstanceRequest(typeof(Facade)) as Facade;
        public ISimulationApplication GetApp(Destination destination) => this.Facade.GetApp(destination);
    }
}
