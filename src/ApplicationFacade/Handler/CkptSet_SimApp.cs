/*
 * Wraps a list of Little_unit entries as a checkpoint set's data.
 */
using System.Collections.Generic;

namespace STSP.ApplicationFacade.Handler
{
    class CkptSet_SimApp
    {
        public List<Little_unit> data;
    }
}
