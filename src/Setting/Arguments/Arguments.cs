using System;
using System.Collections.Generic;

/// <summary>
/// 各設定的類別用於儲存App的全局配置，讀取配置時用於存放配置
/// @version 1.0.0.0
/// @Date 2022.01.11
/// </summary>

namespace STSP.Setting.Arguments {
    /// <summary>
    /// 與應用程式設備分組後互相訂閱的設備
    /// </summary>
    public class ConnectingDevice {
        /// <summary>設備名稱</summary>
        public string Name { get; set; }
        /// <summary>目標類別名稱</summary>
        public string TargetClass { get; set; }
        /// <summary>設備上所顯示的文字，用於顯示該設備</summary>
        public string Text {get;set;}
        /// <summary>於數據表中的索引，該設定指示數據表中的索引位於第幾行</summary>
        public int Index { get; set; }
    }
    /// <summary>
    /// 用來表示硬體訊息的配置檔案
    /// </summary>
    public class HardwareInfo {
        /// <summary>資訊名稱</summary>
        public string Name { get; set; }
        /// <summary>物件類別，若是滑桿可能為trackbar之類，但如果只是純文字或文字框就為lable或textbox</summary>
        public string ControlType { get; set; }
        /// <summary>資訊描述文字，是用來顯示該訊息用來顯示顯示該硬體資訊的用途text={smth}</summary>
        public string Text { get; set; }
        /// <summary>來源類別，表示連接到訓練設備類別後會向那個目標進行資訊抓取，</summary>
        public string Destination { get; set; }
        /// <summary>目標類別型態，哪些目標負責本目標本次的訓練，像是多個攝影機。</summary>
        public string TargetType { get; set; }
        /// <summary>目標類別名稱，該資訊鍵名為該設備自訂義</summary>
        public string TargetClass { get; set; }
        /// <summary>目標類別參數名稱，與Listner不同，該訓練硬體資訊是自行定義的，而且要求多個，Table的資訊可能共用。</summary>
        public string TargetArgument { get; set; }
        /// <summary>於數據表中的索引，該設定指示數據表中的索引位於第幾行</summary>
        public int Index { get; set; }
    }
    /// <summary>
    /// 用來表示硬體操作的配置檔案
    /// </summary>
    public class HardwareManipulation {
        /// <summary>硬體操作名稱</summary>
        public string Name { get; set; }
        /// <summary>物件類別，若是滑桿可能為trackbar之類，但如果只是純文字或文字框就為lable或textbox</summary>
        public string ControlType { get; set; }
        /// <summary>顯示文字，是用來顯示該訊息用來顯示顯示該硬體資訊的用途text={smth}</summary>
        public string Text { get; set; }
        /// <summary>來源類別，表示連接到訓練設備類別後會向那個目標進行資訊抓取，</summary>
        public string Destination { get; set; }
        /// <summary>目標類別型態，哪些目標負責本目標本次的訓練，像是多個攝影機。</summary>
        public string TargetType { get; set; }
        /// <summary>目標類別名稱，該資訊鍵名為該設備自訂義</summary>
        public string TargetClass { get; set; }
        /// <summary>複合控制項則是設定為一個Dictionary。若需要自訂複合控制項則要調整AppTraining的打包流程。</summary>
        public List<string> TargetArguments { get; set; }
        /// <summary>複合控制項則是設定為一個Dictionary。若需要自訂複合控制項則要調整AppTraining的打包流程。</summary>
        public List<string> TargetValues { get; set; }
        /// <summary>於數據表中的索引，該設定指示數據表中的索引位於第幾行</summary>
        public int Index { get; set; }
        /// <summary>當本物件為複合控制項時會用到，已指定複合控制修改訊息所使用複合值，本項目是可選的</summary>
        public List<ComplexItem> ComplexItems { get; set; }
    }
    /// <summary>
    /// 為HardwareManpulation的內容物
    /// </summary>
    public class ComplexItem {
        /// <summary>物件類別，若是滑桿可能為trackbar之類，但如果只是純文字或文字框就為lable或textbox</summary>
        public string ControlType { get; set; }
        /// <summary>項目顯示文字，是用來顯示該訊息用來顯示顯示該硬體資訊的用途text={smth}</summary>
        public string Text { get; set; }
        /// <summary>下拉式選單顯示的文字</summary>
        public List<string> OptionTexts { get; set; }
        /// <summary>目標參數名稱，要是ControlType為下拉式選單或單選按鈕的話就要寫這個，其他類型似乎沒用到這個設定</summary>
        public string TargetArgument { get; set; }
        /// <summary>下拉式選單,單選方格D的目標值，其他類型似乎沒用到這個設定，本項目與OptionTexts一一對應</summary>
        public List<string> TargetValues { get; set; }
    }
    /// <summary>
    /// 應用程式設備類別的監聽器的配置
    /// </summary>
    public class Listener {
        /// <summary>動作名稱，用來訂閱用。</summary>
        public string ActionName { get; set; }
        /// <summary>來發送通知的類別名稱</summary>
        public string Destination { get; set; }
        /// <summary>本設備的型別名稱</summary>
        public string TargetClass { get; set; }
        /// <summary>本設備的型別名稱</summary>
        public string TargetArgument { get; set; }
        /// <summary>於數據表中的索引，該設定指示數據表中的索引位於第幾行</summary>
        public int Index { get; set; }
        /// <summary>應用程式設備類別的動作名稱</summary>
        public Dictionary<string, string> Arguments { get; set; }
    }
    /// <summary>
    /// 訓練方法的配置
    /// </summary>
    public class TrainingArgument {
        /// <summary>訓練方法名稱</summary>
        public string Name { get; set; }
        /// <summary>物件類型，若是要使用下拉式選單需要搭配OptionTexts</summary>
        public string ControlType { get; set; }
        /// <summary>下拉式選單。單選選格D的選項文字</summary>
        public List<string> OptionTexts { get; set; }
        /// <summary>來源類別，表示連接到訓練設備類別後會向那個目標進行資訊抓取，必須要於ConnectingDevice類別中指定此類別，否則會定位不到訓練設備</summary>
        public string Destination { get; set; }
        /// <summary>目標類別型態，哪些目標負責本目標本次的訓練，像是多個攝影機。</summary>
        public string TargetType { get; set; }
        /// <summary>目標類別名稱，該資訊鍵名為該設備自訂義</summary>
        public string TargetClass { get; set; }
        /// <summary>動作名稱，多個裝置都會此名稱，本項目用於確定訓練方法該指向那個值</summary>
        public string TargetArgument { get; set; }
        /// <summary>下拉式選單。單選選格D的選項值</summary>
        public List<string> TargetOptions { get; set; }
        /// <summary>於數據表中的索引，該設定指示數據表中的索引位於第幾行</summary>
        public int Index { get; set; }
    }
}
