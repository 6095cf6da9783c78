/*
 * Wraps a list of Data_XR entries as an XR checkpoint set's data.
 */
using System.Collections.Generic;

namespace STSP.ApplicationFacade.Handler
{
    class CkptSet_XR
    {
        public List<Data_XR> data;
    }
}
