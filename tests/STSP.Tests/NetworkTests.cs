/*
 * Checks SimulationApplication's object, attribute, interaction and request traffic on the
 * in-process broker, and the settings reader and the music listener. The shared manager's
 * dictionaries and callbacks are reset before each fact, and an empty "Car" entry is added so that
 * registrations start at index 0. A Peer stands in for the other applications: it records what it
 * is subscribed to, or answers requests on a topic.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using MqttNetWrapper;
using STSP.Database;
using STSP.EventListeners.Listeners;
using STSP.Network;
using STSP.Setting;
using WMPLib;
using Xunit;

namespace STSP.Tests
{
    public class NetworkTests
    {
        readonly SimulationApplication app = new SimulationApplication(Destination.Federate);

        public NetworkTests()
        {
            // The Peer is made and disposed at once; the facts rely only on what its construction
            // leaves in place.
            using (new Peer()) { }
            var m = manager.Instance;
            m.GuidDict.Clear();
            m.SentOwnership.Clear();
            m.RecieveDict.Clear();
            m.RecieveObjectEvent = null;
            m.notifyNewObjectEvent = null;
            m.GuidDict["Car"] = new Dictionary<int, string>();
        }

        [Fact]
        public async Task Unanswered_register_creates_object_0_whose_updates_reach_the_callbacks()
        {
            var news = new List<string>();
            string speed = null, seen = null;
            app.NotifyNewObject = (c, i) => news.Add(c + i);
            app.AssignRecieveAttributeAction("Car", "Speed", v => speed = v);
            app.RecieveObject = (c, i, a, v) => seen = c + i + a + v;

            // No one answers on register/Car, so the request gives null and the object is stored
            // as "0" at index 0.
            Assert.Equal("0", await app.RegisterObject("Car"));
            Assert.Equal("0", app.GetGuidDict()["Car"][0]);
            Assert.True(app.ContainGuidIndex("Car", 0));
            // The guid "0" is already known, so no second object is announced. The message splits
            // at its first two commas, which leaves "42,5" intact, and the Speed action is found
            // under the key "CarSpeed0".
            Peer.Broker.Publish("attribute/Car/Speed/0", "{\"message\":\"Other,Speed,42,5\"}");

            Assert.Equal(new[] { "Car0" }, news);
            Assert.Equal("42,5", speed);
            Assert.Equal("Car0Speed42,5", seen);
        }

        [Fact]
        public async Task Register_takes_the_peer_guid_and_a_query_answered_minus_one_or_not_at_all_gives_null()
        {
            using (new Peer().Answer("register/Car", q => "g-7").Answer("query/Car", q => "-1"))
            {
                // The first register takes the peer's guid. The second gets "-1" from the query,
                // and after the peer is disposed nothing answers, so both later calls give null
                // and index 0 keeps "g-7".
                Assert.Equal("g-7", await app.RegisterObject("Car"));
                Assert.Null(await app.RegisterObject("Car"));
            }
            Assert.Null(await app.RegisterObject("Car"));
            Assert.Equal("g-7", manager.Instance.GuidDict["Car"][0]);
        }

        [Fact]
        public async Task Attributes_are_published_only_when_owned_and_registered()
        {
            manager.Instance.SentOwnership["Car"] = new List<string> { "Speed" };
            manager.Instance.SentOwnership["Bus"] = new List<string> { "Speed" };
            manager.Instance.GuidDict["Car"][0] = "g1";
            manager.Instance.GuidDict["Bus"] = new Dictionary<int, string>();
            using (var peer = new Peer("attribute/#"))
            {
                // Only Car's Speed goes out: Color is not owned, Bus owns Speed but has no
                // registered object, and Boat has neither.
                await app.UpdateObjectAttribute("Car", new Dictionary<string, string> { { "Speed", "3" }, { "Color", "red" } });
                await app.SendAttribute("Car", "Color", "red", 1);
                await app.SendAttribute("Bus", "Speed", "1");
                await app.SendAttribute("Boat", "Speed", "1");

                // The payload message is "STSP," plus the attribute name and value, sent under the
                // guid stored at index 0.
                Assert.Equal(("attribute/Car/Speed/g1", "{\"message\":\"STSP,Speed,3\"}"), peer.Received.Single());
            }
        }

        [Fact]
        public async Task Declarations_interactions_and_removals_publish_what_the_code_builds()
        {
            // SubscribeName is the publisher written into every payload below; "#" lets the peer
            // see every topic.
            manager.Instance.SubscribeName = "STSP";
            manager.Instance.GuidDict["Car"][2] = "g2";
            using (var peer = new Peer("#"))
            {
                await app.SendInteraction("Horn", new Dictionary<string, string> { { "Loud", "1" } });
                app.DeclareObject("Car");
                app.DeclareInteraction("Horn");
                // Removal publishes the guid stored at index 2, so the remove topic carries "g2"
                // and not the index.
                await app.DeleteObject("Car", 2);

                Assert.Equal(new[] {
                    ("interaction/Horn", "{\"fields\":{\"Loud\":\"1\"},\"publisher\":\"STSP\"}"),
                    ("declare/object/Car", "{\"status\":\"declare\",\"publisher\":\"STSP\"}"),
                    ("declare/interaction/Horn", "{\"status\":\"declare\",\"publisher\":\"STSP\"}"),
                    ("remove/Car", "{\"status\":\"remove\",\"removeGuid\":\"g2\",\"publisher\":\"STSP\"}") }, peer.Received);
            }
        }

        [Fact]
        public async Task Send_and_requests_reach_the_application_with_and_without_an_answer()
        {
            var screen2 = new SimulationApplication(Destination.Screen2);
            using (var peer = new Peer("interaction/Screen2"))
            {
                var message = new Message { EventName = "E", Content = "C" };
                await screen2.Send(message);
                await screen2.ConnectToHardware();
                Assert.True(message.IsSent);
                Assert.Equal(new[] { "E:C", "CONNECT_HARDWARE:" }, peer.Messages("Screen2").Select(m => m.EventName + ":" + m.Content));
            }

            LocalDatabase.Instance.SimType = "Hard";
            await screen2.RequestSimType();
            // With no subscriber on interaction/Screen2 the request gets no reply, so the sim type
            // stays as it was and the lesson request comes back empty.
            Assert.Equal("Hard", LocalDatabase.Instance.SimType);
            Assert.Empty(await screen2.RequestUpdateLesson());
            // One peer answers both requests and tells them apart by the query text.
            using (new Peer().Answer("interaction/Screen2", q => q.Contains("RequestSimType") ? "Web" : "{\"Sg1__NavigateTrains\":4}"))
            {
                await screen2.RequestSimType();
                Assert.Equal("Web", LocalDatabase.Instance.SimType);
                Assert.Equal(new KeyValuePair<Subject, int>(Subject.Sg1__NavigateTrains, 4), (await screen2.RequestUpdateLesson()).Single());
            }
            LocalDatabase.Instance.SimType = "Hard";
        }

        [Fact]
        public void Incoming_message_runs_only_the_listener_of_its_event()
        {
            var ran = new List<string>();
            var listeners = Listener.CreateListenerOnes();
            foreach (var listener in listeners)
                listener.eventAction = async q => ran.Add(listener.EventName + q.Content);

            Peer.Broker.Publish("interaction/STSP", "{\"EventName\":\"MANUAL_CONTROL\",\"Content\":\"3\"}");

            // One listener is expected for each field of Event.
            Assert.Equal(typeof(Event).GetFields().Length, listeners.Count);
            Assert.Equal(new[] { "MANUAL_CONTROL3" }, ran);
            foreach (var listener in listeners) listener.eventAction = null;
        }

        [Fact]
        public void Reader_fills_six_lists_and_a_missing_category_throws()
        {
            var reader = new Reader("Config/setting.json");
            Assert.Equal("PlayMusic", reader.Listeners.Single().ActionName);
            Assert.Equal("start.mp3", reader.Listeners.Single().Arguments["URL"]);
            Assert.Equal("Lesson", reader.TrainingArguments.Single().Name);
            Assert.Equal("Joystick", reader.HardwareInfos.Single().Name);
            Assert.Equal("3", reader.HardwareManipulations.Single().TargetValues.Single());
            Assert.Equal("Screen2", reader.ConnectingDevices.Single().Name);
            Assert.Equal(2, reader.CameraURIs.Count);

            var path = Path.GetTempFileName();
            File.WriteAllText(path, "{\"Listener\":{\"Configs\":[]}}");
            // A settings file without all six categories is expected to throw
            // KeyNotFoundException, not to leave lists empty.
            Assert.Throws<KeyNotFoundException>(() => new Reader(path));
        }

        [Fact]
        public void Settings_cameras_play_on_the_player_of_their_index()
        {
            Form1.Components.SetForm1(new Form1());
            app.InitLoadCameraSetting();

            var players = Form1.Components.Instance.VLCList;
            // Each configured camera is played on the player at its own index, and the third
            // player is never given an address.
            Assert.Equal(new Reader("Config/setting.json").CameraURIs, players.Take(2).Select(p => p.Text));
            Assert.Equal("", players[2].Text);
        }

        [Fact]
        public void Play_music_plays_the_URL_once_at_a_time_and_nothing_without_one()
        {
            PlayMusicListener.wplayer = null;
            new PlayMusicListener().Action("x");
            // The short waits give a background play time to create a player before the checks
            // run.
            Thread.Sleep(200);
            Assert.Null(PlayMusicListener.wplayer);

            new PlayMusicListener { URL = "a.mp3" }.Action("x");
            Assert.True(SpinWait.SpinUntil(() => PlayMusicListener.wplayer?.playState == WMPPlayState.wmppsPlaying, 2000));
            var player = PlayMusicListener.wplayer;
            // The listener adds the "Music\" prefix to its URL.
            Assert.Equal("Music\\a.mp3", player.URL);

            new PlayMusicListener { URL = "b.mp3" }.Action("x");
            Thread.Sleep(200);
            // While a player exists, a second play keeps that player instead of starting one for
            // b.mp3.
            Assert.Same(player, PlayMusicListener.wplayer);
        }
    }
}
