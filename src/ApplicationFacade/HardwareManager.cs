using STSP.Network;
using STSP.SimulationProcess.SensorSystem;
using STSP.SimulationProcess.Software.Subsystem;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace STSP.ApplicationFacade
{
    /// <summary>
    /// The hardware of the station; their status and connection info go to Screen2.
    /// </summary>
    static class HardwareManager
    {
        public static List<Hardware> AllHardwares { get; } = new List<Hardware>
        {
            new Joystick(), new FAB10(), new Parrot(),
            new Hardware("STATUS_CLIENT_CONNECTED"), new Hardware("STATUS_CLIENT_DISCONNECTED")
        };

        private static ISimulationApplication Screen2 =>
            (SoftwareInstanceReponsibilityChain.Instance.SendInstanceRequest(typeof(Facade)) as Facade).GetApp(Destination.Screen2);

        public static Task SendHardStatus(string eventName)
        {
            return Screen2.Send(new Message { EventName = eventName });
        }

        /// <summary>
        /// Tells Screen2 which hardware the station connects, by event name.
        /// </summary>
        public static Task SendHardwareConnectionInfo()
        {
            return Screen2.Send(new Message
            {
                EventName = "HARDWARE_CONNECTION_INFO",
                Content = string.Join(",", AllHardwares.Select(h => h.EventName))
            });
        }
    }
}
