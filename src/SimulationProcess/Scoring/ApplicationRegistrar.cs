using MqttNetWrapper;
using Newtonsoft.Json.Linq;
using STSP.ApplicationFacade;
using STSP.ApplicationFacade.Diagnostics;
using STSP.Database;
using STSP.Network;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;

namespace STSP.SimulationProcess.Scoring.ARSystem
{
    /// <summary>
    /// Requests to the XR module, as request and reply on interaction classes; requests and
    /// replies are Msg JSON.
    /// </summary>
    class ApplicationRegistrar
    {
        private readonly ISimulationApplication xr;
        private readonly Action<List<string>> attendListReceived;
        private Timer traineeAttendListRequestLoop;

        public bool IsUploadSuccess { get; private set; }

        /// <summary>
        /// attendListReceived gets each GUID list that the attend list loop receives.
        /// </summary>
        public ApplicationRegistrar(ISimulationApplication xr, Action<List<string>> attendListReceived)
        {
            this.xr = xr;
            this.attendListReceived = attendListReceived;
        }

        private static Task<string> Request(string className, string content)
        {
            var message = JsonSerializer.Serialize(new Msg { message = content });
            return manager.Instance.PublishTypeMessage(String.Format(manager.INTER_UPDATE, className), message);
        }

        /// <summary>
        /// Returns the raw reply, null when the XR does not answer.
        /// </summary>
        public Task<string> RequestRegisterObject(Trainee trainee, string className)
        {
            return Request(className, JsonSerializer.Serialize(trainee));
        }

        public async Task RequestRegisterScore(JProperty score)
        {
            IsUploadSuccess = await Request("RegisterScore", new JObject(score).ToString(Newtonsoft.Json.Formatting.None)) != null;
        }

        public Task RequestClearXRScore()
        {
            return Request("ClearXRScore", "");
        }

        public Task RequestClearTraineeData(Trainee trainee)
        {
            return Request("ClearTraineeData", JsonSerializer.Serialize(trainee));
        }

        public Task RequestCreateGUIDScore(string guid, string subject, int score, string description)
        {
            return Request("CreateGUIDScore", JsonSerializer.Serialize(new { guid, subject, score, description }));
        }

        /// <summary>
        /// Asks for the attend list every two seconds until the loop is disposed; an answer is a
        /// JSON list of GUIDs.
        /// </summary>
        public Task RequestTraineeAttendList()
        {
            traineeAttendListRequestLoop = new Timer(async state =>
            {
                var content = new FacadeUtility().getContentFromRaw(await Request("TraineeAttendList", ""));
                if (content != null) attendListReceived(JsonSerializer.Deserialize<List<string>>(content));
            }, null, 0, 2000);
            return Task.CompletedTask;
        }

        public void DisposeTraineeAttendListRequestLoop()
        {
            traineeAttendListRequestLoop?.Dispose();
        }

        public Task RequestRegisterARContentObject()
        {
            return TestAction.TestRegisterARContentObject(xr);
        }

        public Task RequestReceiveXRRecord()
        {
            return TestAction.TestRecieveXRRecord(xr);
        }
    }
}
