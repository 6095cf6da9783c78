/*
 * Drives the Facade's XR operations over the running broker, with Peer objects playing the XR
 * module: each test subscribes peers to the interaction, register, query or attribute topics the
 * Facade uses, and lets them record requests and reply on topic + "/reply". It then checks both
 * the payloads sent and the state left in the shared LocalDatabase singleton. The constructor
 * resets that singleton and seats two trainees, acc1 and acc2. It then connects once with no peer
 * listening and clears the manager's GUID dictionaries, so each test starts disconnected. Tests
 * run one at a time because they share the broker and the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.Json;
using System.Threading.Tasks;
using MqttNetWrapper;
using Newtonsoft.Json.Linq;
using STSP.ApplicationFacade;
using STSP.ApplicationFacade.Diagnostics;
using STSP.Database;
using STSP.SimulationProcess.SensorSystem;
using Xunit;

namespace STSP.Tests
{
    /// <summary>The Facade's XR operations, a peer answering as the XR module.</summary>
    public class XRTests
    {
        /// <summary>
        /// Static and a singleton, it keeps its contents between tests, which is why the
        /// constructor clears each list it relies on.
        /// </summary>
        static readonly LocalDatabase db = LocalDatabase.Instance;
        readonly Facade facade = new Facade();

        public XRTests()
        {
            db.ClearCurrentTrainees();
            db.TraineeInfos.Clear();
            db.XRmodule3List.Clear();
            db.AddCurrentTrainee(0, new Trainee { ID = "1", Account = "acc1" });
            db.AddCurrentTrainee(1, new Trainee { ID = "2", Account = "acc2" });
            facade.ConnectXR("Config/xr_codebook.json", "Config/xr_connection.json", "me", "pw");
            // Runs after ConnectXR so that no GUID recorded by it or by an earlier test is left
            // over; the diagnostic tests count their GUIDs from g1.
            manager.Instance.GuidDict.Values.ToList().ForEach(d => d.Clear());
        }

        static string Msg(string content) => JsonSerializer.Serialize(new Msg { message = content });
        static string Content(string raw) => new FacadeUtility().getContentFromRaw(raw);

        [Fact]
        public void Connect_XR_loads_both_files_and_is_connected_only_when_the_XR_answers()
        {
            // The constructor's ConnectXR had no peer to answer, so the flag is false, yet the
            // ARContent ownership with HandlerID is already loaded.
            Assert.False(facade.IsXRConnected);
            Assert.Contains("HandlerID", manager.Instance.SentOwnership["ILClassroom.ARContent"]);
            using (var xr = new Peer().Answer("interaction/ConnectTrainee", q => Msg("ok")))
            {
                facade.ConnectXR("Config/xr_codebook.json", "Config/xr_connection.json", "me", "pw");
                // Exactly one ConnectTrainee request reaches the peer, carrying the account and
                // password given to ConnectXR.
                Assert.Equal("{\"account\":\"me\",\"password\":\"pw\"}", Content(xr.Received.Single().Payload));
            }
            Assert.True(facade.IsXRConnected);
        }

        [Fact]
        public async Task Trainee_info_from_the_XR_sets_the_trainee_with_that_account()
        {
            // With nobody answering, the request leaves TraineeInfos empty instead of throwing.
            await facade.RequestTraineeInfo();
            Assert.Empty(db.TraineeInfos);
            using (var xr = new Peer().Answer("interaction/StudentClass", q => Msg("{\"acc2\":{\"Name\":\"Ann\",\"JobTitle\":\"1\"}}")))
            {
                await facade.RequestTraineeInfo();
                // One call is expected to send two StudentClass requests.
                Assert.Equal(2, xr.Received.Count);
            }
            Assert.Equal("acc2", new DatabaseAccess().GetCurrentTraineeInfo().Single().Name);
            // Only seat 1, account acc2, takes Name Ann and JobTitle 1 from the reply; seat 0's
            // Name stays null.
            Assert.Equal("Ann1", db.GetCurrentTrainingTrainees()[1].Name + db.GetCurrentTrainingTrainees()[1].JobTitle);
            Assert.Null(db.GetCurrentTrainingTrainees()[0].Name);
        }

        [Fact]
        public async Task XR_module_3_list_keeps_real_answers_and_its_flag_follows_the_last_trainee()
        {
            // Each request dequeues the next reply: acc1 gets a Level entry and acc2 gets
            // "nochange", which is not stored, leaving one entry named acc1.
            var answers = new Queue<string>(new[] { "{\"acc1\":{\"Level\":2}}", "nochange" });
            using (new Peer().Answer("interaction/XR3Class", q => Msg(answers.Dequeue())))
                await facade.RegisterSimApp3List();
            Assert.Equal("acc1", db.XRmodule3List.Single().Name);
            // The flag is false here and true in the second run, so it follows the last reply
            // rather than whether the list holds any entry.
            Assert.False(facade.TrainPreparer.DoesXRModule3Exist);

            answers = new Queue<string>(new[] { "nochange", "{\"acc2\":{}}" });
            using (new Peer().Answer("interaction/XR3Class", q => Msg(answers.Dequeue())))
                await facade.RegisterSimApp3List();
            Assert.True(facade.TrainPreparer.DoesXRModule3Exist);
            facade.CleanXRmodule3List_3Score();
            Assert.Empty(db.XRmodule3List);
        }

        [Fact]
        public async Task Score_upload_merges_infos_scores_and_XR3_entries()
        {
            // Seeds acc1's info, a score and an XR3 value so the upload can combine them under one
            // account.
            db.TraineeInfos.Add(new JProperty("acc1", new JObject { ["Name"] = "Ann" }));
            db.XRmodule3List.Add(new JProperty("acc1", 7));
            facade.ClearCurrentTraineesScoreList();
            db.CurrentTraineeScoreList.Add(new Score { Subject = "Training", CurrentScore = 5 });
            // With no peer answering, UploadScore returns false.
            Assert.False(await facade.UploadScore());

            using (var xr = new Peer().Answer("interaction/RegisterScore", q => Msg("ok")))
            {
                Assert.True(await facade.UploadScore());
                await facade.TestRegisterXRScore();
                // Traced for acc1: Name Ann comes from TraineeInfos, Scores[0].CurrentScore 5 from
                // the score list and XR3 7 from XRmodule3List.
                var upload = JObject.Parse(Content(xr.Received[0].Payload))["acc1"];
                Assert.Equal("Ann", (string)upload["Name"]);
                Assert.Equal(5, (int)upload["Scores"][0]["CurrentScore"]);
                Assert.Equal(7, (int)upload["XR3"]);
                // TestRegisterXRScore is expected to send the same topic and payload as
                // UploadScore.
                Assert.Equal(xr.Received[0], xr.Received[1]);
            }
            using (var xr = new Peer("interaction/CreateGUIDScore"))
            {
                await facade.TestCreateScore();
                // Six CreateGUIDScore requests are expected, the first two for the subjects
                // Training and then AutoCheck.
                Assert.Equal(6, xr.Received.Count);
                Assert.Equal(new[] { "Training", "AutoCheck" }, xr.Received.Take(2).Select(r => JObject.Parse(Content(r.Payload))["subject"].ToString()));
            }
        }

        [Fact]
        public async Task Attend_list_loop_registers_the_XR_list_and_halts()
        {
            // g1 is seeded with a name so the merge shows: the XR list g1,g2 keeps g1's name and
            // adds g2 with none.
            db.ReplaceAttendedTrainee(new List<Trainee> { new Trainee { ID = "g1", Name = "kept" } });
            var ran = 0;
            facade.AllreadyRecieveXRsList = () => ran++;
            facade.needToUpdateAttendList = true;
            using (var xr = new Peer().Answer("interaction/TraineeAttendList", q => Msg("[\"g1\",\"g2\"]")))
            {
                await facade.GetXRAttendList();
                // The halt task must finish within 3 s, and 2.5 s more must bring no new request,
                // which shows that the loop stopped asking.
                var halt = facade.HaltXRUpdatingAttendedList();
                Assert.Same(halt, await Task.WhenAny(halt, Task.Delay(3000)));
                var asked = xr.Received.Count;
                await Task.Delay(2500);
                Assert.Equal(asked, xr.Received.Count);
            }
            Assert.Equal(new[] { "g1:kept", "g2:" }, db.GetAttendedTrainees().Select(t => t.ID + ":" + t.Name));
            Assert.True(ran >= 1);

            // C shares A's name but has PerID 0, and TestAddAttendTrainee is expected to drop it
            // while keeping A and B.
            db.ReplaceAttendedTrainee(new List<Trainee> { new Trainee { ID = "A", Name = "少名", PerID = "1234" },
                new Trainee { ID = "B", Name = "丕ㄊ", PerID = "5678" }, new Trainee { ID = "C", Name = "少名", PerID = "0" } });
            facade.TestAddAttendTrainee();
            Assert.Equal(new[] { "A", "B" }, db.GetAttendedTrainees().Select(t => t.ID));
        }

        [Fact]
        public async Task Clearing_asks_the_XR_and_empties_the_chosen_trainees()
        {
            db.ReplaceAttendedTrainee(new List<Trainee> { new Trainee { ID = "1", Name = "Ann" } });
            // Names are resolved against the attended list, so Ann maps to ID 1.
            new DatabaseRegisterHandler().RegisterChosenTraineeNameList(new List<string> { "Ann" });
            Assert.Equal("1", db.GetChosenTrainees().Single().ID);
            using (var xr = new Peer("interaction/ClearXRScore", "interaction/ClearTraineeData"))
            {
                await facade.ClearXR3Score();
                await facade.ClearCurrentTrainees();
                // One ClearXRScore is expected, then one ClearTraineeData per seated trainee, the
                // last carrying Account acc2.
                Assert.Equal(new[] { "ClearXRScore", "ClearTraineeData", "ClearTraineeData" }, xr.Received.Select(r => r.Topic.Split('/')[1]));
                Assert.Equal("acc2", JObject.Parse(Content(xr.Received[2].Payload))["Account"]);
            }
            facade.ClearChosenTrainees();
            Assert.Empty(db.GetChosenTrainees());
        }

        [Fact]
        public async Task Diagnostics_register_through_the_XR_app()
        {
            var guids = 0;
            // Register replies hand out g1, g2 and so on in order, and query replies repeat the
            // last GUID handed out.
            using (var xr = new Peer("interaction/Probe").Answer("register/+", q => "g" + ++guids).Answer("query/+", q => "g" + guids))
            {
                await facade.TestRegisterObject("Probe");
                Assert.Single(xr.Received, r => r.Topic == "interaction/Probe");
                await facade.TestRegisterARContentObject();
                // After the single Probe message, ARContent is registered and then queried, in
                // that order.
                Assert.Equal(new[] { "register/ILClassroom.ARContent", "query/ILClassroom.ARContent" }, xr.Received.Skip(1).Select(r => r.Topic));
            }
        }

        [Fact]
        public async Task Diagnostic_scores_go_to_the_objects_registered_for_each_trainee()
        {
            var guids = 0;
            // Every query answers -1 and register replies count up from g1.
            using (new Peer().Answer("register/+", q => "g" + ++guids).Answer("query/+", q => "-1"))
            using (var xr = new Peer("attribute/#"))
            {
                // The second trainee's objects are refused, so nothing is written for it.
                await TestAction.TestCreateScore(facade.GetApp(Destination.XR));
                // The first trainee's Score is expected to read g1.g2:g1.g3.
                Assert.Equal("g1.g2:g1.g3", db.GetCurrentTrainingTrainees()[0].Score);
                // Only one attribute write is expected here: HandlerID of ARContent object g1.
                Assert.Equal(new[] { "attribute/ILClassroom.ARContent/HandlerID/g1" }, xr.Received.Select(r => r.Topic));

                await facade.TestRecieveXRRecord();
                // TestRecieveXRRecord is expected to write Score, HandlerID and Process to g2,
                // then AV, Collapse and HandlerID to g3, in that order.
                Assert.Equal(new[] { "Score/g2", "HandlerID/g2", "Process/g2", "AV/g3", "Collapse/g3", "HandlerID/g3" },
                    xr.Received.Skip(1).Select(r => r.Topic.Split('/')[2] + "/" + r.Topic.Split('/')[3]));
                // The last write's payload is expected to end with HandlerID and g4.
                Assert.EndsWith(",HandlerID,g4\"}", xr.Received.Last().Payload);
            }
        }
    }
}
