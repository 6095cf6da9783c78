/*
 * Uses one Form1 and the running broker to check three things: that a Form1 registered with the
 * Components singleton exposes its designer controls in a fixed order, and the argument and merge
 * rules of Message.
 */
using System.Collections.Generic;
using System.Linq;
using MqttNetWrapper;
using Xunit;

namespace STSP.Tests
{
    public class StartAndMessageTests
    {
        [Fact]
        public void Form1_components_hold_the_designer_controls_and_the_broker_runs()
        {
            var form = new Form1();
            Form1.Components.SetForm1(form);
            var c = Form1.Components.Instance;

            // The video controls are expected in descending number order, with vlcControl5 absent,
            // and all of them the size of the first.
            Assert.Equal(new[] { "vlcControl7", "vlcControl6", "vlcControl4", "vlcControl3", "vlcControl2", "vlcControl1" }, c.VLCList.Select(v => v.Name));
            Assert.All(c.VLCList, v => Assert.Equal(c.VLCList[0].Size, v.Size));
            // Each property must map to exactly this designer control, so swapping two assignments
            // in Components fails here even when the types match.
            Assert.Equal(
                new[] { "flowLayoutPanel8", "dataGridView2", "dataGridView1", "dataGridView3", "listView1", "flowLayoutPanel11", "flowLayoutPanel10", "dataGridView4", "button3", "button2" },
                new System.Windows.Forms.Control[] { c.TrainArgFLP, c.ChooseDGV, c.ChosenDGV, c.CurrentTraineeDGV, c.HardwareInfoLV, c.HardwareInfoFLP, c.HardwareManFLP, c.ScoreDGV, c.ToTrainProcessButton, c.StartTrainButton }.Select(x => x.Name));
            Assert.Same(form, c.VLCList[0].Parent);
            Assert.True(manager.Instance.IsConnected);
            Assert.Equal("CSharpApp", Peer.Broker.Name);
        }

        [Fact]
        public void AppendArgument_last_wins_and_CombineArgument_overwrites()
        {
            // Trace: a=1 is overwritten by a=2. The list form pairs b with 3, then b with 4 (last
            // wins), and c gets nothing because it has no value. CombineArgument then sets a=5 and
            // adds d=6, leaving a=5, b=4, d=6.
            var message = new Message { ArgumentDict = new Dictionary<string, string>() };
            message.AppendArgument("a", "1");
            message.AppendArgument("a", "2");
            message.AppendArgument(new List<string> { "b", "b", "c" }, new List<string> { "3", "4" });
            message.CombineArgument(new Dictionary<string, string> { { "a", "5" }, { "d", "6" } });

            Assert.Equal(new Dictionary<string, string> { { "a", "5" }, { "b", "4" }, { "d", "6" } }, message.ArgumentDict);
        }

        [Fact]
        public void Merge_keeps_the_first_value_per_type_and_name()
        {
            // Messages group by ClassType and ClassName in first-seen order. The two T/A entries
            // join, keeping x=1 from the first and adding y=3 from the third, while T/B stays
            // alone with x=9. The merged entry is expected to be new, with GuidIndex 0 and IsSent
            // false instead of the first message's 3 and true.
            var merged = Message.Merge(new List<Message>
            {
                new Message { ClassType = "T", ClassName = "A", GuidIndex = 3, IsSent = true, ArgumentDict = new Dictionary<string, string> { { "x", "1" } } },
                new Message { ClassType = "T", ClassName = "B", ArgumentDict = new Dictionary<string, string> { { "x", "9" } } },
                new Message { ClassType = "T", ClassName = "A", ArgumentDict = new Dictionary<string, string> { { "x", "2" }, { "y", "3" } } },
            });

            Assert.Equal(2, merged.Count);
            Assert.Equal(new Dictionary<string, string> { { "x", "1" }, { "y", "3" } }, merged[0].ArgumentDict);
            Assert.Equal("9", merged[1].ArgumentDict["x"]);
            Assert.Equal(0, merged[0].GuidIndex);
            Assert.False(merged[0].IsSent);
        }
    }
}
