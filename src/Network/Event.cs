namespace STSP.Network
{
    /// <summary>
    /// Names of the events carried by a Message's EventName; each constant's value is its name.
    /// </summary>
    static class Event
    {
        public const string CONNECT_HARDWARE = "CONNECT_HARDWARE";
        public const string MANUAL_CONTROL = "MANUAL_CONTROL";
        public const string CONTROL_COURSE = "CONTROL_COURSE";
        public const string BOARDCASTING_CAMERA_VOLUME = "BOARDCASTING_CAMERA_VOLUME";
        public const string BOARDCASTING_PROJECTION2_CAMERA_VOLUME = "BOARDCASTING_PROJECTION2_CAMERA_VOLUME";
        public const string BOARDCASTING_UPDATE_CHECK_POINT_ON_2D_IF_TETIS_OR_DESIGN = "BOARDCASTING_UPDATE_CHECK_POINT_ON_2D_IF_TETIS_OR_DESIGN";
        public const string TETIS_OR_DESIGN_COURSE_STARTS = "TETIS_OR_DESIGN_COURSE_STARTS";
        public const string MEDICAL_ASSISTANT = "MEDICAL_ASSISTANT";
        public const string TRAINING_PREPARE_EQUIPMENT = "TRAINING_PREPARE_EQUIPMENT";
        public const string TRAINING_REMOVAL = "TRAINING_REMOVAL";
        public const string TRAINING_BLENNDING_STORAGE = "TRAINING_BLENNDING_STORAGE";
        public const string NAVIGATE_TRAINS = "NAVIGATE_TRAINS";
        public const string COOPERATE = "COOPERATE";
    }
}
