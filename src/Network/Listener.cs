using MqttNetWrapper;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;

namespace STSP.Network
{
    /// <summary>
    /// Runs an action for the messages of one event that arrive on this program's SIM_ID class.
    /// </summary>
    class Listener
    {
        public string EventName;
        public Func<Message, Task> eventAction;

        /// <summary>
        /// One listener per Event constant; a single subscription to the SIM_ID class hands each
        /// incoming message to the listener of its EventName. Other interaction handlers stay.
        /// </summary>
        public static List<Listener> CreateListenerOnes()
        {
            var simId = ConfigurationManager.AppSettings.Get("SIM_ID");
            var listeners = typeof(Event).GetFields()
                .Select(field => new Listener { EventName = (string)field.GetValue(null) }).ToList();
            manager.Instance.RecieveInteractionEvent += (className, publisher, payload) => {
                if (className != simId) return;
                var message = JsonSerializer.Deserialize<Message>(payload, SimulationApplication.MessageJson);
                listeners.Find(listener => listener.EventName == message.EventName)?.eventAction?.Invoke(message);
            };
            manager.Instance.ChangeTopicSubscribe(manager.ActionToggle.SUBSCRIBE, String.Format(manager.SUB_INTER, simId)).Wait();
            return listeners;
        }
    }
}
