using System.Linq;

namespace STSP.SimulationProcess.ManipulatingSystem
{
    static class TrainingArgProcessor
    {
        /// <summary>
        /// Community of the messages that continue from the last played index.
        /// </summary>
        public const string LAST_COMMUNITY_NAME = "LAST_COMMUNITY";
    }
}

namespace STSP.SimulationProcess.ManipulatingSystem.Level
{
    /// <summary>
    /// Checkpoint set of a course: subject, separator, then the first part, a '-' and the rest.
    /// </summary>
    abstract class TetisState
    {
        public static string ToCheckPointSet(string subject, string separator, params string[] parts)
        {
            return subject + separator + parts[0] + (parts.Length > 1 ? "-" + string.Concat(parts.Skip(1)) : "");
        }
    }

    class TetisAssembleState : TetisState { }
    class TetisDisassembleState : TetisState { }
    class TetisClassifyState : TetisState { }
    class TetisNavigateState : TetisState { }
    class TetisCooperateState : TetisState { }
}
