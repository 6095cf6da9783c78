/*
 * Pairs a unit code with its score data inside a deserialized Score.
 */
namespace STSP.Database
{
    class LittleUnit
    {
        public string code { get; set; }
        public ScoreData ScoreData { get; set; }
    }
}
