/*
 * Sets ChosenSimType to "Hard" and awaits a sim-type request sent to the Screen1 simulation
 * application.
 */
using System.Windows.Forms;
using System.Text.Json;
using STSP.ApplicationFacade.Handler;
using STSP.Network;
using STSP.SimulationProcess.Scoring.ARSystem;

namespace STSP.ApplicationFacade.Initializer
{
  partial class ChooseTraineeDataGridViewInitializer
  {
    public string ChosenSimType;

    public async System.Threading.Tasks.Task Initilaize()
    {
      ChosenSimType = "Hard";
      ISimulationApplication destinationSimApp = this.GetApp(Destination.Screen1);
      await destinationSimApp.RequestSimType();
    }
  }
}
