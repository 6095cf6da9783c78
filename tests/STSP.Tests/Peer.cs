using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.Json;
using MqttNetWrapper;

[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace STSP.Tests
{
    /// <summary>An application on the other end of the program's broker: it records what reaches its
    /// filters and answers requests on topic + "/reply".</summary>
    class Peer : IDisposable
    {
        static Peer()
        {
            // The tests have no message loop: a form must not take over the thread's context.
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
            RuntimeHelpers.RunClassConstructor(typeof(Form1).TypeHandle);
        }
        public static WrapperBroker Broker => WrapperBroker.Running;
        public readonly List<(string Topic, string Payload)> Received = new List<(string, string)>();
        readonly List<string> filters = new List<string>();

        public Peer(params string[] filters) { foreach (var filter in filters) Answer(filter, null); }

        public Peer Answer(string filter, Func<string, string> reply)
        {
            filters.Add(filter);
            Broker.Subscribe(this, filter, (topic, payload) =>
            {
                lock (Received) Received.Add((topic, payload));
                var answer = reply?.Invoke(payload);
                if (answer != null) Broker.Publish(topic + "/reply", answer);
            });
            return this;
        }

        public List<Message> Messages(string application)
        {
            lock (Received)
                return Received.Where(r => r.Topic == "interaction/" + application)
                    .Select(r => JsonSerializer.Deserialize<Message>(r.Payload, new JsonSerializerOptions { IncludeFields = true })).ToList();
        }

        public void Dispose() { foreach (var filter in filters) Broker.Unsubscribe(this, filter); }
    }
}
