/*
 * Turns interaction messages from the broker client into typed device readings. Each device hooks
 * the client's shared interaction event, then subscribes to its own interaction topic; the
 * subclasses only declare the members that incoming JSON fills. When a message for the device's
 * class arrives, its JSON is copied onto the instance and hard_event tells listeners to read the
 * new values.
 */
using MqttNetWrapper;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;

namespace STSP.SimulationProcess.SensorSystem
{
    /// <summary>
    /// A device whose data arrives as interactions of the class EventName; each arrival is read
    /// into the device's members, then hard_event is raised.
    /// </summary>
    class Hardware
    {
        public string EventName { get; }
        public event EventHandler hard_event;

        public Hardware(string eventName)
        {
            EventName = eventName;
            // The handler is attached before the subscription below, so a message that arrives as
            // soon as the subscription is made is not lost. The event is shared by all devices, so
            // each device drops messages meant for other classes.
            manager.Instance.RecieveInteractionEvent += (className, publisher, payload) =>
            {
                if (className != EventName) return;
                // Replace gives a collection member such as Parrot_Action_Dic a new object for
                // each payload, so keys from an earlier message don't linger.
                JsonConvert.PopulateObject(payload, this, new JsonSerializerSettings { ObjectCreationHandling = ObjectCreationHandling.Replace });
                hard_event?.Invoke(this, EventArgs.Empty);
            };
            manager.Instance.ChangeTopicSubscribe(manager.ActionToggle.SUBSCRIBE, String.Format(manager.SUB_INTER, eventName)).Wait();
        }
    }

    class Joystick : Hardware
    {
        public Joystick() : base(nameof(Joystick)) { }
        public int P1Left { get; set; }
        public int P1Right { get; set; }
        public int P1Up { get; set; }
        public int P1Down { get; set; }
        public int P2Left { get; set; }
        public int P2Right { get; set; }
        public int P2Up { get; set; }
        public int P2Down { get; set; }
    }

    class FAB10 : Hardware
    {
        public FAB10() : base(nameof(FAB10)) { }
        public int FAB10Value { get; set; }
    }

    class Parrot : Hardware
    {
        public Parrot() : base(nameof(Parrot)) { }
        public Dictionary<string, string> Parrot_Action_Dic { get; set; } = new Dictionary<string, string>();
    }
}
