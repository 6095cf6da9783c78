/*
 * Holds one checkpoint's code and its point type as public fields.
 */
namespace STSP.ApplicationFacade.Handler
{
    class CheckpointData
    {
        public string CKPT_code;

        public int PointType;
    }
}
