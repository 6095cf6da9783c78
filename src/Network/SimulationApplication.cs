/*
 * Wraps the shared manager from MqttNetWrapper with the simulation's operations: declaring,
 * registering, deleting and subscribing object classes, sending attribute updates and
 * interactions, and exchanging Message requests with one Destination. Topics come from the
 * manager's format strings filled with class, attribute and guid values, and payloads are JSON.
 * GuidDict maps a class name to guid indexes and guid strings. SentOwnership lists, per class, the
 * attribute names this simulator sends. Event callbacks set here live on the manager, so every
 * instance shares them.
 */
using MqttNetWrapper;
using System;
using System.Collections.Generic;
using System.Text.Encodings;
using System.Threading.Tasks;
using System.Configuration;
using System.Text.Json;
using System.Diagnostics;

namespace STSP.Network
{
    class SimulationApplication:ISimulationApplication
    {
        public Dictionary<String, Dictionary<int, String>> GetGuidDict()
        {
            return (manager.Instance.GuidDict);
        }
        /// <summary>
        /// Throws KeyNotFoundException when className has no entry in GuidDict.
        /// </summary>
        public bool ContainGuidIndex(string className, int guidIndex)
        {
            return manager.Instance.GuidDict[className].ContainsKey(guidIndex);
        }
        public bool IsConnected
        {
            get { return (manager.Instance.IsConnected); }
        }
        /// <summary>
        /// Stored on the shared manager, so setting it through any instance replaces it for all of
        /// them.
        /// </summary>
        public Action<String, int, String, String> RecieveObject {
            get { return (manager.Instance.RecieveObjectEvent); }
            set { manager.Instance.RecieveObjectEvent = value; }
        }
        public Action<String, String, String> RecieveInteraction {
            get { return (manager.Instance.RecieveInteractionEvent); }
            set { manager.Instance.RecieveInteractionEvent = value; }
        }
        public Action<String, int> NotifyNewObject {
            get { return (manager.Instance.notifyNewObjectEvent); }
            set { manager.Instance.notifyNewObjectEvent = value; }
        }
        public Action<String, int> NotifyDelObject {
            get { return (manager.Instance.notifyDelObjectEvent); }
            set { manager.Instance.notifyDelObjectEvent = value; }
        }
        /// <summary>
        /// The key is a plain concatenation; "Car", "Speed" and 0 give "CarSpeed0". Different class
        /// and attribute splits can therefore produce the same key, and a later assignment replaces
        /// an earlier one.
        /// </summary>
        public void AssignRecieveAttributeAction(String className, String attrName, Action<String> func, int guidIndex = 0) {
            manager.Instance.RecieveDict[className + attrName + guidIndex.ToString()] = func;
        }
        /// <summary>
        /// Publishes only when the class is in SentOwnership and the guid index is in GuidDict;
        /// otherwise it only logs to the console. The message text is SIM_ID, attribute and value
        /// joined by commas, so SIM_ID "A", "Speed" and "10" give "A,Speed,10". Commas inside the
        /// value are not escaped.
        /// </summary>
        public async Task SendAttribute(String className, String attributeName, String attributeValue, int guidIndex = 0)
        {
            if (manager.Instance.SentOwnership.ContainsKey(className))
            {               
                // Indexing GuidDict by className throws when an owned class has no guid entry at
                // all.
                if (manager.Instance.GuidDict[className].ContainsKey(guidIndex))
                {
                    var globalTopic = String.Format(manager.ATTR_UPDATE, className, attributeName, manager.Instance.GuidDict[className][guidIndex]);

                    Msg temp = new Msg();
                    temp.message = ConfigurationManager.AppSettings.Get("SIM_ID") + "," + attributeName + "," + attributeValue;

                    var msg = JsonSerializer.Serialize(temp);

                    await manager.Instance.PublishAsync(globalTopic, msg);
                }
                else {
                    Console.WriteLine("[SimulationApplication][SendAttribute]");
                    Console.WriteLine("[SimulationApplication][SendAttribute]");
                    Console.WriteLine("[SimulationApplication][SendAttribute]");
                    if (!manager.Instance.GuidDict.ContainsKey(className))
                    {
                        Console.WriteLine("[SimulationApplication][SendAttribute]:GuidDict is not contain " + className);
                    }
                    if (!manager.Instance.GuidDict[className].ContainsKey(guidIndex))
                    {
                        Console.WriteLine("[SimulationApplication][SendAttribute]:GuidDict is not contain guid index" + guidIndex);
                    }
                    
                }
                
            }
            else {
                Console.WriteLine("[SimulationApplication][SendAttribute]");
                Console.WriteLine("[SimulationApplication][SendAttribute]");
                Console.WriteLine("[SimulationApplication][SendAttribute]");

                if (!manager.Instance.SentOwnership.ContainsKey(className))
                {
                    Console.WriteLine("[SimulationApplication][SendAttribute]:SentOwnership is not contain " + className);
                }
            }
        }
        /// <summary>
        /// The payload carries the argument dictionary under "fields" and the manager's
        /// SubscribeName as the publisher, where the other methods use SIM_ID.
        /// </summary>
        public async Task SendInteraction(String className, Dictionary<String, String> argumentDict) {
            var value = new {
                fields = argumentDict,
                publisher = manager.Instance.SubscribeName
            };
            var returnVal = JsonSerializer.Serialize(value);

            var topic = String.Format(manager.INTER_UPDATE, className);
            await manager.Instance.PublishAsync(topic, returnVal);
        }
        //declare
        public void DeclareObject(String className) {
            // The publish task is not awaited, so this method returns before publishing finishes
            // and does not observe its exceptions.
            var topic = String.Format(manager.OBJ_DECLARE, className);
            var publishName = ConfigurationManager.AppSettings.Get("SIM_ID");
            var returnVal = new {
                status = "declare",
                publisher = publishName
            };
            var message = JsonSerializer.Serialize(returnVal);
            manager.Instance.PublishAsync(topic, message);
        }
        /// <summary>
        /// Works like DeclareObject with the interaction declare topic, and is also not awaited.
        /// </summary>
        public void DeclareInteraction(String className) {
            var topic = String.Format(manager.INTER_DECLARE, className);
            var publishName = ConfigurationManager.AppSettings.Get("SIM_ID");
            var returnVal = new {
                status = "declare",
                publisher = publishName
            };
            var message = JsonSerializer.Serialize(returnVal);
            manager.Instance.PublishAsync(topic, message);
        }
        /// <summary>
        /// Returns the guid string for the object, or null when a query is answered "-1" or not at all.
        /// </summary>
        public async Task<String> RegisterObject(String className) {
            // If GuidDict already has index 0 for the class, this sends a query; otherwise it
            // sends a register request. A register with no reply becomes guid "0". Any reply other
            // than null or "-1" is taken as the guid, and its attributes are subscribed. For
            // example, a register with no reply gives "0", which also passes that check. When
            // nothing qualifies, the method returns null. The class must already be a key in
            // GuidDict.
            bool newObj = false;
            String result = null;
            var guid = "-1";

            if (manager.Instance.GuidDict[className].ContainsKey(0))
            {
                //if Key and value exist in attrGuidDict, publish query message
                var topic = String.Format(manager.OBJ_QUERY, className);
                var publishName = ConfigurationManager.AppSettings.Get("SIM_ID");

                var returnVal = new {
                    status = "request",
                    simID = publishName
                };

                var message = JsonSerializer.Serialize(returnVal);

                // ConfigureAwait(false) lets the rest of the method continue off the caller's
                // synchronization context.
                result = await manager.Instance.PublishTypeMessage(topic, message).ConfigureAwait(false);

            }
            else
            {
                var topic = String.Format(manager.OBJ_REGIST, className);
                var publishName = ConfigurationManager.AppSettings.Get("SIM_ID");

                var returnVal = new {
                    status = "register",
                    simID = publishName
                };

                string message = JsonSerializer.Serialize(returnVal);

                result = await manager.Instance.PublishTypeMessage(topic, message).ConfigureAwait(false);

                if (result == null) {
                    newObj = true;
                    guid = "0";
                    result = guid;
                }
            
            }

            // this object has been created by other simulators; an unanswered query (null) creates nothing.
            if (result != null && result != "-1")
            {
                newObj = true;
                guid = result;
                manager.Instance.SubscribeObjectAttribute(className, guid);
                result = guid;
            }

            if (newObj == false) {
                Debug.WriteLine("[SimulationApplication][RegisterObject]:NewObj = False");
                Console.WriteLine("[SimulationApplication][RegisterObject]:NewObj = False");
                return (null);
            }
            else {
                Debug.WriteLine("[SimulationApplication][RegisterObject]:Call SubscribeObject:guid :" + result);

                // TryAdd leaves an existing index 0 entry untouched and otherwise puts a "-1"
                // placeholder there before RegistObject is called.
                manager.Instance.GuidDict[className].TryAdd(0, "-1");

                //register object and subscribe
                await manager.Instance.RegistObject(className, 0, result).ConfigureAwait(false);
                await manager.Instance.SubscribeObject(className, result).ConfigureAwait(false);
                return result;
            }
        }
       
        /// <summary>
        /// Throws when the class or guid index is missing from GuidDict, before anything is
        /// published.
        /// </summary>
        public async Task DeleteObject(String className, int guidIndex) {
            var topic = String.Format(manager.OBJ_REMOVE, className);
            var publishName = ConfigurationManager.AppSettings.Get("SIM_ID");
            var returnVal = new {
                status = "remove",
                removeGuid = manager.Instance.GuidDict[className][guidIndex],
                publisher = publishName
            };
            var message = JsonSerializer.Serialize(returnVal);
            await manager.Instance.PublishAsync(topic, message);
        }

        public async Task SubscribeObjectAttribute(String className) {
            // Both "+" arguments fill the attribute and guid positions of the topic, so every
            // attribute of every object of the class is covered.
            var topic = String.Format(manager.SUB_ATTR, className, "+", "+");
            await manager.Instance.ChangeTopicSubscribe(manager.ActionToggle.SUBSCRIBE, topic);
        }
        public async Task SubscribeObjectAttribute(String className, String attributeName) {
            var topic = String.Format(manager.SUB_ATTR, className, attributeName, "+");
            await manager.Instance.ChangeTopicSubscribe(manager.ActionToggle.SUBSCRIBE, topic);
        }
        public async Task SubscribeInteraction(String className) {
            var topic = String.Format(manager.SUB_INTER, className);
            await manager.Instance.ChangeTopicSubscribe(manager.ActionToggle.SUBSCRIBE, topic);
        }
        /// <summary>
        /// Walks the class's owned attributes and sends only those present in values, one awaited
        /// send at a time. Keys in values that the class does not own are ignored, and a class
        /// missing from SentOwnership throws.
        /// </summary>
        public async Task UpdateObjectAttribute(String className, Dictionary<String, String> values, int guidIndex = 0) {
            foreach (var item in manager.Instance.SentOwnership[className])
            {
                String attributeValue;
                if (values.TryGetValue(item, out attributeValue))
                {
                    await SendAttribute(className, item, attributeValue, guidIndex);
                }
            }
        }

        /// <summary>
        /// Names the interaction class that Send and Request publish on.
        /// </summary>
        private readonly Destination destination;
        /// <summary>
        /// Messages keep their content in fields, so the fields are written and read.
        /// </summary>
        internal static readonly JsonSerializerOptions MessageJson = new JsonSerializerOptions { IncludeFields = true };
        public SimulationApplication(Destination destination) {
            this.destination = destination;
        }
        /// <summary>
        /// The message goes as JSON, fields included, on the interaction class named after the
        /// destination.
        /// </summary>
        public async Task Send(Message message) {
            var topic = String.Format(manager.INTER_UPDATE, destination.ToString());
            await manager.Instance.PublishAsync(topic, JsonSerializer.Serialize(message, MessageJson));
            // IsSent is set only after the publish completes; if publishing throws, it stays as it
            // was.
            message.IsSent = true;
        }
        public async Task ConnectToHardware() {
            await Send(new Message { EventName = Event.CONNECT_HARDWARE });
        }
        /// <summary>
        /// Request and reply on the destination's class; the request is a Message named after the
        /// method.
        /// </summary>
        private Task<String> Request(String name) {
            var topic = String.Format(manager.INTER_UPDATE, destination.ToString());
            var message = JsonSerializer.Serialize(new Message { EventName = name }, MessageJson);
            // Resolves to the reply text, or null when no reply arrives.
            return manager.Instance.PublishTypeMessage(topic, message);
        }
        public async Task RequestSimType() {
            var simType = await Request(nameof(RequestSimType));
            // A null reply leaves the stored SimType unchanged.
            if (simType != null) STSP.Database.LocalDatabase.Instance.SimType = simType;
        }
        /// <summary>
        /// The answer is a JSON object of subject name to lesson count.
        /// </summary>
        public async Task<List<KeyValuePair<STSP.Database.Subject, int>>> RequestUpdateLesson() {
            var result = new List<KeyValuePair<STSP.Database.Subject, int>>();
            var lessons = await Request(nameof(RequestUpdateLesson));
            // No reply gives an empty list rather than null.
            if (lessons == null) return result;
            // Each key must be the exact name of a Subject member, or Enum.Parse throws an
            // ArgumentException; a reply like {"Name":3} yields that Subject paired with 3.
            foreach (var lesson in JsonSerializer.Deserialize<Dictionary<String, int>>(lessons)) {
                result.Add(new KeyValuePair<STSP.Database.Subject, int>(
                    (STSP.Database.Subject)Enum.Parse(typeof(STSP.Database.Subject), lesson.Key), lesson.Value));
            }
            return result;
        }
        public void InitLoadCameraSetting() {
            // Plays the i-th URI from the settings file on the i-th VLC player. Each entry must be
            // an absolute URI, or the Uri constructor throws.
            var cameraURIs = new STSP.Setting.Reader(ConfigurationManager.AppSettings.Get("SETTING_PATH")).CameraURIs;
            for (var i = 0; i < cameraURIs.Count; i++) {
                Form1.Components.Instance.VLCList[i].Play(new Uri(cameraURIs[i]));
            }
        }
    }
}
