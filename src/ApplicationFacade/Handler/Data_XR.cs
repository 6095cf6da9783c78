/*
 * Pairs one unit code with the Little_unit entries grouped beneath it.
 */
using System.Collections.Generic;

namespace STSP.ApplicationFacade.Handler
{
    class Data_XR
    {
        public string unit_code;

        public List<Little_unit> little_unit;
    }
}
