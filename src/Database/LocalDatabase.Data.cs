using System;

namespace STSP.Database
{
    partial class LocalDatabase
    {
        public Boolean HasAttendedTrainee(String id) {
            return attendedTrainees.Exists(element => element.ID == id);
        }
    }
}
