/*
 * Drives the whole program through its Facade after a single startup and checks what it publishes
 * to each application's interaction topic. StartedProgram is an xUnit class fixture: the form, the
 * "Hard" sim type, the Facade and the InitialStarter run are set up once for all facts, and
 * AtStart copies the startup messages before any fact clears them. Each fact gets a new
 * FacadeTests whose constructor empties the shared receive list and the current trainees. Sent
 * reduces what was received to "Class:EventName=Content" strings and leaves out the program's own
 * interaction/STSP inbox.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MqttNetWrapper;
using STSP.ApplicationFacade;
using STSP.ApplicationFacade.Handler;
using STSP.ApplicationFacade.Initializer;
using STSP.Database;
using STSP.EventListeners.Listeners;
using STSP.Network;
using STSP.SimulationProcess.ManipulatingSystem;
using STSP.SimulationProcess.SensorSystem;
using WMPLib;
using Xunit;

namespace STSP.Tests
{
    /// <summary>The program as Program.Main starts it, with a peer on every application's class.</summary>
    public class StartedProgram
    {
        internal readonly Facade Facade;
        /// <summary>
        /// "+" matches exactly one topic level, so this peer sees interaction/Screen2 or
        /// interaction/Federate but not deeper topics.
        /// </summary>
        internal readonly Peer Applications = new Peer("interaction/+");
        internal readonly List<(string Topic, string Payload)> AtStart;

        public StartedProgram()
        {
            Form1.Components.SetForm1(new Form1());
            LocalDatabase.Instance.SimType = "Hard";
            Facade = new Facade();
            // Wait blocks the fixture until Start's task completes, so AtStart holds what startup
            // sent.
            new InitialStarter().Start().Wait();
            AtStart = Applications.Received.ToList();
        }
    }

    public class FacadeTests : IClassFixture<StartedProgram>
    {
        readonly StartedProgram program;
        readonly Facade facade;
        static readonly LocalDatabase db = LocalDatabase.Instance;

        public FacadeTests(StartedProgram program)
        {
            this.program = program;
            facade = program.Facade;
            // The lock stops a message that arrives during the clear from changing the list at the
            // same time.
            lock (program.Applications.Received) program.Applications.Received.Clear();
            db.ClearCurrentTrainees();
        }

        /// <summary>
        /// For example, topic "interaction/Screen2" with EventName MANUAL_CONTROL and no Content
        /// becomes "Screen2:MANUAL_CONTROL".
        /// </summary>
        List<string> Sent() => program.Applications.Received.Where(r => r.Topic != "interaction/STSP")
            .Select(r => r.Topic.Split('/')[1] + ":" + JsonMessage(r.Payload)).ToList();

        static string JsonMessage(string payload)
        {
            // IncludeFields makes System.Text.Json also fill public fields, which it skips by
            // default.
            var m = System.Text.Json.JsonSerializer.Deserialize<Message>(payload, new System.Text.Json.JsonSerializerOptions { IncludeFields = true });
            return m.EventName + (m.Content == null ? "" : "=" + m.Content);
        }

        [Fact]
        public void Start_connects_hardware_tells_the_course_asks_the_sim_type_and_plays_the_cameras()
        {
            // The order matters: hardware connection goes to both screens first, the lesson
            // request and course start follow, and the sim type request comes last.
            Assert.Equal(new[] { "Screen1:CONNECT_HARDWARE", "Screen2:CONNECT_HARDWARE", "Instructor:RequestUpdateLesson", "Screen2:TETIS_OR_DESIGN_COURSE_STARTS=0",
                    "Screen2:HARDWARE_CONNECTION_INFO=Joystick,FAB10,Parrot,STATUS_CLIENT_CONNECTED,STATUS_CLIENT_DISCONNECTED", "Screen1:RequestSimType" },
                program.AtStart.Select(r => r.Topic.Split('/')[1] + ":" + JsonMessage(r.Payload)));
            // The stub player shows its played address as Text, so this checks that the first
            // configured camera went to the first player.
            Assert.Equal("rtsp://localhost:8554/camera1", Form1.Components.Instance.VLCList[0].Text);
            Assert.Same(facade.GetApp(Destination.Federate), STSP.Network.Core.Application.currentApp);
        }

        [Fact]
        public async Task Score_board_takes_the_Instructor_lessons_and_tells_Screen2_the_sim_type()
        {
            // The lessons dictionary is reached through the sensor-system registry, so this fact
            // sees the same object the initializer writes into.
            var lessons = (SensorSystemInstanceReponsibilityChain.InstanceDict.SendInstanceRequest(DatabaseMonitors.ID) as DatabaseMonitors).ScoreManipulatingSystem.Lessons;
            using (new Peer().Answer("interaction/Instructor", q => "{\"Sg1__NavigateTrains\":5}"))
            {
                await new ScoreBoardInitializer().Initialize();
                Assert.Equal(5, lessons[Subject.Sg1__NavigateTrains]);
                db.SimType = "Web";
                // This run still has the peer answering 5, yet the lesson is expected to be 0
                // afterwards. Under "Web" the answer is not used, and Screen2 is told 1 instead of
                // 0.
                await new ScoreBoardInitializer().Initialize();
                db.SimType = "Hard";
            }
            Assert.Equal(0, lessons[Subject.Sg1__NavigateTrains]);
            Assert.Equal(new[] { "Screen2:TETIS_OR_DESIGN_COURSE_STARTS=0", "Screen2:TETIS_OR_DESIGN_COURSE_STARTS=1" }, Sent().Where(s => s.StartsWith("Screen2")));
            // Clearing the trainees' scores is expected to empty the lessons as well.
            facade.ClearCurrentTraineesScore();
            Assert.Empty(lessons);
        }

        [Fact]
        public async Task Activating_the_sim_app_loads_its_files_and_wires_the_music_listener()
        {
            db.SimType = "Web";
            // SubscribeName is cleared first so the assert below shows that activation sets it.
            manager.Instance.SubscribeName = null;
            await facade.ActivateSimApp("Config/sim_codebook.json", "Config/sim_connection.json", "Config/setting.json");
            db.SimType = "Hard";

            Assert.Equal(new[] { "ManualControl" }, manager.Instance.SentOwnership["STSP.WebCourse"]);
            Assert.Empty(manager.Instance.GuidDict["STSP.WebCourse"]);
            Assert.Equal("STSP", manager.Instance.SubscribeName);
            Assert.True(facade.IsSimAppConnected);

            // The shared player is cleared so the wait below only succeeds with a player that this
            // publish created.
            PlayMusicListener.wplayer = null;
            // The message text is split at its first two commas and only the rest, "1", reaches
            // the PlayMusic attribute action.
            Peer.Broker.Publish("attribute/Federate.Music/PlayMusic/g9", "{\"message\":\"Federate,PlayMusic,1\"}");
            Assert.True(SpinWait.SpinUntil(() => PlayMusicListener.wplayer?.playState == WMPPlayState.wmppsPlaying, 2000));
            // The "Music\" prefix is added to the URL "start.mp3" that setting.json gives the
            // listener.
            Assert.Equal("Music\\start.mp3", PlayMusicListener.wplayer.URL);
        }

        [Fact]
        public void Incoming_controls_are_forwarded_to_their_screens()
        {
            foreach (var e in new[] { Event.MANUAL_CONTROL, Event.BOARDCASTING_CAMERA_VOLUME, Event.BOARDCASTING_PROJECTION2_CAMERA_VOLUME, Event.CONTROL_COURSE })
                Peer.Broker.Publish("interaction/STSP", "{\"EventName\":\"" + e + "\"}");

            // MANUAL_CONTROL goes to all three applications, the camera volume to both screens,
            // the projection volume only to Screen2, and CONTROL_COURSE to none of them.
            Assert.Equal(new[] { "Screen1:MANUAL_CONTROL", "Screen2:MANUAL_CONTROL", "Instructor:MANUAL_CONTROL",
                "Screen1:BOARDCASTING_CAMERA_VOLUME", "Screen2:BOARDCASTING_CAMERA_VOLUME", "Screen2:BOARDCASTING_PROJECTION2_CAMERA_VOLUME" }, Sent());
        }

        [Theory]
        [InlineData("05_0-0", "Lesson Number • 6 |,05_0-0-6")]
        [InlineData("12_0-1", "Lesson Number • 14|13,12_0-1-14")]
        [InlineData("12_0-2", "Lesson Number • 15|13,12_0-2-15")]
        [InlineData("12_0-3", "Lesson Number • 16|13,12_0-3-16")]
        [InlineData(null, "Lesson Number • 1 |,000000_00-0-1")]
        public async Task Start_training_encodes_the_first_trainee_lesson(string ckptSet, string lesson)
        {
            // Only the first trainee's CkptSet shows up in the expected content; its UnitCkpt and
            // the second trainee don't. A null CkptSet falls back to "000000_00-0" with lesson 1.
            db.AddCurrentTrainee(0, new Trainee { CkptSet = ckptSet, UnitCkpt = "99_0-0" });
            db.AddCurrentTrainee(1, new Trainee { CkptSet = "00_0-0" });
            // A single message factory means the only messages sent are its own and the checkpoint
            // broadcast that every StartTraining ends with.
            facade.TrainArgMessageFuncs = new List<Func<Message>> { () => new Message { EventName = Event.TRAINING_REMOVAL } };
            await facade.StartTraining();

            Assert.Equal(new[] { "Screen2:TRAINING_REMOVAL=TRAINING_REMOVAL." + lesson, "Screen2:BOARDCASTING_UPDATE_CHECK_POINT_ON_2D_IF_TETIS_OR_DESIGN=" }, Sent());
        }

        [Fact]
        public async Task Start_training_picks_the_index_and_encoding_by_community_and_event()
        {
            db.AddCurrentTrainee(0, new Trainee { CkptSet = "05_0-0", UnitCkpt = "10_0-0" });
            facade.TrainArgMessageFuncs = new List<Func<Message>> {
                () => new Message { EventName = Event.COOPERATE, Community = TrainingArgProcessor.LAST_COMMUNITY_NAME },
                () => new Message { EventName = Event.NAVIGATE_TRAINS },
                () => new Message { EventName = Event.CONTROL_COURSE },
                () => new Message { EventName = "OTHER" } };
            await facade.StartTraining();
            db.ClearCurrentTrainees();
            facade.TrainArgMessageFuncs = new List<Func<Message>> { () => new Message { EventName = Event.TRAINING_BLENNDING_STORAGE } };
            await facade.StartTraining();

            // CONTROL_COURSE is expected to carry PRESS_PLAY and an unknown event no content. With
            // no current trainees, the storage event still goes out with a default checkpoint.
            Assert.Equal(new[] { "Screen2:COOPERATE=COOPERATE.Lesson Number • 11 |",
                "Screen2:NAVIGATE_TRAINS=NAVIGATE_TRAINS.Lesson Number • 6 |-000000_001-000000_001-000000_001-000000_001-6",
                "Screen2:CONTROL_COURSE=PRESS_PLAY", "Screen2:OTHER=", "Screen2:BOARDCASTING_UPDATE_CHECK_POINT_ON_2D_IF_TETIS_OR_DESIGN=",
                "Screen2:TRAINING_BLENNDING_STORAGE=TRAINING_BLENNDING_STORAGE.-000000_001-", "Screen2:BOARDCASTING_UPDATE_CHECK_POINT_ON_2D_IF_TETIS_OR_DESIGN=" }, Sent());
        }

        [Fact]
        public async Task Control_course_sends_the_status_to_the_Federate_as_Instructor()
        {
            await facade.ControlCourse(3);

            var message = program.Applications.Messages("Federate").Single();
            Assert.Equal(Event.CONTROL_COURSE, message.EventName);
            Assert.Equal("Instructor", message.Sender);
            // The course status travels as the ManualControl argument in text form.
            Assert.Equal("3", message.ArgumentDict["ManualControl"]);
        }

        [Fact]
        public void Checkpoint_format_and_guid_count()
        {
            // The checkpoint's two dash-separated parts are joined with dots and the sim type is
            // appended. Without a dash there is no second part, so the call throws.
            Assert.Equal("12.34.Hard", new CkptProcessor().TransferCkptFormat("12-34", "Hard"));
            Assert.Throws<IndexOutOfRangeException>(() => new CkptProcessor().TransferCkptFormat("1234", "Hard"));

            manager.Instance.GuidDict["Tank"] = new Dictionary<int, string> { { 0, "a" }, { 1, "b" } };
            // The count is the number of objects kept for the class; an unknown class gives 0, as
            // ScoreManipulatingSystem.GetGuidCount does with TryGetValue.
            Assert.Equal(2, facade.GetGuidCount("Tank"));
            Assert.Equal(0, facade.GetGuidCount("None"));
        }

        [Fact]
        public void Device_data_and_status_reach_Screen2()
        {
            Peer.Broker.Publish("interaction/Joystick", "{\"P1Left\":1,\"P1Right\":2,\"P1Up\":3,\"P1Down\":4,\"P2Left\":5,\"P2Right\":6,\"P2Up\":7,\"P2Down\":8}");
            Peer.Broker.Publish("interaction/FAB10", "{\"FAB10Value\":42}");
            Peer.Broker.Publish("interaction/Parrot", "{\"Parrot_Action_Dic\":{\"A\":\"1\",\"B\":\"0\"}}");
            Peer.Broker.Publish("interaction/STATUS_CLIENT_CONNECTED", "{}");
            // Joystick values go as P1 Left-Right-Up-Down, then "_", then the same for P2. Parrot
            // entries go as key,value; pairs, and the status events carry no content.
            Assert.Equal(new[] { "Joystick=1-2-3-4_5-6-7-8", "FAB10=42", "Parrot=A,1;B,0;", "STATUS_CLIENT_CONNECTED" },
                program.Applications.Messages("Screen2").Select(m => m.EventName + (m.Content == null ? "" : "=" + m.Content)));
            Peer.Broker.Publish("interaction/STATUS_CLIENT_DISCONNECTED", "{}");
            // The disconnect comes fifth, after the four messages checked above.
            Assert.Equal("STATUS_CLIENT_DISCONNECTED", program.Applications.Messages("Screen2").Skip(4).Single().EventName);
            Assert.All(program.Applications.Messages("Screen2").Take(3), m => Assert.Equal("Almezo,AlmezoUnity", m.Receiver + "," + m.Sender));
        }
    }
}
