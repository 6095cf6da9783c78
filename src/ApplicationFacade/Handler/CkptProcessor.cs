/*
 * Turns a checkpoint set such as "3-7" plus a sim type such as "Hard" into "3.7.Hard". Input with
 * no '-' throws when the second piece is read.
 */
using System;
using System.Linq;
using STSP.ApplicationFacade.Handler;

using STSP.SimulationProcess.SensorSystem;

using STSP.ApplicationFacade;

namespace STSP.ApplicationFacade.Handler
{
    class CkptProcessor
    {
        public string TransferCkptFormat(string ckptSet, string simType)
        {
            string[] ckptList = ckptSet.Split('-');
            string result = string.Join(".", ckptList[0]);                   
            result += '.';
            result += string.Join(".", ckptList[1]);
            result += '.';
            result += simType;

            return result;
        }
    }
}
