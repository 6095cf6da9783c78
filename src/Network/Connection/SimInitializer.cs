using MqttNetWrapper;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;

namespace STSP.Network.Connection
{
    /// <summary>
    /// Loads a codebook (class -> attributes this side sends) and a connection config into the
    /// manager. Relative paths are taken from the program's folder.
    /// </summary>
    class SimInitializer
    {
        /// <summary>
        /// Loads the codebook's section for the given sim type.
        /// </summary>
        public void initialzeCodebook(string path, string simType)
        {
            LoadCodebook(Read(path).GetProperty(simType));
        }
        /// <summary>
        /// Loads a codebook that has no sim type sections.
        /// </summary>
        public void initializeCodebook(string path)
        {
            LoadCodebook(Read(path));
        }
        public void initializeConnectionConfig(string path)
        {
            manager.Instance.SubscribeName = Read(path).GetProperty("SubscribeName").GetString();
        }
        private static JsonElement Read(string path)
        {
            return JsonDocument.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path))).RootElement;
        }
        private static void LoadCodebook(JsonElement classes)
        {
            foreach (var objectClass in classes.EnumerateObject())
            {
                manager.Instance.SentOwnership[objectClass.Name] = objectClass.Value.EnumerateArray().Select(a => a.GetString()).ToList();
                manager.Instance.GuidDict.TryAdd(objectClass.Name, new Dictionary<int, string>());
            }
        }
    }

    /// <summary>
    /// Whether the sim applications were connected.
    /// </summary>
    class SimConnectionManager
    {
        public bool IsConnect { get; set; }
    }

    /// <summary>
    /// Logs the trainee in to the XR module.
    /// </summary>
    class XRConnectionManager
    {
        public bool IsConnectSuccess { get; private set; }

        /// <summary>
        /// Request and reply on the ConnectTrainee class; the XR answering means connected.
        /// </summary>
        public void ConnectTrainee(string account, string password)
        {
            var login = JsonSerializer.Serialize(new Msg { message = JsonSerializer.Serialize(new { account, password }) });
            IsConnectSuccess = manager.Instance.PublishTypeMessage(String.Format(manager.INTER_UPDATE, "ConnectTrainee"), login).Result != null;
        }
    }
}
