using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace STSP.Database
{
    partial class LocalDatabase
    {
        /// <summary>
        /// The sim type the applications run, "Hard" until an application answers otherwise.
        /// </summary>
        public String SimType = "Hard";
        public List<Score> CurrentTraineeScoreList = new List<Score>();
        /// <summary>
        /// Trainee infos and XR module 3 entries as the XR sends them, one property per trainee.
        /// </summary>
        public List<JProperty> TraineeInfos = new List<JProperty>();
        public List<JProperty> XRmodule3List = new List<JProperty>();

        public Boolean HasAttendedTrainee(String id) {
            return attendedTrainees.Exists(element => element.ID == id);
        }
    }
}
