/*
 * Checks the trainee store and the score-report parsing. LocalDatabase is a shared singleton, so
 * the constructor empties the current, attended and chosen lists before each fact. Facts that set
 * a notify callback reset it to null at the end, so later facts don't run a finished fact's
 * lambdas. Report holds one unit, U1, with one little unit scored 80; the last fact reads it both
 * from a trainee and from a temp file.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using STSP.Database;
using Xunit;

namespace STSP.Tests
{
    public class DatabaseTests
    {
        const string Report = "{\"unit_code\":\"U1\",\"little_unit\":[{\"code\":\"L1\",\"ScoreData\":{\"score\":80,\"pass\":\"Y\"}}]}";
        readonly LocalDatabase db = LocalDatabase.Instance;

        public DatabaseTests()
        {
            db.ClearCurrentTrainees();
            db.ReplaceAttendedTrainee(new List<Trainee>());
            db.ClearChosenTrainees();
        }

        [Fact]
        public void Current_trainees_are_added_replaced_updated_removed_and_cleaned()
        {
            var notified = 0;
            db.NotifyCurrentTrainee = d => notified++;
            db.AddCurrentTrainee(0, new Trainee { ID = "a" });
            // A second add at index 0 is expected to take that place rather than shift the first
            // trainee along: index 0 ends up holding "b" and "c" stays at index 1.
            db.AddCurrentTrainee(0, new Trainee { ID = "b" });
            db.AddCurrentTrainee(1, new Trainee { ID = "c", Score = "x" });
            db.UpdateCurrnetTrainee(0, TraineeInfo.Name, "Ann");
            // Both clean calls are expected to write "-1" into the named field of every current
            // trainee, as the checks on index 1 show.
            db.CleanCurrentTraineesInfo(TraineeInfo.JobTitle);
            db.CleanCurrentTraineesScoreObject();

            Assert.Equal("b", db.GetCurrentTrainingTrainees()[0].ID);
            Assert.Equal("Ann", db.GetCurrentTrainingTrainees()[0].Name);
            Assert.Equal("-1", db.GetCurrentTrainingTrainees()[1].JobTitle);
            Assert.Equal("-1", db.GetCurrentTrainingTrainees()[1].Score);
            db.RemoveCurrentTrainee(0);
            Assert.Equal(1, db.GetCurrentTraineesCount());
            // The expected 7 is one notification per call: three adds, one update, two cleans and
            // one removal.
            Assert.Equal(7, notified);
            // Index 5 is past the end, so the update is expected to throw rather than do nothing.
            Assert.ThrowsAny<Exception>(() => db.UpdateCurrnetTrainee(5, TraineeInfo.Name, "x"));
            db.NotifyCurrentTrainee = null;
        }

        [Fact]
        public void Attended_and_chosen_trainees_are_kept_once_per_id()
        {
            List<Trainee> attendedSeen = null, chosenSeen = null;
            db.NotifyAttendedTrainee = l => attendedSeen = l;
            db.NotifyChosenTrainee = l => chosenSeen = l;
            db.AddAttendedTrainee(new Trainee { ID = "1", Name = "old" });
            db.AddAttendedTrainee(new Trainee { ID = "2" });
            // A repeated ID replaces the earlier entry in its own place, so the order stays 1, 2
            // and ID 1 takes the newer name.
            db.AddAttendedTrainee(new Trainee { ID = "1", Name = "new" });
            Assert.Equal(new[] { "new", null }, db.GetAttendedTrainees().Select(t => t.Name));
            Assert.Equal("new", db.GetAttendedTraineeByID("1").Name);
            db.RemoveAttendedTraineeByID("1");
            Assert.Null(db.GetAttendedTraineeByID("1"));
            db.ReplaceAttendedTrainee(new List<Trainee> { new Trainee { ID = "9" } });
            Assert.Equal("9", attendedSeen.Single().ID);

            db.AddChosenTrainee(new Trainee { ID = "1" });
            db.AddChosenTrainee(new Trainee { ID = "1", Name = "again" });
            Assert.True(db.HasChosenTrainee("1"));
            Assert.Equal("again", db.GetChosenTrainees().Single().Name);
            db.RemoveChosenTraineeByID("1");
            // The chosen callback gets the list as it is after the removal, which is empty here.
            Assert.Empty(chosenSeen);
            db.NotifyAttendedTrainee = null;
            db.NotifyChosenTrainee = null;
        }

        [Fact]
        public void TraineeIsFull_counts_four_for_STSP_and_one_commander_otherwise()
        {
            for (var i = 0; i < 3; i++) db.AddChosenTrainee(new Trainee { ID = i.ToString(), JobTitle = "0" });
            Assert.False(db.TraineeIsFull("STSP"));
            Assert.False(db.TraineeIsFull("Hard"));
            // The fourth trainee both raises the count to four and is the only one with JobTitle
            // "1", which the fact's name takes as the commander.
            db.AddChosenTrainee(new Trainee { ID = "3", JobTitle = "1" });
            Assert.True(db.TraineeIsFull("STSP"));
            Assert.True(db.TraineeIsFull("Hard"));
        }

        [Fact]
        public void Trainee_fields_round_trip_through_every_TraineeInfo_name()
        {
            var trainee = new Trainee();
            // Each field is written as "v" plus its enum number and then read back by its parsed
            // name, so a field that read another field's value would fail here.
            foreach (TraineeInfo info in Enum.GetValues(typeof(TraineeInfo))) trainee.UpdateInfo(info, "v" + (int)info);
            foreach (var name in Enum.GetNames(typeof(TraineeInfo)))
            {
                var info = (TraineeInfo)Enum.Parse(typeof(TraineeInfo), name);
                Assert.Equal("v" + (int)info, trainee.GetData(info));
            }
            Assert.Equal("v" + (int)TraineeInfo.ScoreList, trainee.ScoreList);
            // These three members are expected to read the Score, DisasterList and Disaster
            // properties.
            Assert.Equal(trainee.Score, trainee.GetData(TraineeInfo.DetailScore));
            Assert.Equal(trainee.DisasterList, trainee.GetData(TraineeInfo.BriefDisaster));
            Assert.Equal(trainee.Disaster, trainee.GetData(TraineeInfo.DetailDisaster));

            Assert.Equal(15, trainee.ToArray().Length);
            Assert.Equal(new[] { trainee.Disaster }, trainee.ToArray("Disaster"));
            Assert.Null(trainee.ToArray("UnitCkpt"));
            // A fresh Trainee is expected to throw from ToArray, so ToArray needs at least some
            // fields to be set first.
            Assert.Throws<NullReferenceException>(() => new Trainee().ToArray());
        }

        [Fact]
        public void Score_report_is_read_from_the_trainee_and_from_a_file()
        {
            // None of these values gives a score object; "-1" is the value the clean methods
            // write.
            foreach (var none in new[] { null, "-1", "" }) Assert.Null(new Trainee { Score = none }.GetScoreObject());
            Assert.Equal(80, new Trainee { Score = Report }.GetScoreObject().little_unit[0].ScoreData.score);

            var path = Path.GetTempFileName();
            File.WriteAllText(path, Report);
            var score = ScoreBuilder.ParseFile(path);
            var output = new StringWriter();
            var listener = new TextWriterTraceListener(output);
            Trace.Listeners.Add(listener);
            score.PrintScore();
            Trace.Listeners.Remove(listener);
            // Flush before reading, so that no text stays behind in the listener's writer.
            listener.Flush();

            Assert.Contains("JSON CODE:U1", output.ToString());
            Assert.Contains("SCORE:80", output.ToString());
            // A Score that was never parsed is expected to throw when printed.
            Assert.Throws<NullReferenceException>(() => new Score().PrintScore());
        }
    }
}
