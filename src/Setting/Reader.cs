/*
 * Loads one JSON settings file and turns six of its sections into typed lists, all inside the
 * constructor, so every property is filled once and read-only afterwards. Each section is found by
 * the name of a SettingCategory value and holds its entries under a Configs property.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

/// <summary>
/// 與設備共通的配置讀取器，原先是設計應用程式及硬體共同考慮，後來以硬體為主調整，與應用程式相關的配置均已重新建構與設備共通使用。
/// </summary>
namespace STSP.Setting {
    /// <summary>
    /// 配置檔案讀取器，由此讀取所有配置。
    /// </summary>
    public class Reader {
        /// <summary>本讀取器屬性 訓練配置</summary>
        public List<Arguments.TrainingArgument> TrainingArguments { get; }
        /// <summary>本讀取器屬性 攝影機列表</summary>
        public List<string> CameraURIs { get; }
        /// <summary>本讀取器屬性 顯示訓練設備與訓練設備的屬性</summary>
        public List<Arguments.ConnectingDevice> ConnectingDevices { get; }
        /// <summary>本讀取器屬性 硬體資訊抓取器屬性</summary>
        public List<Arguments.HardwareInfo> HardwareInfos { get; }
        /// <summary>本讀取器屬性 硬體操作控制器屬性</summary>
        public List<Arguments.HardwareManipulation> HardwareManipulations { get; }
        /// <summary>本計讀取器屬性 監聽器屬性</summary>
        public List<Arguments.Listener> Listeners { get; }

        /// <summary>讀取配置檔案，檔案格式為 {"類別": {"Configs": [...]}}，相對路徑以程式目錄為準</summary>
        public Reader(string path) {
            // A relative path is resolved against the program directory; an absolute path makes
            // Path.Combine return it unchanged.
            var root = JsonDocument.Parse(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, path))).RootElement;
            // GetProperty throws KeyNotFoundException when a section or its Configs is missing.
            // Default JsonSerializer options match property names case-sensitively.
            List<T> Read<T>(SettingCategory category) => JsonSerializer.Deserialize<List<T>>(
                root.GetProperty(category.ToString()).GetProperty(SettingSubAttribute.Configs.ToString()).GetRawText());
            TrainingArguments = Read<Arguments.TrainingArgument>(SettingCategory.TrainingArgument);
            // The camera section holds a plain array of strings rather than objects.
            CameraURIs = Read<string>(SettingCategory.CameraUri);
            ConnectingDevices = Read<Arguments.ConnectingDevice>(SettingCategory.ConnectingDevice);
            HardwareInfos = Read<Arguments.HardwareInfo>(SettingCategory.HardwareInfo);
            HardwareManipulations = Read<Arguments.HardwareManipulation>(SettingCategory.Manipulation);
            Listeners = Read<Arguments.Listener>(SettingCategory.Listener);
        }
    }
}
