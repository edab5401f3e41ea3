using System;

public static class AnalyticsKeys
{
	#region Core Strings
	public static readonly String TOKEN = "token";
	/// <summary>
	/// The wrapper strips this key before sending, so it never reaches a back-end as an attribute.
	/// </summary>
	public static readonly String EVENT_NAME = "event_name";

    public static class Core
    {
        public static readonly String TIME = "event_time";
        public static readonly String GALDARIX_APP_ID = "galdarix_app_id";
        public static readonly String GALDARIX_APP_BRAND = "galdarix_app_brand";
        public static readonly String GALDARIX_APP_VERSION = "galdarix_app_version";
        public static readonly String DISTINCT_ID = "distinct_id";
        public static readonly String SESSION_COUNTER = "session_counter";
        /// <summary>
        /// This shares its name with App.Parameters.DEVICE_OS_VERSION; adding both to one event
        /// would throw.
        /// </summary>
        public static readonly String DEVICE_OS = "device_os_version";
        public static readonly String DEVICE_TYPE = "device_type";
        public static readonly String LATITUDE = "latitude";
        public static readonly String LONGITUDE = "longitude";
        public static readonly String IP_ADDRESS = "ip_address";
    }
    #endregion

    #region App Strings
    public static class App
	{
		/// <summary>
		/// App log.
		/// </summary>
		public static class Log
		{
			/// <summary>
			/// Installed.
			/// </summary>
			public static readonly String INSTALLED = "app_installed";

			/// <summary>
			/// Upgraded.
			/// </summary>
			public static readonly String UPGRADED = "app_upgraded";

			/// <summary>
			/// Started.
			/// </summary>
			public static readonly String SESSION_STARTED = "session_started";

			/// <summary>
			/// Ended
			/// </summary>
			public static readonly String SESSION_ENDED = "session_ended";

			/// <summary>
			/// Outside activity started.
			/// </summary>
			public static readonly String OUTSIDE_ACTIVITY_STARTED = "outside_activity_started";

			/// <summary>
			/// Outside activity ended.
			/// </summary>
			public static readonly String OUTSIDE_ACTIVITY_ENDED = "outside_activity_ended";

			/// <summary>
			/// Menu button pressed
			/// </summary>
			public static readonly String MENU_BUTTON_PRESSED = "menu_button_pressed";
		}

        /// <summary>
        /// App parameters
        /// </summary>
        public class Parameters
        {
            /// <summary>
            /// Device model
            /// </summary>
            public static readonly String DEVICE_MODEL = "device_model";

			/// <summary>
			/// Device OS version
			/// </summary>
			public static readonly String DEVICE_OS_VERSION = "device_os_version";

			/// <summary>
			/// Resolution
			/// </summary>
			public static readonly String RESOLUTION = "resolution";

			/// <summary>
			/// Carrier name
			/// </summary>
			public static readonly String CARRIER_NAME = "carrier_name";

			/// <summary>
			/// Language
			/// </summary>
			public static readonly String LANGUAGE = "language";

			public static readonly String APPLE_VENDOR_ID = "apple_vendor_id";

            public static readonly String PROCESSOR_TYPE = "processor_type";

            public static readonly String SYSTEM_MEMORY_SIZE = "system_memory_size";

            public static readonly String GRAPHICS_DEVICE_NAME = "graphics_device_name";

            /// <summary>
            /// These two keys are camelCase, unlike the snake_case keys around them, and back-ends
            /// receive them exactly as written.
            /// </summary>
            public static readonly String OLD_VERSION = "oldVersion";

            public static readonly String NEW_VERSION = "newVersion";

			/// <summary>
			/// Network
			/// </summary>
			public static readonly String NETWORK = "network";

			/// <summary>
			/// Duration
			/// </summary>
			public static readonly String DURATION = "duration";
            public static readonly String OUTSIDE_ACTIVITY_COUNTER = "outside_activity_counter";
            public static readonly String OUTSIDE_ACTIVITY_TYPE = "outside_activity_type";
            public static readonly String OUTSIDE_ACTIVITY_NAME = "outside_activity_name";
            public static readonly String OUTSIDE_ACTIVITY_URL = "outside_activity_url";
            /// <summary>
            /// This name is the same as
            /// Experience.Parameters.COUNTER ("user_experience_counter").
            /// </summary>
            public static readonly String USER_EXPERIENCE_COUNTER = "user_experience_counter";
            public static readonly String EXPERIENCE_ID = "experience_id";
            /// <summary>
            /// The same string as Target.Parameters.ID and Experience.Parameters.TARGET_ID, so at
            /// most one of them may be used in any single event.
            /// </summary>
            public static readonly String TARGET_ID = "target_id";
            /// <summary>
            /// The same string is used in the Target and Experience groups, so these keys cannot be
            /// used together.
            /// </summary>
            public static readonly String PROJECT_ID = "project_id";
            public static readonly String PROJECT_FOLDER = "project_folder";
            public static readonly String REASON_ENDED = "reason_ended";
            public static readonly String BUTTON_NAME = "button_name";
		}
	}
	#endregion

	#region Target Strings
	public static class Target
	{
		/// <summary>
		/// Target log.
		/// </summary>
		public static class Log
		{
			/// <summary>
			/// Acquired
			/// </summary>
            public static readonly String ACQUIRED = "target_acquired";

			/// <summary>
			/// Lost
			/// </summary>
            public static readonly String LOST = "target_lost";
		}

		/// <summary>
		/// Target parameters
		/// </summary>
		public static class Parameters
		{
			/// <summary>
			/// Counter
			/// </summary>
			public static readonly String ACQUISITION_COUNTER = "target_acquisition_counter";

			/// <summary>
			/// ID target
			/// </summary>
            public static readonly String ID = "target_id";

			/// <summary>
			/// Target face
			/// </summary>
            public static readonly String FACE = "target_face";

			/// <summary>
			/// Id for project
			/// </summary>
			public static readonly String PROJECT_ID = "project_id";

			/// <summary>
			/// Project folder
			/// </summary>
			public static readonly String PROJECT_FOLDER = "project_folder";

			/// <summary>
			/// Duration
			/// </summary>
			public static readonly String DURATION = "duration";
		}
	}
	#endregion
        
	#region Experience Strings
	public static class Experience
	{
		/// <summary>
		/// experience log.
		/// </summary>
		public static class Log
		{
			/// <summary>
			/// Started.
			/// </summary>
			public static readonly String STARTED = "experience_started";

			/// <summary>
			/// Ended
			/// </summary>
			public static readonly String ENDED = "experience_ended";
		}

		/// <summary>
		/// experience parameters
		/// </summary>
		public static class Parameters
		{
			/// <summary>
			/// Counter
			/// </summary>
			public static readonly String COUNTER = "user_experience_counter";

			public static readonly String ID = "experience_id";

			/// <summary>
			/// Type
			/// </summary>
			public static readonly String TYPE = "experience_type";

			/// <summary>
			/// Name
			/// </summary>
			public static readonly String NAME = "experience_name";

			/// <summary>
			/// Url
			/// </summary>
			public static readonly String URL = "experience_url";

			/// <summary>
			/// Id for target.
			/// </summary>
			public static readonly String TARGET_ID = "target_id";

			/// <summary>
			/// Id for project
			/// </summary>
			public static readonly String PROJECT_ID = "project_id";

			/// <summary>
			/// Project folder
			/// </summary>
			public static readonly String PROJECT_FOLDER = "project_folder";

			/// <summary>
			/// begin experience
			/// </summary>
			public static readonly String INITIATING_CHAPTER = "initiating_chapter";

			/// <summary>
			/// CTA click or end experience
			/// </summary>
			public static readonly String DESTINATION_CHAPTER = "destination_chapter";

			/// <summary>
			/// The value is passed through as a string exactly as the caller gives it.
			/// </summary>
			public static readonly String AUTO_PLAY = "auto_play";

			public static readonly String REASON_ENDED = "reason_ended";

			/// <summary>
			/// Duration
			/// </summary>
			public static readonly String DURATION = "duration";
		}
	}
    #endregion
	
	#region Error Strings
	public static class Error
	{
		/// <summary>
		/// Errors.
		/// </summary>
		public static class Log
		{
			/// <summary>
			/// Error.
			/// </summary>
			public static readonly String ERROR = "error";
		}

		/// <summary>
		/// The parameters.
		/// </summary>
		public static class Parameters
		{
			/// <summary>
			/// The error code field.
			/// </summary>
			public static readonly String CODE = "error_code";

			/// <summary>
			/// The error name field.
			/// </summary>
            public static readonly String NAME = "error_name";
		}
	}
	#endregion
}
