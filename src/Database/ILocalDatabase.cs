/*
 * Declares a store holding three trainee collections: current trainees keyed by an int index, and
 * attended and chosen trainees looked up by string id. Each collection has its own notification
 * delegate property, which is typed to receive the whole collection. Current trainees are updated
 * one field at a time, with the field chosen by a TraineeInfo member.
 */
using System.Collections.Generic;

namespace STSP.Database
{
    interface ILocalDatabase
    {

        //Trainee structures
        Dictionary<int, Trainee> GetCurrentTrainingTrainees();

        int GetCurrentTraineesCount();

        // notification delegate
        System.Action<Dictionary<int, Trainee>> NotifyCurrentTrainee { get; set; }

        /// <summary>
        /// TestAction passes TraineeInfo.Score here with a composite guid string as the value.
        /// </summary>
        void UpdateCurrnetTrainee(int index, TraineeInfo traineeInfo, string value);

        void AddCurrentTrainee(int index, Trainee tr);

        void RemoveCurrentTrainee(int index);

        void ClearCurrentTrainees();

        void CleanCurrentTraineesInfo(TraineeInfo traineeInfo);

        void CleanCurrentTraineesScoreObject();

        // notification delegate
        System.Action<List<Trainee>> NotifyAttendedTrainee { get; set; }

        void AddAttendedTrainee(Trainee trainee);

        void RemoveAttendedTraineeByID(string id);

        void ReplaceAttendedTrainee(List<Trainee> trainees);

        Trainee GetAttendedTraineeByID(string id);

        List<Trainee> GetAttendedTrainees();

        // notification delegate
        System.Action<List<Trainee>> NotifyChosenTrainee { get; set; }

        void AddChosenTrainee(Trainee trainee);

        void RemoveChosenTraineeByID(string id);

        void ClearChosenTrainees();

        bool HasChosenTrainee(string id);

        /// <summary>
        /// Takes a simulation type string and answers a yes-or-no question about the trainee count
        /// for that type.
        /// </summary>
        bool TraineeIsFull(string chosenSimilationType);

        List<Trainee> GetChosenTrainees();

    }

    enum TraineeInfo
    {
        ID, Account, PerID, Name, Gender, Birth, Email, Industry, Company, Department, JobTitle, Telephone,
        CkptSet, ScoreList, DisasterList, UnitCkpt, Score, Disaster,
        /// <summary>
        /// These are aliases rather than new members. BriefScore equals ScoreList (13), DetailScore
        /// equals Score (16), BriefDisaster equals DisasterList (14), and DetailDisaster equals
        /// Disaster (17).
        /// </summary>
        BriefScore = ScoreList, DetailScore = Score, BriefDisaster = DisasterList, DetailDisaster = Disaster
    }


}
