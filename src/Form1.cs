using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Text.Json;
using System.Windows.Forms;
using MqttNetWrapper;
using Vlc.DotNet.Forms;
using STSP.Setting;
using STSP.Setting.Arguments;

/// <summary>
/// 主視窗介面，用於作為訓練的表演，可以播放功能
/// @version 1.0.0.0
/// @Date 2022.01.11
/// </summary>

namespace STSP {
    public partial class Form1 : Form {
        #region Public
        /// <summary>
        /// 元件的類別，將元件設為static可終於讓App進程能夠修改介面
        /// </summary>
        public class Components {
            /// <summary>播放器清單，用於存放VLC播放器</summary>
            public List<VlcControl> VLCList;
            /// <summary>訓練方法顯示面板</summary>
            public FlowLayoutPanel TrainArgFLP;
            /// <summary>選擇訓練方法顯示表格</summary>
            public DataGridView ChooseDGV;
            /// <summary>已選擇訓練方法顯示表格</summary>
            public DataGridView ChosenDGV;
            /// <summary>目前待訓人員顯示表格</summary>
            public DataGridView CurrentTraineeDGV;
            /// <summary>硬體資訊列表</summary>
            public ListView HardwareInfoLV;
            /// <summary>硬體資訊顯示面板</summary>
            public FlowLayoutPanel HardwareInfoFLP;
            /// <summary>手動控制設備顯示板</summary>
            public FlowLayoutPanel HardwareManFLP;
            /// <summary>成績顯示表格</summary>
            public DataGridView ScoreDGV;
            /// <summary>切換至訓練模式按鈕，該按鈕可使模式切換成訓練模式</summary>
            public Button ToTrainProcessButton;
            /// <summary>開始訓練按鈕，該按鈕可通知App開始運行訓練流程</summary>
            public Button StartTrainButton;
            /// <summary>實例化時要調用的建構子，預設會設定影片元件大小一致</summary>
            private Components(Form1 form1, FlowLayoutPanel flp1, FlowLayoutPanel flp2,
                DataGridView dgv1, DataGridView dgv2, DataGridView dgv3,
                ListView lv1,FlowLayoutPanel flp3, FlowLayoutPanel flp4, DataGridView dgv4,
                Button btn1, Button btn2) {
                // Index 0 is vlcControl7, so the resizing loop below makes every player match
                // vlcControl7. Reordering this list changes which player sets the size and which
                // player each index refers to.
                this.VLCList = new List<VlcControl>() {
                    form1.vlcControl7,form1.vlcControl6,form1.vlcControl4,form1.vlcControl3,form1.vlcControl2,form1.vlcControl1
                };
                foreach (var vlc in VLCList) vlc.Size = VLCList[0].Size;

                this.TrainArgFLP = flp1;
                // Parameters do not map in field order. Tracing SetForm1, ChooseDGV is
                // dataGridView2, ChosenDGV is dataGridView1 and CurrentTraineeDGV is
                // dataGridView3.
                this.ChooseDGV = dgv1;
                this.ChosenDGV = dgv2;
                this.CurrentTraineeDGV = dgv3;
                this.HardwareInfoLV = lv1;
                this.HardwareInfoFLP = flp3;
                // HardwareManFLP takes flp2, the second panel argument (flowLayoutPanel10).
                // HardwareInfoFLP above took flp3 (flowLayoutPanel11), and TrainArgFLP took flp1
                // (flowLayoutPanel8).
                this.HardwareManFLP = flp2;
                this.ScoreDGV = dgv4;
                this.ToTrainProcessButton = btn1;
                this.StartTrainButton = btn2;
            }
            /// <summary>
            /// Null until SetForm1 runs, so reading Instance before that returns null.
            /// </summary>
            private static Components instance;
            /// <summary>Form1的單例實例</summary>
            public static Components Instance => instance;
            /// <summary>設定成單例方法，每次調用都會實例化新的並取代掉舊的</summary>
            public static void SetForm1(Form1 form1) {
                // A fresh Components is built on every call, and the players are resized again
                // each time. Anything that cached the previous Instance keeps pointing at the old
                // object.
                instance = new Components(
                    form1,
                    form1.flowLayoutPanel8,
                    form1.flowLayoutPanel10,
                    form1.dataGridView2,
                    form1.dataGridView1,
                    form1.dataGridView3,
                    form1.listView1,
                    form1.flowLayoutPanel11,
                    form1.flowLayoutPanel9,
                    form1.dataGridView4,
                    form1.button3,
                    form1.button2
                    );
            }
        }
        #endregion
        #region Private
        /// <summary>
        /// Created once when the Form1 type is first used and shared by every Form1. Its
        /// constructor receives the UTF-8 bytes of the text CSharpApp.
        /// </summary>
        private readonly static MqttNetWrapper.WrapperBroker AppBroker =
            new MqttNetWrapper.WrapperBroker((new System.Text.UTF8Encoding()).GetBytes("CSharpApp"));
        private delegate void Del_ChangeButtomText(string buttonName);
        #endregion
    }
    /// <summary>
    /// App的訊息格式
    /// </summary>
    public class Message {
        /// <summary>設備類別</summary>
        public string ClassType;
        /// <summary>元件名稱</summary>
        public string ClassName;
        /// <summary>手動訓練中指向的訓練索引</summary>
        public Int32 GuidIndex;
        /// <summary>訊息內容</summary>
        public Dictionary<string, string> ArgumentDict;
        /// <summary>該訊息是否以被發布</summary>
        public bool IsSent = false;
        /// <summary>訊息識別碼</summary>
        public string ID;
        /// <summary>訊息文字內容</summary>
        public string Content;
        /// <summary>發送時間</summary>
        public DateTime SendTime;
        /// <summary>接收者</summary>
        public string Receiver;
        /// <summary>發送者</summary>
        public string Sender;
        /// <summary>事件名稱</summary>
        public string EventName;
        /// <summary>所屬群組</summary>
        public string Community;
        /// <summary>增加訊息內容</summary>
        public void AppendArgument(string argName, string argValue) {
            // TryAdd fails only when the key exists, and then the indexer overwrites it, so the
            // newest value wins. ArgumentDict has no initializer, so it must be assigned before
            // this is called.
            if (!ArgumentDict.TryAdd(argName, argValue)) ArgumentDict[argName] = argValue;
        }
        /// <summary>增加訊息內容</summary>
        public void AppendArgument(List<string> argNames, List<string> argValues) {
            // Item1 of each zipped pair is the argument name and Item2 its value.
            foreach (var argNameAndValue in Helper.ZipLists(argNames, argValues)) {
                if (!ArgumentDict.TryAdd(argNameAndValue.Item1, argNameAndValue.Item2))
                    ArgumentDict[argNameAndValue.Item1] = argNameAndValue.Item2;
            }
        }
        /// <summary>增加訊息內容</summary>
        public void CombineArgument(Dictionary<string, string> args) {
            // Routes every pair through AppendArgument, so values in args replace existing ones
            // with the same key.
            foreach (var theArgAndValue in args) AppendArgument(theArgAndValue.Key, theArgAndValue.Value);
        }
        /// <summary>將多個訊息中的ArgumentDict中的Key與Value個縮減為單一List</summary>
        public static List<Message> Merge(List<Message> messages) {
            var typeNameDict = new Dictionary<(string, string), Dictionary<string, string>>();
            /// 透過(ClassType,ClassName)為鍵確保不會把相同鍵的時序合併在一起
            foreach (var message in messages) {
                // Later messages for a pair already seen only add keys not yet present, so the
                // first value wins, unlike AppendArgument. For example, {x:1} then {x:2, y:3} for
                // the same pair gives {x:1, y:3}. The first message's dictionary is stored as is,
                // not copied, so these additions also appear in that message's own ArgumentDict.
                if (typeNameDict.ContainsKey((message.ClassType, message.ClassName))) {
                    foreach (var argAndValue in message.ArgumentDict) {
                        typeNameDict[(message.ClassType, message.ClassName)]
                            .TryAdd(argAndValue.Key, argAndValue.Value);
                    }
                }
                else typeNameDict[(message.ClassType, message.ClassName)] = message.ArgumentDict;
            }
            /// 完成合併，回傳該值
            var result = new List<Message>();
            // Produces one Message per distinct pair. Only ClassType, ClassName and ArgumentDict
            // are set, so the other fields keep their defaults and IsSent is false.
            foreach (var typeNameAndArgumentDict in typeNameDict) {
                result.Add(new Message {
                    ClassType = typeNameAndArgumentDict.Key.Item1,
                    ClassName = typeNameAndArgumentDict.Key.Item2,
                    ArgumentDict = typeNameAndArgumentDict.Value
                });
            }
            return result;
        }
    }
}
