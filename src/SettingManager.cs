using System;

namespace STSP
{
    /// <summary>
    /// Top-level groups of system settings.
    /// </summary>
    public enum SettingCategory
    {
        Listener, TrainingArgument, HardwareInfo, Manipulation, ConnectingDevice, CameraUri
    }

    public enum SettingSubAttribute
    {
        Configs
    }

    public enum ActionName
    {
        PlayMusic

    }

    public enum ControlType
    {

        ComboBox, Label, Button, TextBox, Complex

    }

    /// <summary>
    /// Which side a message goes to: the federation or the XR module.
    /// </summary>
    public enum Destination
    {
        Federate, XR
    }

    public enum MessageType
    {
        Object, Interaction
    }

    public enum ConnectionStatus
    {
        Disconnect, Connected
    }

    static class Program
    {

        /// <summary>
        /// One shared form instance available to the whole program.
        /// </summary>
        public static Form1 m_form1;
    }
}
