/*
 * Pairs one little-unit code with its list of CheckpointData entries.
 */
using System.Collections.Generic;

namespace STSP.ApplicationFacade.Handler
{
    class Little_unit
    {
        public string little_unit_code;

        public List<CheckpointData> CheckpointData;
    }
}
