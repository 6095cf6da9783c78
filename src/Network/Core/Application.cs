namespace STSP.Network.Core
{
    /// <summary>
    /// The simulation application the program currently works through; set when the sim app connects.
    /// </summary>
    static class Application
    {
        public static ISimulationApplication currentApp;
    }
}
