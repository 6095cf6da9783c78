using Newtonsoft.Json.Linq;
using STSP.SimulationProcess.SensorSystem;
using System;
using System.Collections.Generic;
using System.Linq;

namespace STSP.Database
{
    /// <summary>
    /// Writes the training data that LocalDatabase keeps.
    /// </summary>
    class DatabaseRegisterHandler
    {
        private LocalDatabase Database => LocalDatabase.Instance;

        /// <summary>
        /// Keeps the info under its trainee's account name and sets the fields it names on the
        /// current trainee with that Account. A missing info (no answer) is skipped.
        /// </summary>
        public void RegisterTraineeInfo(JProperty traineeInfo)
        {
            if (traineeInfo == null) return;
            Database.TraineeInfos.RemoveAll(info => info.Name == traineeInfo.Name);
            Database.TraineeInfos.Add(traineeInfo);
            foreach (var trainee in Database.GetCurrentTrainingTrainees().Where(t => t.Value.Account == traineeInfo.Name).ToList())
            {
                foreach (var field in ((JObject)traineeInfo.Value).Properties())
                {
                    if (Enum.TryParse(field.Name, out TraineeInfo info)) Database.UpdateCurrnetTrainee(trainee.Key, info, (string)field.Value);
                }
            }
        }
        public void RegisterXRmodule3(JProperty xrModule3) { Database.XRmodule3List.Add(xrModule3); }
        public void CleanXRmodule3List_3Score() { Database.XRmodule3List.Clear(); }
        public void RegisterCurrentTraineeScoreList(List<Score> scores) { Database.CurrentTraineeScoreList = scores; }

        /// <summary>
        /// The chosen trainees become the attended trainees of those names.
        /// </summary>
        public void RegisterChosenTraineeNameList(List<string> names)
        {
            Database.ClearChosenTrainees();
            foreach (var trainee in Database.GetAttendedTrainees().Where(t => names.Contains(t.Name))) Database.AddChosenTrainee(trainee);
        }

        /// <summary>
        /// The attended trainees become those IDs; trainees already known are kept as they are.
        /// </summary>
        public void RegisterXRsAttendGUIDList(List<string> guids)
        {
            Database.ReplaceAttendedTrainee(guids.Select(id => Database.GetAttendedTraineeByID(id) ?? new Trainee { ID = id }).ToList());
        }

        public void CleanDatabaseManipulatingSystemScorer()
        {
            var monitors = SensorSystemInstanceReponsibilityChain.InstanceDict.SendInstanceRequest(DatabaseMonitors.ID) as DatabaseMonitors;
            monitors.ScoreManipulatingSystem.Lessons.Clear();
        }
    }
}
