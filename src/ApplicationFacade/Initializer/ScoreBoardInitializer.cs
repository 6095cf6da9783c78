/*
 * Applies the lesson values returned by the Instructor app to the scoring system. It then tells
 * Screen2 which course type starts: "1" for "Web", after also setting the NavigateTrains lesson to
 * 0, and "0" for any other ChosenSimType, including null.
 */
using STSP.Database;
using STSP.Network;
using System.Threading.Tasks;

namespace STSP.ApplicationFacade.Initializer
{
  partial class ScoreBoardInitializer
  {
    public async Task Initialize()
    {
      var scoringSystem = DatabaseMonitors.ScoreManipulatingSystem;
      (await this.GetApp(Destination.Instructor).RequestUpdateLesson()).ForEach(
        q => scoringSystem.ChangeLessons(q.Key, q.Value));

      switch (this.ChosenSimType)
      {
        case "Web":
          scoringSystem.ChangeLessons(Subject.Sg1__NavigateTrains, 0);
          await this.GetApp(Destination.Screen2).Send(new Message
          {
            Content = "1",
            Receiver = "Almezo",
            EventName = Event.TETIS_OR_DESIGN_COURSE_STARTS
          });
          break;
        default:
          await this.GetApp(Destination.Screen2).Send(new Message
          {
            Content = "0",
            Receiver = "Almezo",
            EventName = Event.TETIS_OR_DESIGN_COURSE_STARTS
          });
          break;
      }
    }
  }
}
