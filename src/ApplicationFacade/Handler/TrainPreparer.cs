/*
 * Builds and sends the start-of-training messages to the Screen2 application. StartTrain calls
 * each function in TrainArgMessageFuncs to get a message. It looks up a level index string, either
 * the last-played index or the level/checkpoint index, and falls back to "000000_00-0". From that
 * string it derives a lesson string and a lesson number. EncodingCheckPointSet turns these into
 * the message content for the event. After all messages are sent, one broadcast message asks
 * Screen2 to update its checkpoints. TrainArgMessageFuncs must be set before StartTrain runs.
 */
using STSP.Database;
using STSP.Network;
using STSP.Network.Connection;
using STSP.SimulationProcess.Director;
using STSP.SimulationProcess.ManipulatingSystem;
using STSP.SimulationProcess.Scoring;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using STSP.SimulationProcess.ManipulatingSystem.Level;
using STSP.SimulationProcess.Scoring.ARSystem;

namespace STSP.ApplicationFacade.Handler
{
    partial class TrainPreparer
    {
        public List<Func<Message>> TrainArgMessageFuncs { get; set; }

        public async Task StartTrain()
        {
            foreach (var func in this.TrainArgMessageFuncs)
            {
                // Each function builds a fresh message per call, so the content set below does not
                // carry over between runs.
                var message = func();
                string result = null;
                if (message.Community == TrainingArgProcessor.LAST_COMMUNITY_NAME)
                    result = await this.DatabaseAccess.GetLastPlayIndex(message);
                else result = await this.DatabaseAccess.GetLevelIndexCCIndex(message);

                // Fallback used when the database has no index. Its last character is "0", so it
                // yields lesson number 1.
                if (result == null)
                    result = "000000_00-0";
                Serilog.Log.Debug("Level: {0},Result:{1}", message.EventName, result);

                var lessonString = "";
                var lessonNumber = "";
                var nowString = "";

                int lessonCount = 0;
                var playerDB = this.DatabaseAccess.CurrentTraineeIDNameAccountPassDict;
                // Only the first trainee computes the lesson strings. Later trainees just append
                // ",result" to lessonString, and lessonNumber keeps the first trainee's value.
                // With no trainees, both strings stay empty.
                foreach (var trainee in playerDB)
                {
                  if (lessonCount == 0)
                  {

                    nowString = result;

                    // The last character picks the case. The first two characters are read as
                    // digits, so base = 1 + 10*first + second. Example: the default "000000_00-0"
                    // gives base 1, lessonString "Lesson Number • 1 |" and lessonNumber "1".
                    if (nowString.Substring(nowString.Length - 1, 1) == "0")
                    {
                      Serilog.Log.Debug("Unity switchStage test: " + nowString);
                      lessonString = "Lesson Number • "
                        + (1 + (int.Parse(nowString.Substring(0, 1)) * 10) + int.Parse(nowString.Substring(1, 1))).ToString() + " |";

                      lessonNumber = (1 + (int.Parse(nowString.Substring(0, 1)) * 10) + int.Parse(nowString.Substring(1, 1))).ToString();

                      Serilog.Log.Debug("Last Time Play Level is " + lessonNumber);
                      Serilog.Log.Debug("Unity switchStage test: " + lessonNumber);
                      Serilog.Log.Debug("Last Time Play Level is " + lessonString);
                    }
                    else
                    {
                      // For a last character of 1 to 3, lessonNumber is base plus that digit, and
                      // lessonString shows it followed by "|" and the base. Example: "13…-2" gives
                      // base 14, lessonNumber "16" and lessonString "Lesson Number • 16|14". Any
                      // other last character leaves both strings empty. Non-digit leading
                      // characters make int.Parse throw.
                      var caseCheck = nowString.Substring(nowString.Length - 1, 1);

                      switch (caseCheck)
                      {
                        case "1":
                          Serilog.Log.Debug("Last Time Play Level is #2");
                          lessonString = "Lesson Number • " + (1 + 1 + (int.Parse(nowString.Substring(0, 1)) * 10) + int.Parse(nowString.Substring(1, 1))).ToString()
                            +"|"
                            + (1 + (int.Parse(nowString.Substring(0, 1)) * 10) + int.Parse(nowString.Substring(1, 1))).ToString();

                          lessonNumber = (1 + 1 + (int.Parse(nowString.Substring(0, 1)) * 10) + int.Parse(nowString.Substring(1, 1))).ToString();
                          Serilog.Log.Debug("Unity switchStage test: " + lessonNumber);
                          Serilog.Log.Debug("Last Time Play Level is " + lessonNumber);
                          Serilog.Log.Debug("Last Time Play Level is " + lessonString);

                          break;

                        case "2":
                          Serilog.Log.Debug("Last Time Play Level is #3");
                          lessonString = "Lesson Number • " + (1 + 2 + (int.Parse(nowString.Substring(0, 1)) * 10) + int.Parse(nowString.Substring(1, 1))).ToString()
                            +"|"
                            + (1 + (int.Parse(nowString.Substring(0, 1)) * 10) + int.Parse(nowString.Substring(1, 1))).ToString();

                          lessonNumber = (1 + 2 + (int.Parse(nowString.Substring(0, 1)) * 10) + int.Parse(nowString.Substring(1, 1))).ToString();
                          Serilog.Log.Debug("Unity switchStage test: " + lessonNumber);
                          Serilog.Log.Debug("Last Time Play Level is " + lessonNumber);
                          Serilog.Log.Debug("Last Time Play Level is " + lessonString);

                          break;

                        case "3":
                          Serilog.Log.Debug("Last Time Play Level is #4");
                          lessonString = "Lesson Number • " + (1 + 3 + (int.Parse(nowString.Substring(0, 1)) * 10) + int.Parse(nowString.Substring(1, 1))).ToString()
                            +'|'
                            + (1 + (int.Parse(nowString.Substring(0, 1)) * 10) + int.Parse(nowString.Substring(1, 1))).ToString();

                          lessonNumber = (1 + 3 + (int.Parse(nowString.Substring(0, 1)) * 10) + int.Parse(nowString.Substring(1, 1))).ToString();
                          Serilog.Log.Debug("Unity switchStage test: " + lessonNumber);
                          Serilog.Log.Debug("Last Time Play Level is " + lessonNumber);
                          Serilog.Log.Debug("Last Time Play Level is " + lessonString);
                          break;

                      }
                    }

                  }
                  else
                  {
                    lessonString += "," + result;
                  }
                  lessonCount++;
                }
                Serilog.Log.Debug("Level lessonString: " + lessonString + "<-");
                // Content is set for every event first. CONTROL_COURSE then replaces it with
                // "PRESS_PLAY", and MEDICAL_ASSISTANT keeps the encoded value.
                message.Content = this.EncodingCheckPointSet(message.EventName, lessonString,lessonNumber);

                switch (message.EventName)
                {
                    case Event.MEDICAL_ASSISTANT:
                        break;
                    case Event.CONTROL_COURSE:
                        message.Content = "PRESS_PLAY";
                        break;
                }


                Serilog.Log.Debug("Facade test: " + message.Content);
                // Messages go to Screen2 one at a time, in the order of TrainArgMessageFuncs.
                await this.GetApp(Destination.Screen2).Send(message);
            }
            // Sent once after every message, with empty content, even when the list is empty.
            await this.GetApp(Destination.Screen2).Send(new Message
            {
                Content = "",
                EventName = Event.BOARDCASTING_UPDATE_CHECK_POINT_ON_2D_IF_TETIS_OR_DESIGN
            });
        }

        /// <summary>
        /// lessonString fills the first checkpoint slot and lessonNumber, the bare lesson number,
        /// fills the last. The slots in between are fixed "000000_001-" entries whose count depends
        /// on the subject. Unknown subjects produce "".
        /// </summary>
        private string EncodingCheckPointSet(string subject, string lessonString,string lessonNumber)
        {
            switch (subject)
            {
                // PrepareEquipment == LearnParts | Disassembly
                case Event.TRAINING_PREPARE_EQUIPMENT:
                    // The "Old" log shows the fixed all-"000000_001" layout next to the layout
                    // actually built from the lesson values, for comparison in debug output.
                    Serilog.Log.Debug("Old: Prepare Quantity: " +
                        "000000_001-" +
                        "000000_001-" +
                        "000000_001-" +
                        "000000_001-" +
                        "000000_001-" +
                        "000000_001-" +
                        "000000_000");
                    Serilog.Log.Debug("P9P Quantity: " +
                        lessonString + "-" +
                        "000000_001-" +
                        "000000_001-" +
                        "000000_001-" +
                        "000000_001-" +
                        "000000_001-" +
                        lessonNumber);

                    // The separator "." and the fixed slots are passed straight through. The
                    // layout of the result is decided by the state class's ToCheckPointSet.
                    return TetisAssembleState.ToCheckPointSet(subject, ".", lessonString, "000000_001-", "000000_001-", "000000_001-", "000000_001-", "000000_001-", lessonNumber);
                // Removal == LearnMove | Animation
                case Event.TRAINING_REMOVAL:
                    Serilog.Log.Debug("Old: Remove Quantity: " +
                        "000000_001-" +
                        "000000_000");
                    Serilog.Log.Debug("P9P Quantity: " +
                        lessonString + "-" +
                        lessonNumber);
                    return TetisDisassembleState.ToCheckPointSet(subject, ".", lessonString, lessonNumber);
                // Blentending == Calibration | AutoCheck
                case Event.TRAINING_BLENNDING_STORAGE:

                    Serilog.Log.Debug("Old: " +
                        "000000_001-" +
                        "000000_001-" +
                        "000000_000");
                    Serilog.Log.Debug("P9P: " +
                        lessonString + "-" +
                        "000000_001-" +
                        lessonNumber);
                    return TetisClassifyState.ToCheckPointSet(subject, ".", lessonString, "000000_001-", lessonNumber);
                // NavigateTrains == Nothing Mentioned
                case Event.NAVIGATE_TRAINS:
                    Serilog.Log.Debug("Old: " +
                        "000000_001-" +
                        "000000_001-" +
                        "000000_001-" +
                        "000000_001-" +
                        "000000_001-" +
                        "000000_000");
                    Serilog.Log.Debug("P9P: " +
                        lessonString + "-" +
                        "000000_001-" +
                        "000000_001-" +
                        "000000_001-" +
                        "000000_001-" +
                        lessonNumber);
                    return TetisNavigateState.ToCheckPointSet(subject, ".", lessonString, "000000_001-", "000000_001-", "000000_001-", "000000_001-", lessonNumber);
                // Cooperate == Not Plan For Yet
                case Event.COOPERATE:

                    Serilog.Log.Debug("P9P: " + lessonString);
                    // Only the lesson string is passed, with no fixed slots and no lesson number.
                    return TetisCooperateState.ToCheckPointSet(subject, ".", lessonString);
                default:
                    return "";
            }
        }
    }
}
