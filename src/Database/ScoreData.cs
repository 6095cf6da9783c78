/*
 * Holds the score and pass result of one little unit, with its timing values kept as strings.
 */
namespace STSP.Database
{
    class ScoreData
    {
        public int score { get; set; }

        public string pass { get; set; }

        public string StartDateTime { get; set; }
        public string EndDateTime { get; set; }
        public string TestTimeLast { get; set; }
    }
}
