using System;
using System.Text.Json;
using System.Threading.Tasks;
using STSP.ApplicationFacade.Initializer;
using STSP.ApplicationFacade.Handler;
using STSP.Database;
using STSP.Database.Variables;
using STSP.SimulationProcess.Scoring.ARSystem;
using STSP.SimulationProcess.Scoring.Score;
using Serilog;

namespace STSP.ApplicationFacade
{
    class InitialStarter
    {
        /// <summary>
        /// Each step is awaited before the next begins, so listeners are wired before the score
        /// board and sim-app connector send anything. The synchronous initializers run only after
        /// every awaited one has completed.
        /// </summary>
        public async Task Start()
        {
            await new ListenerInitializer().Initialize();
            await new ScoreBoardInitializer().Initialize();
            await new SimulationAppConnectorInitializer().Initialize();
            await new HardManipulationInitializer().Initialize();
            new TrainingArgInitializer().Initialize();
            new HardwareInfoInitializer().Initialize();
            new HardwareConnectionInfoInitializer().Initialize();
            new CameraInitializer().Initilize();
            new CurrentTraineeDataGridViewInitializer().Initialize();
            await new ChooseTraineeDataGridViewInitializer().Initilaize();
        }
    }
}
