/*
 * Walks the listeners from Listener.CreateListenerOnes. Some event names get an eventAction that
 * forwards the received message to specific simulation applications, awaiting each send in turn.
 * CONNECT_HARDWARE instead connects both screens at once during Initialize. Other event names are
 * left unchanged.
 */
using System.Text.Json;
using System.Threading.Tasks;
using STSP.Network;
using STSP.SimulationProcess.Scoring;
using STSP.Database;
using STSP.SimulationProcess.Scoring.ARSystem;

namespace STSP.ApplicationFacade.Initializer
{
  partial class ListenerInitializer
  {
    public async Task Initialize()
    {
      var screen1 = this.GetApp(Destination.Screen1);
      var screen2 = this.GetApp(Destination.Screen2);

      foreach (var listener in Listener.CreateListenerOnes())
      {
        switch (listener.EventName)
        {
          case Event.MANUAL_CONTROL:
            // Forwarded to Screen1, then Screen2, then Instructor. The Instructor app is looked up
            // each time the action runs.
            listener.eventAction = async q =>
            {
              await screen1.Send(q);
              await screen2.Send(q);
              await this.GetApp(Destination.Instructor).Send(q);
            };
            break;
          case Event.CONTROL_COURSE:
            // No action is assigned here.
            break;
          case Event.BOARDCASTING_CAMERA_VOLUME:
            //串流水果
            listener.eventAction = async q =>
            {
              await screen1.Send(q);
              await screen2.Send(q);
            };
            break;
          case Event.BOARDCASTING_PROJECTION2_CAMERA_VOLUME:
            //投影2水果
            listener.eventAction = async q =>
            {
              await screen2.Send(q);
            };
            break;
          case Event.CONNECT_HARDWARE:
             
            // Runs while Initialize runs, not when an event arrives.
            await this.GetApp(Destination.Screen1).ConnectToHardware();
            await this.GetApp(Destination.Screen2).ConnectToHardware();
            break;
        }
      }
    }
  }
}
