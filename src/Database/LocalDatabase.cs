/*
 * Keeps three in-memory trainee collections behind one lazily created instance: current trainees
 * keyed by an int index, attended trainees and chosen trainees. The chosen and attended lists
 * match trainees by ID. Most mutators change a collection and then invoke its Notify action with
 * the live collection, so subscribers get the same object this class keeps. ClearCurrentTrainees
 * and CleanCurrentTraineesScoreObject change the current trainees without notifying.
 */
using System;
using System.Collections.Generic;
using System.Security.Policy;

namespace STSP.Database
{
    partial class LocalDatabase : ILocalDatabase
    {
        /// <summary>
        /// The constructor is private, so this getter is the only way to obtain the instance, and
        /// it creates it on first access.
        /// </summary>
        public static LocalDatabase Instance { get {
                if (instance == null) {
                    instance = new LocalDatabase();
                }
                return instance;
            }
        }
        /// <summary>
        /// Receives the whole current-trainee dictionary after each notifying change; it is not
        /// invoked while null.
        /// </summary>
        public Action<Dictionary<int, Trainee>> NotifyCurrentTrainee { get; set; }
        public Dictionary<int, Trainee> GetCurrentTrainingTrainees() { return currentTraineeDictionary; }
        public int GetCurrentTraineesCount() { return currentTraineeDictionary.Count; }
        /// <summary>
        /// An unknown index throws before any notification, so subscribers hear only about updates
        /// that succeeded.
        /// </summary>
        public void UpdateCurrnetTrainee(int index, TraineeInfo traineeInfo, String value) {
            if (currentTraineeDictionary.ContainsKey(index))
            {
                currentTraineeDictionary[index].UpdateInfo(traineeInfo, value);
            }
            else
            {
                throw new Exception("UpdateCurrnetTrainee : Can't find the trainee " + index);
            }
            if (NotifyCurrentTrainee != null) {
                NotifyCurrentTrainee(currentTraineeDictionary);
            }
        }
        /// <summary>
        /// Works as an upsert: an existing index gets the new Trainee object instead of throwing as
        /// Dictionary.Add would.
        /// </summary>
        public void AddCurrentTrainee(int index, Trainee tr) {
            if (currentTraineeDictionary.ContainsKey(index))
            {
                currentTraineeDictionary[index] = tr;
            }
            else
            {
                currentTraineeDictionary.Add(index, tr);
            }
            if (NotifyCurrentTrainee != null) {
                NotifyCurrentTrainee(currentTraineeDictionary);
            }
        }
        /// <summary>
        /// A missing index is ignored, but subscribers are still notified.
        /// </summary>
        public void RemoveCurrentTrainee(int index) {
            if (currentTraineeDictionary.ContainsKey(index)) {
                currentTraineeDictionary.Remove(index);
            }
            if (NotifyCurrentTrainee != null) {
                NotifyCurrentTrainee(currentTraineeDictionary);
            }
        }
        /// <summary>
        /// Does not invoke NotifyCurrentTrainee, so subscribers keep their last view until the next
        /// notifying change.
        /// </summary>
        public void ClearCurrentTrainees() {
            currentTraineeDictionary.Clear();
        }
        /// <summary>
        /// Writes "-1" into the chosen field of every current trainee through UpdateCurrnetTrainee.
        /// Each call notifies, so three trainees produce three notifications. Only Trainee objects
        /// change, not the dictionary's keys.
        /// </summary>
        public void CleanCurrentTraineesInfo(TraineeInfo traineeInfo) {
            foreach (var item in currentTraineeDictionary) {
                UpdateCurrnetTrainee(item.Key, traineeInfo, "-1");
            }
        }
        /// <summary>
        /// Sets every current trainee's Score to "-1", which GetScoreObject reads as no score. No
        /// notification follows.
        /// </summary>
        public void CleanCurrentTraineesScoreObject()
        {
            foreach (var item in currentTraineeDictionary)
            {
                item.Value.CleanScoreObject();
            }
        }

        public Action<List<Trainee>> NotifyAttendedTrainee { get; set; }
        /// <summary>
        /// Works as an upsert by ID: a trainee with a known ID replaces the first list entry with
        /// that ID, and a new ID is appended.
        /// </summary>
        public void AddAttendedTrainee(Trainee trainee) {
            if (HasAttendedTrainee(trainee.ID))
            {
                var idx = attendedTrainees.FindIndex(element => element.ID == trainee.ID);
                attendedTrainees[idx] = trainee;
            }
            else
            {
                attendedTrainees.Add(trainee);
            }
            if (NotifyAttendedTrainee != null) {
                NotifyAttendedTrainee(attendedTrainees);
            }
        }
        /// <summary>
        /// Removes the first entry with the ID. An unknown ID changes nothing, but the notification
        /// still fires.
        /// </summary>
        public void RemoveAttendedTraineeByID(String id) {
            if (HasAttendedTrainee(id)) {
                attendedTrainees.Remove(attendedTrainees.Find(element => element.ID == id));
            }
            if (NotifyAttendedTrainee != null) {
                NotifyAttendedTrainee(attendedTrainees);
            }
        }
        /// <summary>
        /// Keeps the caller's list itself, so later changes the caller makes to that list show up
        /// here too.
        /// </summary>
        public void ReplaceAttendedTrainee(List<Trainee> trainees) {
            attendedTrainees = trainees;
            if (NotifyAttendedTrainee != null)
            {
                NotifyAttendedTrainee(attendedTrainees);
            }
        }
        public Trainee GetAttendedTraineeByID(String id) {
            // Returns null when no attended trainee has the ID.
            return attendedTrainees.Find(element => element.ID == id);
        }
        public List<Trainee> GetAttendedTrainees() {
            return attendedTrainees;
        }

        public Action<List<Trainee>> NotifyChosenTrainee { get; set; }
        /// <summary>
        /// Upserts by ID just as AddAttendedTrainee does, on the chosen list.
        /// </summary>
        public void AddChosenTrainee(Trainee trainee) {
            if (HasChosenTrainee(trainee.ID))
            {
                var idx = chosenTrainees.FindIndex(element => element.ID == trainee.ID);
                chosenTrainees[idx] = trainee;
            }
            else {
                chosenTrainees.Add(trainee);
            }
            if (NotifyChosenTrainee != null) {
                NotifyChosenTrainee(chosenTrainees);
            }
        }
        /// <summary>
        /// An unknown ID is ignored, and subscribers are still notified.
        /// </summary>
        public void RemoveChosenTraineeByID(String id) {
            if (HasChosenTrainee(id)) {
                chosenTrainees.Remove(chosenTrainees.Find(element => element.ID == id));
            }
            if (NotifyChosenTrainee != null) {
                NotifyChosenTrainee(chosenTrainees);
            }
        }
        public void ClearChosenTrainees() {
            chosenTrainees.Clear();
            if (NotifyChosenTrainee != null) {
                NotifyChosenTrainee(chosenTrainees);
            }
        }
        public List<Trainee> GetChosenTrainees() {
            return chosenTrainees;
        }
        public Boolean HasChosenTrainee(String id) {
            return chosenTrainees.Exists(element => element.ID == id);
        }
        /// <summary>
        /// For "STSP", the list is full once it holds 4 or more chosen trainees. For any other
        /// type, it is full once at least one chosen trainee has JobTitle "1". For example,
        /// JobTitles "2" and "1" give count 1 and true, while "2" and "3" give false.
        /// </summary>
        public Boolean TraineeIsFull(String chosenSimilationType) {
            Int32 count = 0;
            switch (chosenSimilationType)
            {
                case "STSP":
                    if (chosenTrainees.Count >= 4)
                        return true;
                    break;
                default:
                    foreach (Trainee item in chosenTrainees)
                    {
                        //if category == Command
                        if (item.JobTitle == "1")
                        {
                            count++;
                        }
                    }
                    if (count >= 1)
                        return true;
                    break;
            }
            return false;
        }

        /// <summary>
        /// Chosen trainees in the order they were added; the Find and FindIndex calls return the
        /// first match by ID.
        /// </summary>
        private List<Trainee> attendedTrainees = new List<Trainee>();
        private List<Trainee> chosenTrainees = new List<Trainee>();
        /// <summary>
        /// Keyed by an index the caller supplies; nothing ties the key to Trainee.Index.
        /// </summary>
        private Dictionary<int, Trainee> currentTraineeDictionary = new Dictionary<int, Trainee>();

        private LocalDatabase() { }
        private static LocalDatabase instance;
    }
}
