using STSP.SimulationProcess.SensorSystem;
using System.Configuration;
using System.Threading.Tasks;

namespace STSP.ApplicationFacade.Initializer
{
    partial class ListenerInitializer : FacadeClient { }

    partial class HardManipulationInitializer : FacadeClient { }

    partial class ChooseTraineeDataGridViewInitializer : FacadeClient { }

    partial class ScoreBoardInitializer : FacadeClient
    {
        /// <summary>The sim type the database holds.</summary>
        public string ChosenSimType => this.Facade.DatabaseAcess.GetSimType();
        public DatabaseMonitors DatabaseMonitors =>
            SensorSystemInstanceReponsibilityChain.InstanceDict.SendInstanceRequest(DatabaseMonitors.ID) as DatabaseMonitors;
    }

    /// <summary>
    /// Activates the sim app with the codebook, connection config and settings that App.config names.
    /// </summary>
    class SimulationAppConnectorInitializer : FacadeClient
    {
        public async Task Initialize()
        {
            await this.Facade.ActivateSimApp(ConfigurationManager.AppSettings.Get("SIM_CODEBOOK_PATH"),
                ConfigurationManager.AppSettings.Get("SIM_CONNECTION_PATH"), ConfigurationManager.AppSettings.Get("SETTING_PATH"));
        }
    }
}
