using MqttNetWrapper;
using STSP.Database;
using System.Collections.Generic;

namespace STSP.SimulationProcess.Scoring
{
    /// <summary>
    /// Keeps the lesson count of each subject and counts the registered objects of a class.
    /// </summary>
    class ScoreManipulatingSystem
    {
        public Dictionary<Subject, int> Lessons { get; } = new Dictionary<Subject, int>();
        public void ChangeLessons(Subject subject, int count)
        {
            Lessons[subject] = count;
        }
        public int GetGuidCount(string className)
        {
            return manager.Instance.GuidDict.TryGetValue(className, out var objects) ? objects.Count : 0;
        }
    }
}
