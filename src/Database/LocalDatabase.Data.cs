using System;

namespace STSP.Database
{
    partial class LocalDatabase
    {
        /// <summary>
        /// The sim type the applications run, "Hard" until an application answers otherwise.
        /// </summary>
        public String SimType = "Hard";

        public Boolean HasAttendedTrainee(String id) {
            return attendedTrainees.Exists(element => element.ID == id);
        }
    }
}
