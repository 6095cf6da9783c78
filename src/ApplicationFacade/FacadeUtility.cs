using MqttNetWrapper;
using Newtonsoft.Json.Linq;
using STSP.Database;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;

namespace STSP.ApplicationFacade
{
    /// <summary>
    /// Reads the XR module's replies and builds the score uploads.
    /// </summary>
    class FacadeUtility
    {
        /// <summary>
        /// The message of a Msg reply; null for no reply.
        /// </summary>
        public string getContentFromRaw(string raw)
        {
            return raw == null ? null : JsonSerializer.Deserialize<Msg>(raw).message;
        }

        /// <summary>
        /// The first property of the JSON object in the reply's content; null for no reply.
        /// </summary>
        public JProperty ConvertToJProperty(string raw)
        {
            var content = getContentFromRaw(raw);
            return content == null ? null : FirstProperty(content);
        }

        public List<JProperty> ConvertToJPropertyList(List<string> contents)
        {
            return contents.Select(FirstProperty).ToList();
        }

        private static JProperty FirstProperty(string content)
        {
            return JObject.Parse(content).Properties().First();
        }

        /// <summary>
        /// Each trainee info's property, with the scores and the XR3 entry of the same name added.
        /// </summary>
        public List<JProperty> combineScore(List<JProperty> traineeInfos, List<Score> scores, List<JProperty> xrModule3List)
        {
            return traineeInfos.Select(info =>
            {
                var value = (JObject)info.Value.DeepClone();
                value["Scores"] = JArray.FromObject(scores);
                value["XR3"] = xrModule3List.Find(xr3 => xr3.Name == info.Name)?.Value.DeepClone();
                return new JProperty(info.Name, value);
            }).ToList();
        }
    }
}
