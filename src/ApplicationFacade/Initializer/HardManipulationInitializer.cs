/*
 * Attaches a handler to the hard_event of every hardware in HardwareManager.AllHardwares.
 * Hardwares whose event name is "STATUS_CLIENT_CONNECTED" or "STATUS_CLIENT_DISCONNECTED" send
 * their own event name through HardwareManager.SendHardStatus. Every other hardware builds a new
 * message per event and sends it to the Screen2 application. The message content is encoded from
 * the hardware's current readings, depending on its exact runtime type. Each handler is attached
 * once per call of Initialize, so calling it twice would send each event twice.
 */
using STSP.Network;
using System.Collections.Generic;
using System.Text;
using System.Threading.Tasks;
using STSP.SimulationProcess.Scoring.ARSystem;
using STSP.Setting.Arguments;

using STSP.SimulationProcess.SensorSystem;

namespace STSP.ApplicationFacade.Initializer
{
    partial class HardManipulationInitializer
    {

        public async Task Initialize()
        {
            // Looked up once here and captured by every data handler below.
            var SimApp = this.GetApp(Destination.Screen2);

            foreach (var m in HardwareManager.AllHardwares)
            {

                if (m.EventName == "STATUS_CLIENT_CONNECTED")
                {
                    async void AppendConnectedStatusMessage(object sender, System.EventArgs e)
                    {
                        await HardwareManager.SendHardStatus(m.EventName);
                    }

                    // The two status hardwares share one type, so each handler attaches to its own
                    // hardware rather than to the first of that type.
                    m.hard_event += AppendConnectedStatusMessage;

                }

                else if (m.EventName == "STATUS_CLIENT_DISCONNECTED")
                {
                    async void AppendDisConnectedStatusMessage(object sender, System.EventArgs e)
                    {

                        await HardwareManager.SendHardStatus(m.EventName);
                    }

                    m.hard_event += AppendDisConnectedStatusMessage;

                }
                else
                {
                    Hardware hardware_temp = m; //這裡在創造一個temp物件是為了讓event_name在每次loop之後不會因為pointer指向同一個記憶體位置導致抓取的eventname一樣
                    async void AppendReceiveDataMessage(object sender, System.EventArgs e)
                    {
                        StringBuilder stringBuilder = new StringBuilder();

                        // Each event gets a new GUID and timestamp. Content starts empty and is
                        // filled according to the hardware type.
                        Message message = new Message
                        {
                            ID = System.Guid.NewGuid().ToString(),
                            Content = "",
                            SendTime = System.DateTime.Now,
                            Receiver = "Almezo",
                            Sender = "AlmezoUnity",
                            EventName = hardware_temp.EventName
                        };

                        var updateMessageActions = new List<System.Action>();
                        // GetType().Equals matches only the exact type, so a subclass of Joystick,
                        // FAB10 or Parrot falls through, and its content stays "".
                        if (hardware_temp.GetType().Equals(typeof(Joystick)))
                        {
                            var new_joystick = (Joystick)hardware_temp;

                            // Readings are taken when the actions run, not when they are queued.
                            // The result looks like
                            // "P1Left-P1Right-P1Up-P1Down_P2Left-P2Right-P2Up-P2Down", with each
                            // value's ToString.
                            updateMessageActions.Add(() => { stringBuilder.Append(new_joystick.P1Left.ToString() + "-" + new_joystick.P1Right.ToString() + "-" + new_joystick.P1Up.ToString() + "-" + new_joystick.P1Down.ToString()); });
                            updateMessageActions.Add(() => { stringBuilder.Append("_"); });
                            updateMessageActions.Add(() => { stringBuilder.Append(new_joystick.P2Left.ToString() + "-" + new_joystick.P2Right.ToString() + "-" + new_joystick.P2Up.ToString() + "-" + new_joystick.P2Down.ToString()); });

                            updateMessageActions.Add(() => { message.Content = stringBuilder.ToString(); });
                        }
                        else if (hardware_temp.GetType().Equals(typeof(FAB10)))
                        {
                            var new_fab10 = (FAB10)hardware_temp;

                            updateMessageActions.Add(() => { message.Content = new_fab10.FAB10Value.ToString(); });

                            // The builder is still empty here. The queued action overwrites the
                            // content with FAB10Value when the actions run.
                            message.Content = stringBuilder.ToString();

                        }
                        else if (hardware_temp.GetType().Equals(typeof(Parrot)))
                        {
                            // Appends "key,value;" for each pair, for example "A,1;B,0;", directly
                            // with no queued actions.
                            foreach (var pair in ((Parrot)hardware_temp).Parrot_Action_Dic)
                            {
                                message.Content = message.Content + pair.Key.ToString() + "," + pair.Value.ToString() + ";";
                            }
                        }

                        // Runs the queued actions in the order they were added. For Joystick, the
                        // content assignment is queued last, so it sees the full builder.
                        foreach (var updateMessageAction in updateMessageActions)
                        {
                            updateMessageAction();
                            //simulationObjrct=>執行更新message 的 function
                        }


                        await SimApp.Send(message);

                    }

                    m.hard_event += AppendReceiveDataMessage;
                }
            }
        }
    }
}
