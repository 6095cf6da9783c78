/*
 * Runs every initializer once at startup, strictly one after another. The async ones are awaited
 * and the synchronous ones block, so each step finishes before the next begins. A debug line is
 * logged after each step. An exception stops the remaining steps.
 */
using System;
using System.Text.Json;
using System.Threading.Tasks;
using STSP.ApplicationFacade.Initializer;
using STSP.ApplicationFacade.Handler;
using STSP.Database;
using STSP.SimulationProcess.Scoring.ARSystem;
using Serilog;

namespace STSP.ApplicationFacade
{
    class InitialStarter
    {
        public async Task Start()
        {
            await new ListenerInitializer().Initialize();
            Log.Debug("ListenerInitializer done");
            await new ScoreBoardInitializer().Initialize();
            Log.Debug("ScoreBoardInitializer done");
            await new SimulationAppConnectorInitializer().Initialize();
            Log.Debug("SimulationAppConnectorInitializer done");
            await new HardManipulationInitializer().Initialize();
            Log.Debug("HardManipulationInitializer done");
            // From here the initializers are synchronous, except the final one, which is awaited.
            new TrainingArgInitializer().Initialize();
            Log.Debug("TrainingArgInitializer done");
            new HardwareInfoInitializer().Initialize();
            Log.Debug("HardwareInfoInitializer done");
            new HardwareConnectionInfoInitializer().Initialize();
            Log.Debug("HardwareConnectionInfoInitializer done");
            new CameraInitializer().Initilize();
            Log.Debug("CameraInitializer done");
            new CurrentTraineeDataGridViewInitializer().Initialize();
            Log.Debug("CurrentTraineeDataGridViewInitializer done");
            await new ChooseTraineeDataGridViewInitializer().Initilaize();
            Log.Debug("ChooseTraineeDataGridViewInitializer done");
        }
    }
}
