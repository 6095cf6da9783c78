/*
 * Wraps the application's main operations: connecting the XR side and the simulation applications,
 * starting training, and moving trainee, XR module 3 and score data between the local database and
 * the remote registrar. Reads come from DatabaseAcess, writes go through DatabaseRegisterHandler,
 * and remote calls go through ApplicationRegistrar. Loops over trainees await each request before
 * sending the next, so requests go out in sequence. Callbacks are kept in action properties.
 * Stopping the attend-list request loop first waits for needToUpdateAttendList to become false.
 * The Test methods send fixed or random data through the same registrar paths.
 */
using STSP.ApplicationFacade.Initializer;
using STSP.ApplicationFacade.Handler;
using STSP.Database;
using STSP.Network;
using STSP.Network.Connection;
using STSP.Setting.Arguments;
using STSP.SimulationProcess.Director;
using STSP.SimulationProcess.Scoring;
using STSP.SimulationProcess.Scoring.ARSystem;
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading.Tasks;

namespace STSP.ApplicationFacade
{
    partial class Facade
    {
        public DateTime lastXRUpdataTime;
        public bool isAtChoosingTraineePanel = false;
        public bool isThisMonitorRequestXRs3List = false;
        /// <summary>
        /// HaltXRUpdatingAttendedList keeps waiting while this is true, so the attend-list loop is
        /// not disposed until other code sets it to false.
        /// </summary>
        public bool needToUpdateAttendList=false;
        /// <summary>
        /// Holds at most two actions. The AllreadyRecieveXRsList setter fills it and then keeps
        /// replacing slot 0.
        /// </summary>
        List<Action> updateListActions = new List<Action>();

        Action allreadyRecieveXRsList;
        public Action AllreadyRecieveXRsList { 
            get 
            {
                return this.allreadyRecieveXRsList;
            } 
            // The first two assignments are appended. Every later one overwrites slot 0, so slot 1
            // keeps the second value assigned. Example: assigning A, then B, then C leaves [C, B].
            // A null value is stored the same way.
            set 
            {
                this.allreadyRecieveXRsList = value;
                if (this.updateListActions.Count < 2)
                {
                    this.updateListActions.Add(this.allreadyRecieveXRsList);
                    return;
                }
                this.updateListActions[0] = this.allreadyRecieveXRsList;
            } 
        }
        Action chooseTraineeClickAction;
        public Action ChooseTraineeClickAction 
        {
            get 
            {
                return this.chooseTraineeClickAction;
            }
            set
            {
                this.chooseTraineeClickAction = value;            
            }
        }

        Action removeChosenClickAction;
        public Action RemoveChosenClickAction
        {
            get
            {
                return this.removeChosenClickAction;
            }
            set
            {
                this.removeChosenClickAction = value;
            }
        }
        /// <summary>
        /// Casts the destination to int and uses it as an index, so the order of
        /// simulationApplications must match the numeric values of Destination.
        /// </summary>
        public ISimulationApplication GetApp(Destination destination)
            => this.simulationApplications[(int)destination];

        public bool IsXRConnected=>this.XRConnectionManager.IsConnectSuccess;

        public bool IsSimAppConnected=>this.SimulationApplicationsConnectionManager.IsConnect;

        public bool IsScoreUploaded=>this.ApplicationRegistrar.IsUploadSuccess;

        public int GetGuidCount(string className)
            => this.DatabaseMonitors.ScoreManipulatingSystem.GetGuidCount(className);

        public List<Func<Message>> TrainArgMessageFuncs
        {
            set { this.TrainPreparer.TrainArgMessageFuncs = value; }
        }

        /// <summary>
        /// The codebook and connection config must be loaded before ConnectTrainee runs, because
        /// the connection uses them.
        /// </summary>
        public void ConnectXR(string codebookpth, string connectionConfigPth, string account, string password)
        {
            this.XRsInitializer.initializeCodebook(codebookpth);
            this.XRsInitializer.initializeConnectionConfig(connectionConfigPth);

            this.ConnectTrainee(account, password);
        }

        public async Task ActivateSimApp(string codebookpth, string connectionConfigPth, string settingPth)
        {
            // The sim type read from the database picks how the codebook is loaded, so it must
            // already be set before activation.
            this.SimInitializer.initialzeCodebook(codebookpth, this.DatabaseAcess.GetSimType());
            this.SimInitializer.initializeConnectionConfig(connectionConfigPth);
            await this.ConnectSimApp(settingPth);
        }

        public async Task StartTraining()
        {
            await this.TrainPreparer.StartTrain();
        }

        /// <summary>
        /// Merges trainee info, scores and the XR module 3 list into one record per trainee. The
        /// records are sent one at a time. The result is the registrar's IsUploadSuccess flag as
        /// read after the last request. With an empty list nothing is sent, and the flag's earlier
        /// value is returned.
        /// </summary>
        public async Task<bool> UploadScore()
        {
            var score = this.DatabaseAcess.GetCurrentTraineeScoreList();
            var traineeInfo = this.DatabaseAcess.GetCurrentTraineeInfo();
            var XRmodule3List = this.DatabaseAcess.GetXRmodule3List();
            var XRScoreList = new FacadeUtility().combineScore(traineeInfo, score, XRmodule3List);

            foreach (var XRScore in XRScoreList)
            {
                await this.ApplicationRegistrar.RequestRegisterScore(XRScore);
            }

            return this.ApplicationRegistrar.IsUploadSuccess;
        }

        public async Task RequestTraineeInfo()
        {
            // For each current trainee, requests a "StudentClass" object, converts the raw reply
            // and registers it locally. Each trainee finishes before the next starts.
            foreach(var trainee in this.DatabaseAcess.CurrentTraineeIDNameAccountPassDict.Values)
            {
                var traineeInfoRaw = await this.ApplicationRegistrar.RequestRegisterObject(trainee, "StudentClass");
                var traineeInfoJProperty = new FacadeUtility().ConvertToJProperty(traineeInfoRaw);
                this.DatabaseRegisterHandler.RegisterTraineeInfo(traineeInfoJProperty);
            }
        }

        public async Task RegisterSimApp3List()
        {
            var simType = this.DatabaseAcess.GetSimType();
            var xr3List = new List<string>();
            foreach (var trainee in this.DatabaseAcess.CurrentTraineeIDNameAccountPassDict)
            {
                
                var returnValueRaw = await this.ApplicationRegistrar.RequestRegisterObject(trainee.Value, "XR3Class");
                string returnValue = new FacadeUtility().getContentFromRaw(returnValueRaw);
                // DoesXRModule3Exist is overwritten for every trainee, so its final value depends
                // only on the last reply. A null reply and "nochange" both set it false and add
                // nothing. Example: replies [json, "nochange"] leave the flag false with one entry
                // in xr3List. With no trainees the flag is left unchanged.
                if (returnValue == null)
                {
                    this.TrainPreparer.DoesXRModule3Exist = false;
                    Serilog.Log.Debug("Return Value XR3Class null");
                }
                else if (returnValue == "nochange")
                {
                    this.TrainPreparer.DoesXRModule3Exist = false;
                    Serilog.Log.Debug("Return Value XR3Class nochange");
                }
                else
                {
                    this.TrainPreparer.DoesXRModule3Exist = true;
                    xr3List.Add(returnValue); 
                }
              
            }
            // Conversion and registration happen only after all replies are collected.
            var xrPropertyList = new FacadeUtility().ConvertToJPropertyList(xr3List);
            foreach(var XR3Property in xrPropertyList)
            {
                this.DatabaseRegisterHandler.RegisterXRmodule3(XR3Property);
               
            }
        }

        public void CleanXRmodule3List_3Score()
        {
            this.DatabaseRegisterHandler.CleanXRmodule3List_3Score();
        }

        public async Task ClearXR3Score()
        {
            await this.ApplicationRegistrar.RequestClearXRScore();
        }

        public async Task ClearCurrentTrainees()
        {
            foreach (var trainee in this.DatabaseAcess.CurrentTraineeIDNameAccountPassDict)
            {

                await this.ApplicationRegistrar.RequestClearTraineeData(trainee.Value);
            }
        }

        public async Task GetXRAttendList()
        {
            await this.ApplicationRegistrar.RequestTraineeAttendList();
        }

        /// <summary>
        /// Polls needToUpdateAttendList with no delay on a thread-pool thread. Disposal happens
        /// only once the flag has gone false.
        /// </summary>
        public async Task HaltXRUpdatingAttendedList()//PAUSE
        {
            //do not send message to XR anymore.. It will stop 2sec loop
            
            await Task.Run(() =>
            {
                while (this.needToUpdateAttendList ==true )
                {
                    //Do haulting
                }
                //XR不會再送來"目前註冊名單"
                //Do dispose 2 sec loop
            });
            this.ApplicationRegistrar.DisposeTraineeAttendListRequestLoop();
        }

        public void ClearChosenTrainees()
        {
            // Clears by registering an empty list in place of the current one.
            this.DatabaseRegisterHandler.RegisterChosenTraineeNameList(new List<string>());
        }

        public void ClearCurrentTraineesScore()
        {
            this.DatabaseRegisterHandler.CleanDatabaseManipulatingSystemScorer();
        }

        public void ClearCurrentTraineesScoreList()
        {
            this.DatabaseRegisterHandler.RegisterCurrentTraineeScoreList(new List<Score>());
        }

        /// <summary>
        /// The status code is sent as text under the key "ManualControl", with Instructor as
        /// sender. Example: statusCode 2 gives Value "2".
        /// </summary>
        public async Task ControlCourse(int statusCode)
        {
            var args = new List<ControlParams>
            {
              new ControlParams
              {
                 Key="ManualControl",
                 Value=statusCode.ToString()
              }
            };

            await this.ApplicationMessenger.SendToSimApplication(new DirectorPassiveControlMessage(args), Sender: Destination.Instructor);
        }

        /// <summary>
        /// Looks up GUIDs for two fixed name and ID pairs and registers them as the XR attend list,
        /// replacing any earlier one.
        /// </summary>
        public void TestAddAttendTrainee()
        {
            var name1 = "少名";
            var id1 = "1234";
            var name2 = "丕ㄊ";
            var id2 = "5678";

            var guid1=this.DatabaseAcess.GetAttendedTraineeGUID(name1,id1);
            var guid2=this.DatabaseAcess.GetAttendedTraineeGUID(name2,id2);

            var GUIDList = new List<string>
            {
                guid1,guid2
            };

            this.DatabaseRegisterHandler.RegisterXRsAttendGUIDList(GUIDList);
        }

        public async Task TestRegisterObject (string className)
        {
            // Sends a register request with no object, only the class name.
            await this.ApplicationRegistrar.RequestRegisterObject(null, className);
        }

        public async Task TestRegisterARContentObject()
        {
            await this.ApplicationRegistrar.RequestRegisterARContentObject();
        }

        public async Task TestRecieveXRRecord()
        {
            await this.ApplicationRegistrar.RequestReceiveXRRecord();
        }

        /*Test Upload Score*/
        public async Task TestCreateScore()//測試上傳分數、必定temp
        { 
            // Fixed GUIDs. The random seed is the current millisecond, so it ranges from 0 to 999.
            List<string> testguidList = new List<string>{"6ac7d4d5-1cb1-4b26-be44-683202bbd435" ,"0ac6d9ea-9047-423c-848b-9ecc695c05cf","dcdd2631-db85-4de4-8134-1d30a18fc279"};
            Random rng = new Random(DateTime.Now.Millisecond);
            #region training lesson
            string trainLesson = "Training";

            // Next(0, 10) gives 0 to 9. Both scores are drawn once, so every GUID receives the
            // same two values.
            var new_trainLesson = new Score
            {
                Subject = trainLesson,
                CurrentScore = rng.Next(0, 10),
                Description = "Score Test in " + trainLesson
            };
            #endregion
            #region auto-check lessone
            string aucheckLesson = "AutoCheck";

            var new_aucheckLesson = new Score
            {
                Subject = aucheckLesson,
                CurrentScore = rng.Next(0, 10),
                Description = "Score Test in " + aucheckLesson
            };
            #endregion


            foreach (var testguid in testguidList) 
            {
                Console.WriteLine(testguid.ToString());
                Console.WriteLine(new_trainLesson.Subject.ToString());
                Console.WriteLine(new_trainLesson.CurrentScore.ToString());
                Console.WriteLine(new_trainLesson.Description.ToString());
                
                await this.ApplicationRegistrar.RequestCreateGUIDScore(testguid, new_trainLesson.Subject, new_trainLesson.CurrentScore, new_trainLesson.Description);

                Console.WriteLine(new_aucheckLesson.Subject.ToString());
                Console.WriteLine(new_aucheckLesson.CurrentScore.ToString());
                Console.WriteLine(new_aucheckLesson.Description.ToString());
            
                await this.ApplicationRegistrar.RequestCreateGUIDScore(testguid, new_aucheckLesson.Subject, new_aucheckLesson.CurrentScore, new_aucheckLesson.Description);
            
            }
        }
        /// <summary>
        /// Same combine-and-send path as UploadScore, without returning the upload status.
        /// </summary>
        public async Task TestRegisterXRScore()//測試上傳分數、必定temp
        {


            var allscorelist = this.DatabaseAcess.GetCurrentTraineeScoreList();
            var studentProperties = this.DatabaseAcess.GetCurrentTraineeInfo();
            var xrmodule3properties = this.DatabaseAcess.GetXRmodule3List();
            var XR1scoreTransmitList = new FacadeUtility().combineScore(studentProperties, allscorelist,xrmodule3properties);
            foreach (var XR_score in XR1scoreTransmitList)
            {
                await this.ApplicationRegistrar.RequestRegisterScore(XR_score);
            }

        }
    }
}
