/*
 * Declares enums for setting categories, control types, message destinations and types, and
 * connection status, together with the program entry point. Main configures Serilog to log at
 * Debug level to the console, then creates the main form and registers it with Form1.Components.
 * It then constructs Facade, attaches InitialStarter.Start to the form's Load event, and runs the
 * message loop.
 */
using System;
using Serilog;

namespace STSP
{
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
    /// Which side a message goes to: the federation, the XR module, the two screens or the instructor.
    /// </summary>
    public enum Destination
    {
        Federate, XR, Screen1, Screen2, Instructor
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

        public static Form1 m_form1;

        /// <summary>
        /// Windows Forms needs the UI thread to run in a single-threaded apartment.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Log.Logger = new LoggerConfiguration().MinimumLevel.Debug().WriteTo.Console().CreateLogger();
            m_form1 = new Form1();
            Form1.Components.SetForm1(m_form1);
            new STSP.ApplicationFacade.Facade();
            // InitialStarter.Start runs only when the form raises Load, which is after
            // Application.Run has begun.
            m_form1.Load += async (sender, e) => await new STSP.ApplicationFacade.InitialStarter().Start();
            System.Windows.Forms.Application.Run(m_form1);
        }
    }
}
