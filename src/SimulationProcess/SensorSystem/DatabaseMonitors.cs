using STSP.SimulationProcess.Scoring;
using STSP.SimulationProcess.Software.Subsystem;

namespace STSP.SimulationProcess.SensorSystem
{
    /// <summary>
    /// The monitors, by ID.
    /// </summary>
    class SensorSystemInstanceReponsibilityChain : InstanceReponsibilityChain<string>
    {
        public static SensorSystemInstanceReponsibilityChain InstanceDict { get; } = new SensorSystemInstanceReponsibilityChain();
    }

    /// <summary>
    /// Watches the training data; holds the score board's scoring system.
    /// </summary>
    class DatabaseMonitors
    {
        public const string ID = nameof(DatabaseMonitors);
        public ScoreManipulatingSystem ScoreManipulatingSystem { get; } = new ScoreManipulatingSystem();
    }
}
