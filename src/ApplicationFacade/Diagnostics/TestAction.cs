/*
 * Static helpers that drive an ISimulationApplication through object registration and attribute
 * updates for the trainees currently held in LocalDatabase. TestCreateScore registers a parent
 * object and two list objects per trainee, sets the parent's HandlerID, and stores the list guids
 * in the trainee's Score field. TestRecieveXRRecord reads that Score back to find which ScoreList
 * and DisasterList objects to update, so it needs TestCreateScore to have run first. GuidIndex
 * turns a guid into the index that UpdateObjectAttribute expects.
 */
using STSP.Database;
using STSP.EventListeners;
using STSP.Network;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace STSP.ApplicationFacade.Diagnostics
{
    class TestAction
    {
        /// <summary>
        /// The index under which the class holds the object with this guid, or -1 when it holds none.
        /// </summary>
        static int GuidIndex(ISimulationApplication SimApp, string className, string guid)
        {
            // The dictionary indexer throws KeyNotFoundException when className has no entry. If
            // several indices hold the same guid, the first one in enumeration order wins.
            return SimApp.GetGuidDict()[className].Where(g => g.Value == guid).Select(g => g.Key).DefaultIfEmpty(-1).First();
        }

        /// <summary>
        /// Registers a single object of the given class and awaits the guid it returns.
        /// </summary>
        public static async Task TestRegisterObject(ISimulationApplication SimApp, string className)
        {

            string guid = await SimApp.RegisterObject(className);


        }

        public static async Task TestRegisterARContentObject(ISimulationApplication SimApp)
        {
            string guid;
            // Registers one ARContent object for each current trainee.
            foreach (var trainee in LocalDatabase.Instance.GetCurrentTrainingTrainees())
            {
                guid = await SimApp.RegisterObject("ILClassroom.ARContent");
            }
        }

        public static async Task TestRegisterThreeListObject(ISimulationApplication SimApp)
        {
            string guid;
            // Registers the parent class and both list classes once, whatever the number of
            // trainees.
            guid = await SimApp.RegisterObject("ILClassroom.ARContent");
            guid = await SimApp.RegisterObject("ILClassroom.ARContent.ScoreList");
            guid = await SimApp.RegisterObject("ILClassroom.ARContent.DisasterList");
        }


      

        public static async Task TestCreateScore(ISimulationApplication SimApp)
        {
            string guid;
            string guidOfScoreObject;
            string guidOfDisasterObject;
            // Each pass registers three new objects, so running this twice registers a second set
            // for every trainee.
            foreach (var trainee in LocalDatabase.Instance.GetCurrentTrainingTrainees())
            {
                guid = await SimApp.RegisterObject("ILClassroom.ARContent");
                guidOfScoreObject = await SimApp.RegisterObject("ILClassroom.ARContent.ScoreList");
                guidOfDisasterObject = await SimApp.RegisterObject("ILClassroom.ARContent.DisasterList");

                // UpdateObjectAttribute addresses objects by index, so the parent's guid is
                // resolved through GuidIndex first.
                await SimApp.UpdateObjectAttribute("ILClassroom.ARContent", new System.Collections.Generic.Dictionary<string, string>
                {
                    { "HandlerID", trainee.Value.HandlerID }
                }, GuidIndex(SimApp, "ILClassroom.ARContent", guid));

                // Stored format is "parent.score:parent.disaster", e.g. "a1.b2:a1.c3";
                // TestRecieveXRRecord splits this on ':' and '.' and expects both halves.
                LocalDatabase.Instance.UpdateCurrnetTrainee(trainee.Key, TraineeInfo.Score, guid + "." + guidOfScoreObject + ":" + guid + "." + guidOfDisasterObject);

            }
        }

        public static async Task TestRegisterXRScore(ISimulationApplication XRModule)
        {

            foreach (var trainee in LocalDatabase.Instance.GetCurrentTrainingTrainees())
            {
                string xrID = await XRModule.RegisterObject("ILClassroom.XRContent");
            }
        }

        public static async Task TestRecieveXRRecord(ISimulationApplication XRModule)
        {

            // The XRContent guid becomes the DisasterList HandlerID below.
            string xrID = await XRModule.RegisterObject("ILClassroom.XRContent");
            string score;
            string disaster;

            // The subscription is awaited before any per-trainee update is sent.
            await XRModule.SubscribeObjectAttribute("ILClassroom.XRContent");

            foreach (var trainee in LocalDatabase.Instance.GetCurrentTrainingTrainees())
            {
                // Needs a Score of the form TestCreateScore writes, "parent.score:parent.disaster";
                // otherwise indexing [1] throws. Each list object is updated at its guid's index.
                string[] scoreAndDisaster = trainee.Value.Score.Split(':');
                // For a Score of "a1.b2:a1.c3", scoreAndDisaster is ["a1.b2", "a1.c3"], which
                // gives score "b2" and disaster "c3".
                score = scoreAndDisaster[0].Split('.')[1];
                disaster = scoreAndDisaster[1].Split('.')[1];

                // ScoreList takes the trainee's HandlerID, while DisasterList below takes xrID.
                await XRModule.UpdateObjectAttribute("ILClassroom.ARContent.ScoreList", new System.Collections.Generic.Dictionary<string, string>
                {
                    { "Score", " 4" },
                    { "HandlerID", trainee.Value.HandlerID },
                     { "Process", " 321"}
                }, GuidIndex(XRModule, "ILClassroom.ARContent.ScoreList", score));

                await XRModule.UpdateObjectAttribute("ILClassroom.ARContent.DisasterList", new System.Collections.Generic.Dictionary<string, string>
                {
                    { "AV", "Disater2"},
                    { "Collapse", "Disater3"},

                    { "HandlerID", xrID},

                }, GuidIndex(XRModule, "ILClassroom.ARContent.DisasterList", disaster));
            }

        }


        public static void TestAddAttendTrainee()
        {
            // Builds a local list of two Trainee instances created with default values.
            List<Trainee> attended = new List<Trainee>
            {
                new Trainee
                {

                },
                new Trainee
                {

                }


            };
        }

        /// <summary>
        /// Returns the fifth '/'-separated segment. For example, "a/b/c/d/e/f" gives "e", and a
        /// leading '/' counts as an empty first segment. A path with fewer than five segments
        /// throws IndexOutOfRangeException.
        /// </summary>
        public static string ParseFile(string Path)
        {
            return Path.Split('/')[4];
        }
    }
}
