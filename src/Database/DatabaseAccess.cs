using Newtonsoft.Json.Linq;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace STSP.Database
{
    /// <summary>
    /// Reads the training data that LocalDatabase keeps.
    /// </summary>
    class DatabaseAccess
    {
        public string GetSimType() { return LocalDatabase.Instance.SimType; }
        public List<Score> GetCurrentTraineeScoreList() { return LocalDatabase.Instance.CurrentTraineeScoreList; }
        public List<JProperty> GetCurrentTraineeInfo() { return LocalDatabase.Instance.TraineeInfos; }
        public List<JProperty> GetXRmodule3List() { return LocalDatabase.Instance.XRmodule3List; }
        public Dictionary<int, Trainee> CurrentTraineeIDNameAccountPassDict => LocalDatabase.Instance.GetCurrentTrainingTrainees();

        /// <summary>
        /// The ID of the attended trainee with that Name and PerID; null when there is none.
        /// </summary>
        public string GetAttendedTraineeGUID(string name, string id)
        {
            return LocalDatabase.Instance.GetAttendedTrainees().Find(t => t.Name == name && t.PerID == id)?.ID;
        }

        /// <summary>
        /// The first current trainee's CkptSet; null when there is no trainee.
        /// </summary>
        public Task<string> GetLevelIndexCCIndex(Message message)
        {
            return Task.FromResult(CurrentTraineeIDNameAccountPassDict.Values.FirstOrDefault()?.CkptSet);
        }

        /// <summary>
        /// The first current trainee's UnitCkpt; null when there is no trainee.
        /// </summary>
        public Task<string> GetLastPlayIndex(Message message)
        {
            return Task.FromResult(CurrentTraineeIDNameAccountPassDict.Values.FirstOrDefault()?.UnitCkpt);
        }
    }
}
