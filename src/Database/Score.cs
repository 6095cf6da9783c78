/*
 * Deserialization target for a trainee's detailed score JSON: a unit code plus a list of little
 * units, each carrying score data. PrintScore writes the unit code and every unit's score and pass
 * value to debug output.
 */
using Microsoft.Win32.SafeHandles;
using System.Collections.Generic;
using System.Diagnostics;

namespace STSP.Database
{
    class Score
    {
        public string unit_code { get; set; }
        public List<LittleUnit> little_unit { get; set; }
        public string Subject { get; set; }
        public int CurrentScore { get; set; }
        public string Description { get; set; }
        public void PrintScore() {
            Debug.Print("JSON CODE:" + unit_code);

            // little_unit must be set, and each entry needs ScoreData, before this loop runs.
            for (var i = 0; i < little_unit.Count; ++i)
            {
                Debug.Print("LITTLE_UNIT:" + little_unit[i].code);
                Debug.Print("SCORE:" + little_unit[i].ScoreData.score);
                Debug.Print("PASS:" + little_unit[i].ScoreData.pass);

            
            }
        }
      
    }
}
