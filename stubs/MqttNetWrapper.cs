// Stand-in for the maker's MQTT wrapper and the broker it hosts: an in-process broker with the
// members the program calls. It keeps subscriptions and hands each publish to every matching
// filter (MQTT '+' and '#'); the manager is the program's client on it.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace MqttNetWrapper
{
    /// <summary>In-process broker; the last one started is the one clients attach to.</summary>
    public class WrapperBroker
    {
        public static WrapperBroker Running { get; private set; }
        public string Name { get; }
        readonly List<(object Owner, string Filter, Action<string, string> Handler)> subscriptions =
            new List<(object, string, Action<string, string>)>();

        public WrapperBroker(byte[] name)
        {
            Name = Encoding.UTF8.GetString(name);
            Running = this;
        }

        public void Subscribe(object owner, string filter, Action<string, string> handler)
        {
            lock (subscriptions) subscriptions.Add((owner, filter, handler));
        }

        public void Unsubscribe(object owner, string filter)
        {
            lock (subscriptions) subscriptions.RemoveAll(s => s.Owner == owner && s.Filter == filter);
        }

        public bool HasSubscriber(string topic)
        {
            lock (subscriptions) return subscriptions.Any(s => Matches(s.Filter, topic));
        }

        public void Publish(string topic, string payload)
        {
            List<Action<string, string>> handlers;
            lock (subscriptions) handlers = subscriptions.Where(s => Matches(s.Filter, topic)).Select(s => s.Handler).ToList();
            foreach (var handler in handlers) handler(topic, payload);
        }

        public static bool Matches(string filter, string topic)
        {
            var filterLevels = filter.Split('/');
            var topicLevels = topic.Split('/');
            for (var i = 0; i < filterLevels.Length; i++)
            {
                if (filterLevels[i] == "#") return true;
                if (i >= topicLevels.Length || (filterLevels[i] != "+" && filterLevels[i] != topicLevels[i])) return false;
            }
            return filterLevels.Length == topicLevels.Length;
        }
    }

    /// <summary>Payload of attribute updates and replies.</summary>
    public class Msg
    {
        public string message { get; set; }
    }

    /// <summary>The program's client on the running broker, with the object and interaction dictionaries.</summary>
    public class manager
    {
        public const string ATTR_UPDATE = "attribute/{0}/{1}/{2}";
        public const string SUB_ATTR = ATTR_UPDATE;
        public const string INTER_UPDATE = "interaction/{0}";
        public const string SUB_INTER = INTER_UPDATE;
        public const string OBJ_DECLARE = "declare/object/{0}";
        public const string INTER_DECLARE = "declare/interaction/{0}";
        public const string OBJ_QUERY = "query/{0}";
        public const string OBJ_REGIST = "register/{0}";
        public const string OBJ_REMOVE = "remove/{0}";

        public enum ActionToggle { SUBSCRIBE, UNSUBSCRIBE }

        public static manager Instance { get; } = new manager();

        public bool IsConnected => WrapperBroker.Running != null;
        public string SubscribeName;
        public Dictionary<string, Dictionary<int, string>> GuidDict = new Dictionary<string, Dictionary<int, string>>();
        public Dictionary<string, List<string>> SentOwnership = new Dictionary<string, List<string>>();
        public Dictionary<string, Action<string>> RecieveDict = new Dictionary<string, Action<string>>();
        public Action<string, int, string, string> RecieveObjectEvent;
        public Action<string, string, string> RecieveInteractionEvent;
        public Action<string, int> notifyNewObjectEvent;
        public Action<string, int> notifyDelObjectEvent;

        public Task ChangeTopicSubscribe(ActionToggle toggle, string topic)
        {
            var broker = WrapperBroker.Running;
            broker?.Unsubscribe(this, topic);
            if (toggle == ActionToggle.SUBSCRIBE) broker?.Subscribe(this, topic, OnPublish);
            return Task.CompletedTask;
        }

        public Task PublishAsync(string topic, string payload)
        {
            WrapperBroker.Running?.Publish(topic, payload);
            return Task.CompletedTask;
        }

        /// <summary>Request and reply: the first payload on topic + "/reply" within a second, else null.</summary>
        public async Task<string> PublishTypeMessage(string topic, string payload)
        {
            var broker = WrapperBroker.Running;
            if (broker == null || !broker.HasSubscriber(topic)) return null;
            var reply = new TaskCompletionSource<string>(TaskCreationOptions.RunContinuationsAsynchronously);
            var owner = new object();
            broker.Subscribe(owner, topic + "/reply", (t, p) => reply.TrySetResult(p));
            try
            {
                broker.Publish(topic, payload);
                var first = await Task.WhenAny(reply.Task, Task.Delay(1000)).ConfigureAwait(false);
                return first == reply.Task ? reply.Task.Result : null;
            }
            finally { broker.Unsubscribe(owner, topic + "/reply"); }
        }

        /// <summary>Every attribute of one object.</summary>
        public Task SubscribeObjectAttribute(string className, string guid)
            => ChangeTopicSubscribe(ActionToggle.SUBSCRIBE, string.Format(SUB_ATTR, className, "+", guid));

        /// <summary>The removal of one object.</summary>
        public Task SubscribeObject(string className, string guid)
            => ChangeTopicSubscribe(ActionToggle.SUBSCRIBE, string.Format(OBJ_REMOVE, className));

        public Task RegistObject(string className, int index, string guid)
        {
            GuidDict[className][index] = guid;
            notifyNewObjectEvent?.Invoke(className, index);
            return Task.CompletedTask;
        }

        void OnPublish(string topic, string payload)
        {
            var levels = topic.Split('/');
            switch (levels[0])
            {
                case "interaction":
                    var json = JsonDocument.Parse(payload).RootElement;
                    var publisher = json.ValueKind == JsonValueKind.Object && json.TryGetProperty("publisher", out var p) ? p.GetString() : null;
                    RecieveInteractionEvent?.Invoke(levels[1], publisher, payload);
                    break;
                case "attribute":
                    string className = levels[1], attrName = levels[2], guid = levels[3];
                    if (!GuidDict.ContainsKey(className)) GuidDict[className] = new Dictionary<int, string>();
                    var objects = GuidDict[className];
                    var known = objects.Where(o => o.Value == guid).Select(o => (int?)o.Key).FirstOrDefault();
                    // An object first seen here is discovered at the next free index.
                    var index = known ?? (objects.Count == 0 ? 0 : objects.Keys.Max() + 1);
                    if (known == null) RegistObject(className, index, guid);
                    var value = JsonSerializer.Deserialize<Msg>(payload).message.Split(new[] { ',' }, 3)[2];
                    if (RecieveDict.TryGetValue(className + attrName + index, out var action)) action(value);
                    RecieveObjectEvent?.Invoke(className, index, attrName, value);
                    break;
                case "remove":
                    var removeGuid = JsonDocument.Parse(payload).RootElement.GetProperty("removeGuid").GetString();
                    foreach (var o in GuidDict[levels[1]].Where(o => o.Value == removeGuid).ToList())
                    {
                        GuidDict[levels[1]].Remove(o.Key);
                        notifyDelObjectEvent?.Invoke(levels[1], o.Key);
                    }
                    break;
            }
        }
    }
}
