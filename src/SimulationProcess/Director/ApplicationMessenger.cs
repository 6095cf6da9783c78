using STSP.Network;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace STSP.SimulationProcess.Director
{
    /// <summary>
    /// One course control argument.
    /// </summary>
    class ControlParams
    {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    /// <summary>
    /// A course control that the director passes on to the simulation.
    /// </summary>
    class DirectorPassiveControlMessage
    {
        public List<ControlParams> Params { get; }
        public DirectorPassiveControlMessage(List<ControlParams> args)
        {
            Params = args;
        }
    }

    /// <summary>
    /// Sends course controls to the Federate app.
    /// </summary>
    class ApplicationMessenger
    {
        private readonly ISimulationApplication federate;
        public ApplicationMessenger(ISimulationApplication federate)
        {
            this.federate = federate;
        }
        public async Task SendToSimApplication(DirectorPassiveControlMessage message, Destination Sender)
        {
            await federate.Send(new Message
            {
                EventName = Event.CONTROL_COURSE,
                Sender = Sender.ToString(),
                ArgumentDict = message.Params.ToDictionary(p => p.Key, p => p.Value)
            });
        }
    }
}
